using System;
namespace pridelix.CustomEventArgs
{
    public class CrosswordEventArgs : EventArgs
    {
        /// <summary>
        /// The constructor sets only the two texts; the backspace flag stays false and the frame
        /// null unless assigned.
        /// </summary>
        public CrosswordEventArgs(string oldValue, string newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string OldValue { get; set; }
        public string NewValue { get; set; }

        // True when the event comes from the backspace key.
        public bool IsBackSpaceActionApplied { get; set; }

        // The frame of the cell the event comes from.
        public Xamarin.Forms.Frame CrosswordFrame { get; set; }
    }
}
