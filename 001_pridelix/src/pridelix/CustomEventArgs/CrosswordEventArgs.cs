using System;
namespace pridelix.CustomEventArgs
{
    public class CrosswordEventArgs : EventArgs
    {
        public CrosswordEventArgs(string oldValue, string newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string OldValue { get; set; }
        public string NewValue { get; set; }
    }
}
