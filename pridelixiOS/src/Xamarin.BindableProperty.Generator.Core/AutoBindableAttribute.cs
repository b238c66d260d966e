/*
 * Marks a property for the bindable-property generator and carries its settings as named
 * arguments: the property name, a change callback, a default value, a default binding mode, and
 * whether it hides an underlying property. The properties are set-only, so the values are only
 * stored in private fields. Because of the Conditional attribute, uses of it stay in compiled
 * metadata only when AutoBindableGenerator_DEBUG is defined.
 */
using System;
using System.Diagnostics;

namespace Xamarin.BindableProperty.Generator.Core
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    [Conditional("AutoBindableGenerator_DEBUG")]
    public sealed class AutoBindableAttribute : Attribute
    {
        private string propertyName;
        private string onChanged;
        private string defaultValue;
        private string defaultBindingMode;
        private bool hidesUnderlyingProperty;

        public string PropertyName
        {
            set { propertyName = value; }
        }

        public string OnChanged
        {
            set { onChanged = value; }
        }

        public string DefaultValue
        {
            set { defaultValue = value; }
        }

        public string DefaultBindingMode
        {
            set { defaultBindingMode = value; }
        }

        public bool HidesUnderlyingProperty
        {
            set { hidesUnderlyingProperty = value; }
        }
    }
}
