// Xamarin.Forms.Xaml の代役 (stand-in): 本物の Xamarin.Forms ではない。
// 埋め込みリソースの XAML を実行時に読み、本物のオブジェクトを作る。アプリの XAML が使う書き方だけに対応する:
// 要素、プロパティ要素、添付プロパティ (Grid.Row)、ContentProperty、x:Name、{Binding}、{x:Reference}、{x:Static}、
// 独自のマークアップ拡張 ({local:Translate Key=…})、文字列からの値の変換。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions
    {
        Skip = 1,
        Compile = 2,
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        /// <summary>
        /// The option is ignored and XAML is always parsed from the embedded resource at run time,
        /// while Xamarin.Forms compiles it at build time when Compile is given.
        /// </summary>
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
        {
        }
    }

    public interface IMarkupExtension
    {
        object ProvideValue(IServiceProvider serviceProvider);
    }

    public static class Extensions
    {
        const string FormsNs = "http://xamarin.com/schemas/2014/forms";
        const string XNs = "http://schemas.microsoft.com/winfx/2009/xaml";

        /// <summary>x:Class が callingType の XAML を読み、view に中身を作る</summary>
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            var root = FindXaml(callingType);
            new Loader((Element)(object)view).Fill(view, root);
            return view;
        }

        static XElement FindXaml(Type type)
        {
            var assembly = type.Assembly;
            foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)))
            {
                using (var stream = assembly.GetManifestResourceStream(name))
                {
                    var root = XDocument.Load(stream).Root;
                    if ((string)root.Attribute(XName.Get("Class", XNs)) == type.FullName) return root;
                }
            }
            throw new FileNotFoundException("XAML for " + type.FullName + " is not embedded");
        }

        class Loader
        {
            readonly Element _root;

            public Loader(Element root)
            {
                _root = root;
            }

            /// <summary>要素の属性と子を obj に適用する</summary>
            public void Fill(object obj, XElement node)
            {
                foreach (var attr in node.Attributes())
                {
                    if (attr.IsNamespaceDeclaration) continue;
                    if (attr.Name.Namespace == XNs)
                    {
                        // x:Name is the only x: attribute acted on, and every other one, x:Key
                        // included, is dropped without effect, unlike Xamarin.Forms.
                        if (attr.Name.LocalName == "Name") _root.NameScope[attr.Value] = obj;
                        continue;
                    }
                    SetMember(obj, attr.Name.LocalName, attr.Value, node);
                }

                foreach (var child in node.Elements())
                {
                    var local = child.Name.LocalName;
                    if (local.Contains('.'))
                    {
                        // プロパティ要素 <Grid.RowDefinitions> など
                        var property = obj.GetType().GetProperty(local.Substring(local.IndexOf('.') + 1));
                        foreach (var item in child.Elements().Select(Create)) SetOrAdd(obj, property, item);
                        continue;
                    }
                    AddContent(obj, Create(child));
                }
            }

            object Create(XElement node)
            {
                var obj = Activator.CreateInstance(ResolveType(node.Name.NamespaceName, node.Name.LocalName, node));
                Fill(obj, node);
                return obj;
            }

            /// <summary>ContentProperty (なければ Add メソッド) へ子を入れる</summary>
            static void AddContent(object parent, object child)
            {
                var attr = parent.GetType().GetCustomAttribute<ContentPropertyAttribute>(true);
                if (attr != null)
                {
                    SetOrAdd(parent, parent.GetType().GetProperty(attr.Name), child);
                    return;
                }
                var add = parent.GetType().GetMethods().First(m => m.Name == "Add" && m.GetParameters().Length == 1
                    && m.GetParameters()[0].ParameterType.IsInstanceOfType(child));
                add.Invoke(parent, new[] { child });
            }

            /// <summary>コレクションのプロパティなら加え、そうでなければ設定する</summary>
            static void SetOrAdd(object obj, PropertyInfo property, object item)
            {
                var current = property.GetValue(obj) as IList;
                if (current != null && !property.PropertyType.IsInstanceOfType(item)) current.Add(item);
                else property.SetValue(obj, item);
            }

            /// <summary>属性 name="value" を設定する</summary>
            void SetMember(object obj, string name, string value, XElement node)
            {
                var dot = name.IndexOf('.');
                if (dot > 0)
                {
                    // 添付プロパティ Grid.Row="1"
                    var owner = ResolveType(FormsNs, name.Substring(0, dot), node);
                    // Markup is not evaluated for attached properties, so a {Binding} here goes to
                    // ConvertTo as plain text, unlike Xamarin.Forms.
                    var bp = (BindableProperty)owner.GetField(name.Substring(dot + 1) + "Property").GetValue(null);
                    ((BindableObject)obj).SetValue(bp, ConvertTo(bp.ReturnType, value, obj.GetType()));
                    return;
                }

                var property = obj.GetType().GetProperty(name);
                if (property == null) throw new MissingMemberException(obj.GetType().FullName, name);
                var provided = IsMarkup(value) ? ProvideMarkup(value, node) : null;
                var binding = provided as Binding;
                if (binding != null)
                {
                    var field = obj.GetType().GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                    ((BindableObject)obj).SetBinding((BindableProperty)field.GetValue(null), binding);
                    return;
                }
                property.SetValue(obj, provided ?? ConvertTo(property.PropertyType, value, obj.GetType()));
            }

            static bool IsMarkup(string value)
            {
                // A value starting with {} is not markup, but it keeps its {} prefix when
                // converted later, whereas XAML parsers drop that escape.
                return value.StartsWith("{") && !value.StartsWith("{}");
            }

            /// <summary>{Name arg, Key=Value, ...} を評価する</summary>
            object ProvideMarkup(string text, XElement node)
            {
                var body = text.Trim().Substring(1, text.Trim().Length - 2).Trim();
                var space = body.IndexOfAny(new[] { ' ', ',' });
                var name = space < 0 ? body : body.Substring(0, space);
                var args = SplitArguments(space < 0 ? "" : body.Substring(space));

                string positional = args.Where(a => a.Key == null).Select(a => a.Value).FirstOrDefault();

                switch (name)
                {
                    case "Binding":
                        var binding = new Binding(positional);
                        foreach (var a in args.Where(a => a.Key != null))
                        {
                            switch (a.Key)
                            {
                                case "Path": binding.Path = a.Value; break;
                                case "Mode": binding.Mode = (BindingMode)Enum.Parse(typeof(BindingMode), a.Value); break;
                                case "Source": binding.Source = IsMarkup(a.Value) ? ProvideMarkup(a.Value, node) : a.Value; break;
                                // Only Path, Mode and Source are set, and Converter, StringFormat
                                // and the other keys that Xamarin.Forms accepts throw here.
                                default: throw new NotSupportedException("Binding " + a.Key);
                            }
                        }
                        return binding;
                    case "x:Reference":
                        return _root.NameScope[positional];
                    case "x:Static":
                        var lastDot = positional.LastIndexOf('.');
                        var type = ResolvePrefixed(positional.Substring(0, lastDot), node);
                        // Only a public static property is looked up, so a static field, constant
                        // or enum member, which Xamarin.Forms x:Static also accepts, is not found
                        // here.
                        return type.GetProperty(positional.Substring(lastDot + 1), BindingFlags.Public | BindingFlags.Static).GetValue(null);
                }

                // 独自のマークアップ拡張
                var extensionType = ResolvePrefixed(name, node);
                var extension = Activator.CreateInstance(extensionType);
                foreach (var a in args.Where(a => a.Key != null))
                {
                    var property = extensionType.GetProperty(a.Key);
                    property.SetValue(extension, ConvertTo(property.PropertyType, a.Value, extensionType));
                }
                // The extension gets a null service provider, whereas Xamarin.Forms passes one
                // with target and type-resolution services.
                return ((IMarkupExtension)extension).ProvideValue(null);
            }

            /// <summary>", " で区切られた引数を分ける (入れ子の {} の中は区切らない)</summary>
            static List<KeyValuePair<string, string>> SplitArguments(string text)
            {
                var parts = new List<string>();
                var depth = 0;
                var start = 0;
                for (var i = 0; i < text.Length; i++)
                {
                    if (text[i] == '{') depth++;
                    else if (text[i] == '}') depth--;
                    else if (text[i] == ',' && depth == 0)
                    {
                        parts.Add(text.Substring(start, i - start));
                        start = i + 1;
                    }
                }
                parts.Add(text.Substring(start));

                var result = new List<KeyValuePair<string, string>>();
                foreach (var part in parts.Select(p => p.Trim()).Where(p => p.Length > 0))
                {
                    var eq = part.IndexOf('=');
                    var brace = part.IndexOf('{');
                    if (eq > 0 && (brace < 0 || eq < brace))
                        result.Add(new KeyValuePair<string, string>(part.Substring(0, eq).Trim(), part.Substring(eq + 1).Trim()));
                    else
                        result.Add(new KeyValuePair<string, string>(null, part));
                }
                return result;
            }

            Type ResolvePrefixed(string prefixedName, XElement node)
            {
                var colon = prefixedName.IndexOf(':');
                var ns = colon < 0 ? node.GetDefaultNamespace() : node.GetNamespaceOfPrefix(prefixedName.Substring(0, colon));
                return ResolveType(ns.NamespaceName, prefixedName.Substring(colon + 1), node);
            }

            /// <summary>XML 名前空間とローカル名から型を引く</summary>
            Type ResolveType(string xmlns, string localName, XElement node)
            {
                if (xmlns == FormsNs)
                {
                    return typeof(View).Assembly.GetType("Xamarin.Forms." + localName, true);
                }
                if (xmlns.StartsWith("clr-namespace:"))
                {
                    var parts = xmlns.Substring("clr-namespace:".Length).Split(';');
                    var clrNs = parts[0];
                    var assemblyName = parts.Length > 1 ? parts[1].Substring(parts[1].IndexOf('=') + 1) : null;
                    var assemblies = assemblyName == "mscorlib"
                        ? new[] { typeof(object).Assembly }
                        : new[] { _root.GetType().Assembly }.Concat(AppDomain.CurrentDomain.GetAssemblies());
                    foreach (var assembly in assemblies)
                    {
                        var type = assembly.GetType(clrNs + "." + localName);
                        if (type != null) return type;
                    }
                }
                throw new TypeLoadException("XAML type " + localName + " (" + xmlns + ") not found");
            }

            /// <summary>XAML の文字列をプロパティの型へ変換する</summary>
            static object ConvertTo(Type type, string value, Type targetType)
            {
                var inv = CultureInfo.InvariantCulture;
                if (type == typeof(string) || type == typeof(object)) return value;
                if (type.IsEnum) return Enum.Parse(type, value);
                if (type == typeof(bool)) return bool.Parse(value);
                if (type == typeof(int)) return int.Parse(value, inv);
                if (type == typeof(double))
                {
                    if (Enum.GetNames(typeof(NamedSize)).Contains(value))
                        return Device.GetNamedSize((NamedSize)Enum.Parse(typeof(NamedSize), value), targetType);
                    return double.Parse(value, inv);
                }
                if (type == typeof(Color))
                {
                    if (value.StartsWith("#")) return Color.FromHex(value);
                    return typeof(Color).GetField(value).GetValue(null);
                }
                if (type == typeof(Thickness))
                {
                    var n = value.Split(',').Select(v => double.Parse(v, inv)).ToArray();
                    return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
                }
                if (type == typeof(GridLength))
                {
                    if (value == "Auto") return GridLength.Auto;
                    if (value.EndsWith("*"))
                        return new GridLength(value == "*" ? 1 : double.Parse(value.TrimEnd('*'), inv), GridUnitType.Star);
                    return new GridLength(double.Parse(value, inv));
                }
                if (type == typeof(LayoutOptions)) return typeof(LayoutOptions).GetField(value).GetValue(null);
                // Types beyond this list throw rather than going through type converters as in
                // Xamarin.Forms.
                throw new NotSupportedException("XAML value \"" + value + "\" for " + type.FullName);
            }
        }
    }
}
