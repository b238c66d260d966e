// Stand-in for Prism (Prism.Core/Prism.Forms packages): navigation and dialog parameters, with query-string parsing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Prism.Common
{
    public interface IParameters : IEnumerable<KeyValuePair<string, object>>
    {
        void Add(string key, object value);
        bool ContainsKey(string key);
        int Count { get; }
        IEnumerable<string> Keys { get; }
        T GetValue<T>(string key);
        bool TryGetValue<T>(string key, out T value);
        object this[string key] { get; }
    }

    // Keys are case-sensitive; a missing key reads as default(T); values are converted (e.g. "5" or 5L to int).
    public abstract class ParametersBase : IParameters
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        protected ParametersBase()
        {
        }

        protected ParametersBase(string query)
        {
            if (string.IsNullOrWhiteSpace(query))
                return;
            var start = query.IndexOf('?');
            if (start >= 0)
                query = query.Substring(start + 1);
            foreach (var pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var eq = pair.IndexOf('=');
                var key = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
                var value = eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                Add(key, value);
            }
        }

        public object this[string key] => _entries.FirstOrDefault(e => string.Equals(e.Key, key, StringComparison.Ordinal)).Value;

        public int Count => _entries.Count;

        public IEnumerable<string> Keys => _entries.Select(e => e.Key).ToList();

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

        public override string ToString() =>
            _entries.Count == 0 ? string.Empty
                : "?" + string.Join("&", _entries.Select(e => Uri.EscapeDataString(e.Key) + "=" + Uri.EscapeDataString(Convert.ToString(e.Value, CultureInfo.InvariantCulture) ?? string.Empty)));

        private static bool TryConvert(object value, Type type, out object result)
        {
            result = null;
            if (value == null)
                return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            if (type.IsInstanceOfType(value))
            {
                result = value;
                return true;
            }
            var target = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (target.IsEnum)
                    result = value is string s ? Enum.Parse(target, s, true) : Enum.ToObject(target, value);
                else if (target == typeof(Guid) && value is string g)
                    result = Guid.Parse(g);
                else if (value is IConvertible)
                    result = Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
                else
                    return false;
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException)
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

    public class NavigationParameters : Prism.Common.ParametersBase, INavigationParameters
    {
        public NavigationParameters()
        {
        }

        public NavigationParameters(string query) : base(query)
        {
        }
    }
}

namespace Prism.Services.Dialogs
{
    public interface IDialogParameters : Prism.Common.IParameters
    {
    }

    public class DialogParameters : Prism.Common.ParametersBase, IDialogParameters
    {
        public DialogParameters()
        {
        }

        public DialogParameters(string query) : base(query)
        {
        }
    }
}
