using System;
using pridelix.CustomEventArgs;
using pridelix.Models.Crosswords;
using pridelix.Utils.Enums;
using Xamarin.Forms;

namespace pridelix.Renderers
{
    // The entry of one crossword cell (grid) or one letter of a word (list view); the iOS CrosswordEntryRenderer draws it.
    public class CrosswordEntry : Entry
    {
        public string WordNumberAssociated { get; set; }
        public WordOrientation Orientation { get; set; }
        public int Row { get; set; }
        public int Column { get; set; }
        // The frame of the cell that holds this entry.
        public Frame PreviousField { get; set; }
        public string WordName { get; set; }
        public CrosswordFieldModel Word { get; set; }

        // Raised when the person presses backspace (the renderer's OnDeleteBackward).
        public event EventHandler<CrosswordEventArgs> BackspacePressed;
        // Raised when the native field asks for its neighbouring field.
        public event EventHandler<CrosswordEventArgs> ChildElementRequested;
        public event EventHandler CompletionRequested;

        /// <summary>
        /// Marks the args as a backspace action and attaches the cell's frame before raising, so
        /// handlers can tell a deletion from typed text and find the cell to move to.
        /// </summary>
        public void OnBackspace(CrosswordEventArgs e)
        {
            e.IsBackSpaceActionApplied = true;
            e.CrosswordFrame = PreviousField;
            BackspacePressed?.Invoke(this, e);
        }

        /// <summary>
        /// The native view and container are not passed on; handlers get the current text as both
        /// values of the args, plus the cell's frame.
        /// </summary>
        public void RaiseChldElementEvent(object nativeView, object nativeContainer) =>
            ChildElementRequested?.Invoke(this, new CrosswordEventArgs(Text, Text) { CrosswordFrame = PreviousField });

        /// <summary>
        /// Has an event-handler signature so it can be hooked straight to another event; it
        /// re-raises with this entry as the sender.
        /// </summary>
        public void CallCompletionEvent(object sender, EventArgs e) => CompletionRequested?.Invoke(this, e);
    }

    // An entry that shows one grid cell (CrosswordsPageViewModel.EntryField_TextChanged).
    public class CrosswordEntryFont : Entry
    {
        public CrosswordItemsModel Word { get; set; }
    }

    /// <summary>
    /// When the entry is not a CrosswordEntry, the call does nothing.
    /// </summary>
    public static class CrosswordEntryExtensions
    {
        // The renderer holds its element as an Entry.
        public static void RaiseChldElementEvent(this Entry entry, object nativeView, object nativeContainer) =>
            (entry as CrosswordEntry)?.RaiseChldElementEvent(nativeView, nativeContainer);
    }
}
