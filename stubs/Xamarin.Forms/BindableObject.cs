// Stand-in for Xamarin.Forms (Xamarin.Forms package): bindable objects, bindable properties and bindings.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    /// <summary>
    /// Xamarin.Forms also has OneWayToSource and OneTime, which this stub leaves out.
    /// </summary>
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay
    }

    public sealed class BindableProperty
    {
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);

        public string PropertyName { get; private set; }
        public Type ReturnType { get; private set; }
        public Type DeclaringType { get; private set; }
        public object DefaultValue { get; private set; }
        public BindingMode DefaultBindingMode { get; private set; }
        internal ValidateValueDelegate ValidateValue;
        internal BindingPropertyChangedDelegate PropertyChanged;

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null)
        {
            if (defaultValue == null && returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null)
            {
                defaultValue = Activator.CreateInstance(returnType);
            }
            // Xamarin.Forms throws ArgumentException when a non-null default value is not of the
            // return type; this stub stores it unchecked.
            return new BindableProperty
            {
                PropertyName = propertyName,
                ReturnType = returnType,
                DeclaringType = declaringType,
                DefaultValue = defaultValue,
                DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode,
                ValidateValue = validateValue,
                PropertyChanged = propertyChanged
            };
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null)
        {
            return Create(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged);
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
            return values.TryGetValue(property, out value) ? value : property.DefaultValue;
        }

        /// <summary>Sets a value as code does: a OneWay binding on the property is dropped, a TwoWay one writes back.</summary>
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
            var oldValue = GetValue(property);
            if (Equals(oldValue, value))
            {
                return;
            }
            values[property] = value;
            // Xamarin.Forms raises PropertyChanging first and calls the property's propertyChanged
            // delegate before PropertyChanged; here PropertyChanged listeners run before the
            // delegate, and there is no PropertyChanging.
            OnPropertyChanged(property.PropertyName);
            BindingExpression expression;
            if (!fromBinding && bindings.TryGetValue(property, out expression))
            {
                expression.WriteBack(value);
            }
            property.PropertyChanged?.Invoke(this, oldValue, value);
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
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    /// <summary>
    /// Xamarin.Forms' BindingBase also has FallbackValue and TargetNullValue; without them, a path
    /// that cannot be followed always gives the property's default value (see Update).
    /// </summary>
    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
    }

    /// <summary>Reads Path from Source (else the target's BindingContext), follows INotifyPropertyChanged along the path, TwoWay writes back.</summary>
    public sealed class Binding : BindingBase
    {
        public string Path { get; set; }
        public IValueConverter Converter { get; set; }
        public object Source { get; set; }
        // A converter's answer that leaves the target as it is.
        public static readonly object DoNothing = new object();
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
            // Indexer steps such as Items[0], which Xamarin.Forms paths accept, are not parsed
            // here: Member finds no property named "Items[0]", Resolve returns false and the
            // target gets its default value.
            parts = path == "." || path.Length == 0 ? new string[0] : path.Split('.').Select(p => p.Trim()).ToArray();
        }

        public bool WritesBack => mode == BindingMode.TwoWay;

        public void Apply(object context)
        {
            Unlisten();
            source = binding.Source ?? context;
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
            if (string.IsNullOrEmpty(e.PropertyName) || parts.Contains(e.PropertyName))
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
                value = property.DefaultValue;
            }
            else
            {
                if (binding.Converter != null)
                {
                    // The converter always gets a null parameter, because this Binding has no
                    // ConverterParameter for Xamarin.Forms to pass here, and it always gets
                    // CurrentUICulture.
                    value = binding.Converter.Convert(value, property.ReturnType, null, CultureInfo.CurrentUICulture);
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
                // When the value cannot become the property type, this stub writes the property's
                // default, whereas Xamarin.Forms leaves the target's value as it was.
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
            var member = Member(owner, parts[parts.Length - 1]);
            if (member == null || !member.CanWrite)
            {
                return;
            }
            if (binding.Converter != null)
            {
                value = binding.Converter.ConvertBack(value, member.PropertyType, null, CultureInfo.CurrentUICulture);
            }
            if (value == Binding.DoNothing || !ValueConversion.TryConvertTo(ref value, member.PropertyType))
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

        static PropertyInfo Member(object owner, string name)
        {
            return owner.GetType().GetProperties().FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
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
                if (listen && value is INotifyPropertyChanged notifier)
                {
                    notifier.PropertyChanged += OnSourceChanged;
                    listened.Add(notifier);
                }
                var info = Member(value, parts[i]);
                if (info == null)
                {
                    return false;
                }
                value = info.GetValue(value);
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
            if (type == typeof(Color))
            {
                // A colour string that neither starts with '#' nor names a static Color member
                // gives null here; Xamarin.Forms' colour converter also reads forms such as
                // rgb(...) and hsl(...).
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
            var named = StaticNamed(text, type);
            if (named != null)
            {
                return named;
            }
            if (typeof(IConvertible).IsAssignableFrom(type))
            {
                return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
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
