// Xamarin.Forms の代役 (stand-in): 本物の Xamarin.Forms ではない。
// アプリのファイルが呼ぶ BindableObject / BindableProperty / Binding だけを、呼び出し側から書き起こしたもの。
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Xamarin.Forms
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay,
    }

    public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
    public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
    public delegate object CoerceValueDelegate(BindableObject bindable, object value);
    public delegate object CreateDefaultValueDelegate(BindableObject bindable);

    public sealed class BindableProperty
    {
        public string PropertyName { get; private set; }
        public Type ReturnType { get; private set; }
        public object DefaultValue { get; private set; }
        public BindingMode DefaultBindingMode { get; private set; }
        internal BindingPropertyChangedDelegate PropertyChanged;

        /// <summary>
        /// In this stub, validateValue, propertyChanging, coerceValue, defaultValueCreator and
        /// declaringType are ignored. Xamarin.Forms rejects values that fail validateValue with an
        /// ArgumentException, coerces values, and calls propertyChanging before a change.
        /// </summary>
        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangedDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return new BindableProperty
            {
                PropertyName = propertyName,
                ReturnType = returnType,
                DefaultValue = defaultValue,
                DefaultBindingMode = defaultBindingMode,
                PropertyChanged = propertyChanged,
            };
        }

        /// <summary>値を ReturnType に合わせる (int ⇔ double など)</summary>
        internal object Convert(object value)
        {
            return ChangeType(value, ReturnType);
        }

        internal static object ChangeType(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class BindableObject : INotifyPropertyChanged
    {
        readonly Dictionary<BindableProperty, object> _values = new Dictionary<BindableProperty, object>();
        readonly Dictionary<BindableProperty, Binding> _bindings = new Dictionary<BindableProperty, Binding>();
        object _bindingContext;
        bool _isContextSet;

        public event PropertyChangedEventHandler PropertyChanged;

        public object BindingContext
        {
            get { return _bindingContext; }
            set
            {
                _isContextSet = true;
                SetBindingContext(value);
            }
        }

        /// <summary>親から受け継ぐ BindingContext (明示的に設定されていれば受け継がない)</summary>
        internal void SetInheritedBindingContext(object value)
        {
            if (!_isContextSet) SetBindingContext(value);
        }

        void SetBindingContext(object value)
        {
            if (ReferenceEquals(_bindingContext, value)) return;
            _bindingContext = value;
            foreach (var binding in new List<Binding>(_bindings.Values))
            {
                binding.Apply(this);
            }
            OnBindingContextChanged();
        }

        protected virtual void OnBindingContextChanged()
        {
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public object GetValue(BindableProperty property)
        {
            object value;
            return _values.TryGetValue(property, out value) ? value : property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            SetValueCore(property, property.Convert(value), true);
        }

        internal void SetValueCore(BindableProperty property, object value, bool toSource)
        {
            var oldValue = GetValue(property);
            if (Equals(oldValue, value)) return;
            _values[property] = value;

            Binding binding;
            if (toSource && _bindings.TryGetValue(property, out binding))
            {
                binding.WriteBack(value);
            }
            property.PropertyChanged?.Invoke(this, oldValue, value);
            // This stub raises PropertyChanged only, while Xamarin.Forms also raises
            // PropertyChanging before the value changes.
            OnPropertyChanged(property.PropertyName);
        }

        public void SetBinding(BindableProperty targetProperty, Binding binding)
        {
            binding.TargetProperty = targetProperty;
            _bindings[targetProperty] = binding;
            binding.Apply(this);
        }
    }

    public sealed class Binding
    {
        public string Path { get; set; }
        public BindingMode Mode { get; set; }
        public object Source { get; set; }

        internal BindableProperty TargetProperty;
        INotifyPropertyChanged _observed;
        BindableObject _target;

        public Binding(string path)
        {
            Path = path;
        }

        object SourceObject
        {
            get { return Source ?? _target?.BindingContext; }
        }

        PropertyInfo SourceProperty
        {
            // In this stub, Path must be a single public property name; Xamarin.Forms also
            // resolves dotted paths such as "A.B" and indexers.
            get { return SourceObject?.GetType().GetProperty(Path); }
        }

        /// <summary>ソースの値をターゲットへ (BindingContext が変わったときも)</summary>
        internal void Apply(BindableObject target)
        {
            _target = target;
            if (_observed != null) _observed.PropertyChanged -= OnSourceChanged;
            _observed = SourceObject as INotifyPropertyChanged;
            if (_observed != null) _observed.PropertyChanged += OnSourceChanged;

            var property = SourceProperty;
            if (property != null)
            {
                _target.SetValueCore(TargetProperty, TargetProperty.Convert(property.GetValue(SourceObject)), false);
            }
        }

        void OnSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Path) Apply(_target);
        }

        /// <summary>ターゲットの値をソースへ (TwoWay)</summary>
        internal void WriteBack(object value)
        {
            var mode = Mode == BindingMode.Default ? TargetProperty.DefaultBindingMode : Mode;
            var property = SourceProperty;
            if (mode != BindingMode.TwoWay || property == null || !property.CanWrite) return;
            property.SetValue(SourceObject, BindableProperty.ChangeType(value, property.PropertyType));
        }
    }
}
