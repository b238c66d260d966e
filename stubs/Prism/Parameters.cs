// Stand-in for Prism (Prism.Core/Prism.Forms packages): navigation and dialog parameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Prism.Common
{
    /// <summary>
    /// Prism's IParameters also has Count, Keys and GetValues&lt;T&gt;, which this stub leaves out.
    /// </summary>
    public interface IParameters : IEnumerable<KeyValuePair<string, object>>
    {
        void Add(string key, object value);
        bool ContainsKey(string key);
        T GetValue<T>(string key);
        bool TryGetValue<T>(string key, out T value);
        object this[string key] { get; }
    }

    // Keys are case-sensitive; a missing key reads as default(T); values are converted (e.g. "5" or 5L to int).
    public abstract class ParametersBase : IParameters
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        public object this[string key] => _entries.FirstOrDefault(e => string.Equals(e.Key, key, StringComparison.Ordinal)).Value;

        public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));

        public bool ContainsKey(string key) => _entries.Any(e => string.Equals(e.Key, key, StringComparison.Ordinal));

        public T GetValue<T>(string key) => TryGetValue(key, out T value) ? value : default;

        public bool TryGetValue<T>(string key, out T value)
        {
            foreach (var entry in _entries)
            {
                if (string.Equals(entry.Key, key, StringComparison.Ordinal) && TryConvert(entry.Value, typeof(T), out var converted))
                {
                    value = (T)converted;
                    return true;
                }
            }
            value = default;
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private static bool TryConvert(object value, Type type, out object result)
        {
            result = value;
            if (value == null)
                return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            if (type.IsInstanceOfType(value))
                return true;
            try
            {
                result = Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return false;
            }
        }
    }
}

namespace Prism.Navigation
{
    public interface INavigationParameters : Prism.Common.IParameters
    {
    }

    /// <summary>
    /// Prism's NavigationParameters can also be built from a query string; here values come only
    /// through Add.
    /// </summary>
    public class NavigationParameters : Prism.Common.ParametersBase, INavigationParameters
    {
    }
}

namespace Prism.Services.Dialogs
{
    public interface IDialogParameters : Prism.Common.IParameters
    {
    }
}
