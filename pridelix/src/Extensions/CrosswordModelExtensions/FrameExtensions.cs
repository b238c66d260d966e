using System.Linq;
using pridelix.Renderers;
using Xamarin.Forms;

namespace pridelix.Extensions.CrosswordModelExtensions
{
    /// <summary>
    /// A null frame, a missing entry or null text gives an empty letter, never null.
    /// </summary>
    public static class FrameExtensions
    {
        // The entry of a grid cell (the frame holds it directly or inside its layout).
        public static CrosswordEntry GetMainCrosswordEntryFont(this Frame frame)
        {
            // A null frame or content falls through and yields null.
            if (frame?.Content is CrosswordEntry entry)
                return entry;
            // Only the direct children of a Grid are searched, and the first entry wins.
            return (frame?.Content as Grid)?.Children.OfType<CrosswordEntry>().FirstOrDefault();
        }

        // The letter typed in the cell, upper case, or an empty string.
        public static string GetLetterNormalized(this Frame frame) =>
            frame.GetMainCrosswordEntryFont()?.Text.GetFirstLetterWhenIsNotNullOrEmpty().ToUpperInvariant() ?? string.Empty;
    }
}
