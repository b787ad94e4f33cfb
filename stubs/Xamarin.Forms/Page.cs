// Xamarin.Forms の代役 (stand-in): 本物の Xamarin.Forms ではない。
// ページ、モーダルのナビゲーション、Application、DependencyService、Device のうちアプリが使うものだけ。
// 画面に出す仕事はプラットフォーム (ホスト) がする。Application の Properties はファイルに保存して次の起動で読む。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public interface INavigation
    {
        IReadOnlyList<Page> ModalStack { get; }
        Task PushModalAsync(Page page);
        Task<Page> PopModalAsync();
    }

    /// <summary>モーダルページの積み重ね (アプリ全体で一つ)</summary>
    class ModalNavigation : INavigation
    {
        readonly List<Page> _stack = new List<Page>();

        public IReadOnlyList<Page> ModalStack
        {
            get { return _stack; }
        }

        public Task PushModalAsync(Page page)
        {
            page.Navigation = this;
            _stack.Add(page);
            // The page is only added to the list, with nothing shown or animated, and the task is
            // already complete, unlike Xamarin.Forms, where the platform presents the page.
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync()
        {
            var page = _stack.LastOrDefault();
            if (page != null) _stack.Remove(page);
            return Task.FromResult(page);
        }
    }

    public class Page : VisualElement
    {
        public INavigation Navigation { get; internal set; } = new ModalNavigation();

        // 警告ダイアログ: 表示する画面がないので、すぐに閉じられた (キャンセル) ものとする
        public Task DisplayAlert(string title, string message, string cancel)
        {
            return Task.CompletedTask;
        }

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            return Task.FromResult(false);
        }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        View _content;

        public View Content
        {
            get { return _content; }
            set { _content = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return OneOrNone(_content); }
        }
    }

    public class Application : Element
    {
        public static Application Current { get; set; }

        public Application()
        {
            Current = this;
        }

        public Page MainPage { get; set; }

        /// <summary>設定値を保存するフォルダー (プラットフォームの保存場所): ユーザーのローカルアプリケーションデータの fx995</summary>
        public static string PropertiesFolder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "fx995");

        IDictionary<string, object> _properties;

        static string PropertiesFile
        {
            get { return Path.Combine(PropertiesFolder, "Properties.json"); }
        }

        /// <summary>保存される設定値: 初めて使うときにファイルから読む (アプリが入れるのは bool と int だけ)</summary>
        public IDictionary<string, object> Properties
        {
            get
            {
                if (_properties == null)
                {
                    _properties = new Dictionary<string, object>();
                    // Numbers come back as int, and every other JSON kind goes to GetBoolean,
                    // which throws for strings, whereas Xamarin.Forms also restores strings.
                    if (File.Exists(PropertiesFile))
                        foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(PropertiesFile)))
                            _properties[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetBoolean();
                }
                return _properties;
            }
        }

        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }

        /// <summary>プラットフォームがアプリの開始を知らせる</summary>
        public void SendStart() { OnStart(); }

        /// <summary>プラットフォームがアプリの休止を知らせる: OnSleep の後で設定値を保存する</summary>
        public void SendSleep()
        {
            OnSleep();
            Directory.CreateDirectory(PropertiesFolder);
            File.WriteAllText(PropertiesFile, JsonSerializer.Serialize(Properties));
        }
    }

    /// <summary>プラットフォームの実装をインターフェースで引く</summary>
    public static class DependencyService
    {
        static readonly Dictionary<Type, Type> _types = new Dictionary<Type, Type>();
        static readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        /// <summary>実装の型を、それが実装するすべてのインターフェースについて登録する</summary>
        public static void Register<T>() where T : class
        {
            foreach (var itf in typeof(T).GetInterfaces())
            {
                _types[itf] = typeof(T);
                _instances.Remove(itf);
            }
        }

        public static T Get<T>() where T : class
        {
            object instance;
            if (!_instances.TryGetValue(typeof(T), out instance))
            {
                Type type;
                if (!_types.TryGetValue(typeof(T), out type)) return null;
                instance = _instances[typeof(T)] = Activator.CreateInstance(type);
            }
            return (T)instance;
        }
    }

    public static class Device
    {
        /// <summary>名前付きのフォントサイズ (Android の既定値)</summary>
        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            // targetElementType is ignored and the sizes are fixed, whereas Xamarin.Forms asks the
            // platform, so Default gives 14 here for every element type.
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }
    }
}
