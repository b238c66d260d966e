using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Navigation;
using Xamarin.Forms;

namespace pridelix.Extensions
{
    public static class CrosswordExtensions
    {
        // Runs the action on every item now (not lazily) and gives the items back.
        public static IEnumerable<T> Apply<T>(this IEnumerable<T> items, Action<T> action)
        {
            // A null input runs nothing and gives an empty sequence.
            if (items == null)
                return Enumerable.Empty<T>();
            // A List is reused, so the caller gets that same list back. Any other sequence is
            // enumerated exactly once into a copy.
            var list = items as List<T> ?? items.ToList();
            foreach (var item in list)
                action(item);
            return list;
        }

        // The first letter of the text, or an empty string.
        public static string GetFirstLetterWhenIsNotNullOrEmpty(this string text) =>
            string.IsNullOrWhiteSpace(text) ? string.Empty : text.Trim().Substring(0, 1);

        /// <summary>
        /// Null gives an empty string and empty stays empty. Only the first character is
        /// upper-cased, invariantly, e.g. "abc" becomes "Abc".
        /// </summary>
        public static string FirstCharToUpper(this string text) =>
            string.IsNullOrEmpty(text) ? text ?? string.Empty : text.Substring(0, 1).ToUpperInvariant() + text.Substring(1);
    }

    public static class NavigationExtensions
    {
        // Closes the dialog shown on top (dialogs are navigated to like pages).
        public static Task<INavigationResult> GoBackPopupAsync(this INavigationService navigationService) => navigationService.GoBackAsync();
    }

    public static class KeyboardExtensions
    {
        /// <summary>
        /// A null entry is ignored.
        /// </summary>
        public static void HideKeyboard(Entry entry) => entry?.Unfocus();
    }
}
