using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace pridelix.Extensions
{
    public static class CrosswordExtensions
    {
        // Runs the action on every item now (not lazily) and gives the items back.
        public static IEnumerable<T> Apply<T>(this IEnumerable<T> items, Action<T> action)
        {
            if (items == null)
                return Enumerable.Empty<T>();
            var list = items as List<T> ?? items.ToList();
            foreach (var item in list)
                action(item);
            return list;
        }

        // The first letter of the text, or an empty string.
        public static string GetFirstLetterWhenIsNotNullOrEmpty(this string text) =>
            string.IsNullOrWhiteSpace(text) ? string.Empty : text.Trim().Substring(0, 1);

        public static string FirstCharToUpper(this string text) =>
            string.IsNullOrEmpty(text) ? text ?? string.Empty : text.Substring(0, 1).ToUpperInvariant() + text.Substring(1);
    }

    public static class KeyboardExtensions
    {
        public static void HideKeyboard(Entry entry) => entry?.Unfocus();
    }
}
