using pridelix.CustomEventArgs;
using UIKit;

namespace pridelix.iOS.Controls
{
    /// <summary>
    /// A text field that reports each backspace with the text from before and after it, so the
    /// crossword renderer can react to deletions.
    /// </summary>
    public class CrosswordTextField : UITextField
    {
        // When a new event handler is added to this event,
        // this handler is called passing two text strings.  
        public event DeleteBackwardEventHandler OnDeleteBackward;

        // We add this public method to be able to call the above event from our renderer.  
        public void OnDeleteBackwardPressed(string oldValue, string newValue)
        {
            if (OnDeleteBackward != null)
            {
                OnDeleteBackward(this, new CrosswordEventArgs(oldValue, newValue));
            }
        }
        public CrosswordTextField() : base() { }

        public override void DeleteBackward()
        {
            // The old text is read before the base deletes, so the event gets both values.
            var oldValue = this.Text;
            base.DeleteBackward();
            OnDeleteBackwardPressed(oldValue, this.Text);
        }
        //This is a delegate - C#'s answer to function pointers. It allows a method to be passed as a parameter  
        public delegate void DeleteBackwardEventHandler(object sender, CrosswordEventArgs e);
    }
}
