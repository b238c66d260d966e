// Stand-in for Xamarin.Forms (Xamarin.Forms package): bindable objects, bindable properties and bindings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneWayToSource,
        OneTime
    }

    public sealed class BindableProperty
    {
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate object CoerceValueDelegate(BindableObject bindable, object value);
        public delegate object CreateDefaultValueDelegate(BindableObject bindable);

        public string PropertyName { get; private set; }
        public Type ReturnType { get; private set; }
        public Type DeclaringType { get; private set; }
        public object DefaultValue { get; private set; }
        public BindingMode DefaultBindingMode { get; private set; }
        internal ValidateValueDelegate ValidateValue;
        internal BindingPropertyChangedDelegate PropertyChanged;
        internal BindingPropertyChangingDelegate PropertyChanging;
        internal CoerceValueDelegate CoerceValue;
        internal CreateDefaultValueDelegate DefaultValueCreator;

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            if (defaultValue == null && returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null)
            {
                defaultValue = Activator.CreateInstance(returnType);
            }
            return new BindableProperty
            {
                PropertyName = propertyName,
                ReturnType = returnType,
                DeclaringType = declaringType,
                DefaultValue = defaultValue,
                DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode,
                ValidateValue = validateValue,
                PropertyChanged = propertyChanged,
                PropertyChanging = propertyChanging,
                CoerceValue = coerceValue,
                DefaultValueCreator = defaultValueCreator
            };
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return Create(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue,
                propertyChanged, propertyChanging, coerceValue, defaultValueCreator);
        }

        public override string ToString()
        {
            return DeclaringType?.Name + "." + PropertyName;
        }
    }

    public class BindableObject : INotifyPropertyChanged
    {
        public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object),
            typeof(BindableObject), null, propertyChanged: (b, o, n) => b.BindingContextPropertyChanged());

        readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();
        readonly Dictionary<BindableProperty, BindingExpression> bindings = new Dictionary<BindableProperty, BindingExpression>();
        object inheritedContext;
        bool contextSetExplicitly;

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        public event EventHandler BindingContextChanged;

        public object BindingContext
        {
            get { return GetValue(BindingContextProperty); }
            set { SetValue(BindingContextProperty, value); }
        }

        public object GetValue(BindableProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            object value;
            if (values.TryGetValue(property, out value))
            {
                return value;
            }
            if (property.DefaultValueCreator != null)
            {
                value = property.DefaultValueCreator(this);
                values[property] = value;
                return value;
            }
            return property.DefaultValue;
        }

        public bool IsSet(BindableProperty property)
        {
            return values.ContainsKey(property);
        }

        /// <summary>Sets a value as code does: a OneWay/OneTime binding on the property is dropped, a TwoWay one writes back.</summary>
        public void SetValue(BindableProperty property, object value)
        {
            BindingExpression expression;
            if (bindings.TryGetValue(property, out expression) && !expression.WritesBack)
            {
                RemoveBinding(property);
            }
            if (property == BindingContextProperty)
            {
                contextSetExplicitly = true;
            }
            SetValueCore(property, value, fromBinding: false);
        }

        internal void SetValueFromBinding(BindableProperty property, object value)
        {
            if (property == BindingContextProperty)
            {
                contextSetExplicitly = true;
            }
            SetValueCore(property, value, fromBinding: true);
        }

        void SetValueCore(BindableProperty property, object value, bool fromBinding)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            value = ValueConversion.ConvertTo(value, property.ReturnType);
            if (property.ValidateValue != null && !property.ValidateValue(this, value))
            {
                throw new ArgumentException("Value is an invalid value for " + property.PropertyName, nameof(value));
            }
            if (property.CoerceValue != null)
            {
                value = property.CoerceValue(this, value);
            }
            var oldValue = GetValue(property);
            var isSet = values.ContainsKey(property);
            if (isSet && Equals(oldValue, value))
            {
                return;
            }
            if (!isSet && Equals(oldValue, value) && property.DefaultValueCreator == null)
            {
                values[property] = value;
                return;
            }
            property.PropertyChanging?.Invoke(this, oldValue, value);
            OnPropertyChanging(property.PropertyName);
            values[property] = value;
            OnPropertyChanged(property.PropertyName);
            BindingExpression expression;
            if (!fromBinding && bindings.TryGetValue(property, out expression))
            {
                expression.WriteBack(value);
            }
            property.PropertyChanged?.Invoke(this, oldValue, value);
        }

        public void ClearValue(BindableProperty property)
        {
            if (!values.ContainsKey(property))
            {
                return;
            }
            var oldValue = values[property];
            values.Remove(property);
            var newValue = GetValue(property);
            if (!Equals(oldValue, newValue))
            {
                property.PropertyChanged?.Invoke(this, oldValue, newValue);
                OnPropertyChanged(property.PropertyName);
            }
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            if (targetProperty == null)
            {
                throw new ArgumentNullException(nameof(targetProperty));
            }
            if (binding == null)
            {
                throw new ArgumentNullException(nameof(binding));
            }
            RemoveBinding(targetProperty);
            var expression = new BindingExpression(this, targetProperty, (Binding)binding);
            bindings[targetProperty] = expression;
            expression.Apply(targetProperty == BindingContextProperty ? inheritedContext : BindingContext);
        }

        public void RemoveBinding(BindableProperty property)
        {
            BindingExpression expression;
            if (bindings.TryGetValue(property, out expression))
            {
                bindings.Remove(property);
                expression.Unapply();
            }
        }

        /// <summary>Gives a child the context of its parent, unless the child's own context was set.</summary>
        public static void SetInheritedBindingContext(BindableObject bindable, object value)
        {
            bindable.inheritedContext = value;
            BindingExpression expression;
            if (bindable.bindings.TryGetValue(BindingContextProperty, out expression))
            {
                expression.Apply(value);
                return;
            }
            if (bindable.contextSetExplicitly)
            {
                return;
            }
            bindable.SetValueCore(BindingContextProperty, value, fromBinding: true);
        }

        void BindingContextPropertyChanged()
        {
            var context = BindingContext;
            foreach (var pair in bindings.ToList())
            {
                if (pair.Key != BindingContextProperty)
                {
                    pair.Value.Apply(context);
                }
            }
            OnBindingContextChanged();
        }

        protected virtual void OnBindingContextChanged()
        {
            BindingContextChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path,
            BindingMode mode = BindingMode.Default, IValueConverter converter = null, string stringFormat = null)
        {
            self.SetBinding(targetProperty, new Binding(path, mode, converter, null, stringFormat));
        }
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
        public object TargetNullValue { get; set; }
        public object FallbackValue { get; set; }
    }

    /// <summary>Reads Path from Source (else the target's BindingContext), follows INotifyPropertyChanged along the path, TwoWay writes back.</summary>
    public sealed class Binding : BindingBase
    {
        public Binding()
        {
        }

        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null,
            object converterParameter = null, string stringFormat = null, object source = null)
        {
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
            Source = source;
        }

        public string Path { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object Source { get; set; }
    }

    sealed class BindingExpression
    {
        readonly BindableObject target;
        readonly BindableProperty property;
        readonly Binding binding;
        readonly BindingMode mode;
        readonly string[] parts;
        readonly List<INotifyPropertyChanged> listened = new List<INotifyPropertyChanged>();
        object source;
        bool applying;

        public BindingExpression(BindableObject target, BindableProperty property, Binding binding)
        {
            this.target = target;
            this.property = property;
            this.binding = binding;
            mode = binding.Mode == BindingMode.Default ? property.DefaultBindingMode : binding.Mode;
            var path = (binding.Path ?? ".").Trim();
            parts = path == "." || path.Length == 0 ? new string[0] : path.Split('.').Select(p => p.Trim()).ToArray();
        }

        public bool WritesBack => mode == BindingMode.TwoWay || mode == BindingMode.OneWayToSource;

        public void Apply(object context)
        {
            Unlisten();
            source = binding.Source ?? context;
            if (mode == BindingMode.OneWayToSource)
            {
                WriteBack(target.GetValue(property));
                return;
            }
            Update();
        }

        public void Unapply()
        {
            Unlisten();
            source = null;
        }

        void Unlisten()
        {
            foreach (var notifier in listened)
            {
                notifier.PropertyChanged -= OnSourceChanged;
            }
            listened.Clear();
        }

        void OnSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || parts.Any(p => PartName(p) == e.PropertyName) || e.PropertyName == "Item[]")
            {
                Unlisten();
                Update();
            }
        }

        void Update()
        {
            object value;
            var ok = Resolve(parts.Length, true, out value);
            if (!ok)
            {
                value = binding.FallbackValue ?? property.DefaultValue;
            }
            else
            {
                if (binding.Converter != null)
                {
                    value = binding.Converter.Convert(value, property.ReturnType, binding.ConverterParameter, CultureInfo.CurrentUICulture);
                }
                if (value == null && binding.TargetNullValue != null)
                {
                    value = binding.TargetNullValue;
                }
                if (binding.StringFormat != null && value != null)
                {
                    value = string.Format(binding.StringFormat, value);
                }
            }
            if (applying)
            {
                return;
            }
            if (!ValueConversion.TryConvertTo(ref value, property.ReturnType))
            {
                value = property.DefaultValue;
            }
            applying = true;
            try
            {
                target.SetValueFromBinding(property, value);
            }
            finally
            {
                applying = false;
            }
        }

        public void WriteBack(object value)
        {
            if (applying || !WritesBack || parts.Length == 0)
            {
                return;
            }
            object owner;
            if (!Resolve(parts.Length - 1, false, out owner) || owner == null)
            {
                return;
            }
            var member = owner.GetType().GetProperties().FirstOrDefault(p => p.Name == PartName(parts[parts.Length - 1]) && p.CanWrite && p.GetIndexParameters().Length == 0);
            if (member == null)
            {
                return;
            }
            if (binding.Converter != null)
            {
                value = binding.Converter.ConvertBack(value, member.PropertyType, binding.ConverterParameter, CultureInfo.CurrentUICulture);
            }
            if (!ValueConversion.TryConvertTo(ref value, member.PropertyType))
            {
                return;
            }
            applying = true;
            try
            {
                member.SetValue(owner, value);
            }
            finally
            {
                applying = false;
            }
        }

        static string PartName(string part)
        {
            var bracket = part.IndexOf('[');
            return bracket < 0 ? part : part.Substring(0, bracket);
        }

        bool Resolve(int count, bool listen, out object value)
        {
            value = source;
            for (var i = 0; i < count; i++)
            {
                if (value == null)
                {
                    return false;
                }
                if (listen && value is INotifyPropertyChanged notifier && mode != BindingMode.OneTime)
                {
                    notifier.PropertyChanged += OnSourceChanged;
                    listened.Add(notifier);
                }
                var part = parts[i];
                var name = PartName(part);
                if (name.Length > 0)
                {
                    var info = value.GetType().GetProperties().FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
                    if (info == null)
                    {
                        return false;
                    }
                    value = info.GetValue(value);
                }
                if (part.Length > name.Length && value != null)
                {
                    var key = part.Substring(name.Length + 1).TrimEnd(']');
                    int index;
                    if (value is IList list && int.TryParse(key, out index))
                    {
                        value = index < list.Count ? list[index] : null;
                    }
                    else if (value is IDictionary dictionary)
                    {
                        value = dictionary.Contains(key) ? dictionary[key] : null;
                    }
                    else
                    {
                        var indexer = value.GetType().GetProperty("Item");
                        value = indexer?.GetValue(value, new object[] { ValueConversion.ConvertTo(key, indexer.GetIndexParameters()[0].ParameterType) });
                    }
                }
            }
            return true;
        }
    }

    /// <summary>Converts a value (often a XAML string) to a property type.</summary>
    static class ValueConversion
    {
        /// <summary>Converts in place; false (value untouched) when the value cannot become the type, as a binding then does nothing.</summary>
        public static bool TryConvertTo(ref object value, Type type)
        {
            try
            {
                value = ConvertTo(value, type);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is InvalidOperationException || ex is OverflowException || ex is ArgumentException)
            {
                return false;
            }
        }

        public static object ConvertTo(object value, Type type)
        {
            if (type == null || type == typeof(object))
            {
                return value;
            }
            if (value == null)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string))
            {
                return value.ToString();
            }
            var implicitOp = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == type && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (implicitOp != null)
            {
                return implicitOp.Invoke(null, new[] { value });
            }
            if (value is string text)
            {
                return FromString(text.Trim(), type);
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, value);
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
            {
                return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            return value;
        }

        static object FromString(string text, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, text.Replace('|', ','), true);
            }
            if (type == typeof(double))
            {
                double number;
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return number;
                }
                NamedSize size;
                if (Enum.TryParse(text, true, out size))
                {
                    return Device.GetNamedSize(size, typeof(Label));
                }
            }
            if (type == typeof(Color))
            {
                return text.StartsWith("#") ? Color.FromHex(text) : StaticNamed(text, type);
            }
            if (type == typeof(Thickness))
            {
                var n = text.Split(',').Select(s => double.Parse(s.Trim(), CultureInfo.InvariantCulture)).ToArray();
                return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
            }
            if (type == typeof(GridLength))
            {
                return GridLength.Parse(text);
            }
            if (type == typeof(RowDefinitionCollection))
            {
                var rows = new RowDefinitionCollection();
                foreach (var part in text.Split(','))
                {
                    rows.Add(new RowDefinition { Height = GridLength.Parse(part) });
                }
                return rows;
            }
            if (type == typeof(ColumnDefinitionCollection))
            {
                var columns = new ColumnDefinitionCollection();
                foreach (var part in text.Split(','))
                {
                    columns.Add(new ColumnDefinition { Width = GridLength.Parse(part) });
                }
                return columns;
            }
            if (type == typeof(ImageSource))
            {
                return (ImageSource)text;
            }
            if (type == typeof(WebViewSource))
            {
                return (WebViewSource)text;
            }
            if (type == typeof(Uri))
            {
                return new Uri(text, UriKind.RelativeOrAbsolute);
            }
            if (type == typeof(Type))
            {
                return Type.GetType(text);
            }
            var named = StaticNamed(text, type);
            if (named != null)
            {
                return named;
            }
            if (typeof(IConvertible).IsAssignableFrom(type))
            {
                return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            var converter = TypeDescriptor.GetConverter(type);
            if (converter != null && converter.CanConvertFrom(typeof(string)))
            {
                return converter.ConvertFromInvariantString(text);
            }
            throw new InvalidOperationException("Cannot convert \"" + text + "\" to " + type.FullName);
        }

        static object StaticNamed(string name, Type type)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase;
            var field = type.GetField(name, flags);
            if (field != null && type.IsAssignableFrom(field.FieldType))
            {
                return field.GetValue(null);
            }
            var prop = type.GetProperty(name, flags);
            if (prop != null && type.IsAssignableFrom(prop.PropertyType))
            {
                return prop.GetValue(null);
            }
            return null;
        }
    }
}
