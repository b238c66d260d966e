/*
 * Gives each CrosswordEntry a custom CrosswordTextField in place of its native field, styled as a
 * centered, borderless crossword cell without autocorrection. Focus hand-off between cells walks
 * the view tree. The field's superview's superview is the cell, and if that cell's parent is a
 * UIStackView, the cell's index picks a neighbour. Starting or ending an edit raises
 * RaiseChldElementEvent on the next cell, and backspace raises it on the previous cell. Ending an
 * edit also raises the entry's completion event when its text is not null.
 */
using pridelix.Renderers;
using pridelix.CustomEventArgs;
using pridelix.iOS.Controls;
using pridelix.iOS.Renderers;
using System;
using System.Threading.Tasks;
using UIKit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;

[assembly: ExportRenderer(typeof(CrosswordEntry), typeof(CrosswordEntryRenderer))]
namespace pridelix.iOS.Renderers
{
    public class CrosswordEntryRenderer : EntryRenderer, IUITextFieldDelegate
    {
        public CrosswordEntryRenderer()
        {

        }

        /// <summary>
        /// Evaluates to null when Element does not implement IElementController.
        /// </summary>
        Xamarin.Forms.IElementController ElementController => Element as Xamarin.Forms.IElementController;

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);


            // Frame, placeholder, font and text are copied from the field the base renderer made,
            // so the replacement starts in the same state.
            if (Control != null)
            {
                //REMEMBER -  we are subclassing UITextField because we needed to add the OnDeleteBackward event and since subclassing UITextField the functions 
                //  that set properties like MaxLength don't know about your subclass.  SO - we must write our own custom functionality.

                //REMEMBER you can access all the usual native properties of the UITextField via Control
                //REMEMBER you can access all the forms/xaml properties via Element

                var newTextField = new CrosswordTextField
                {
                    Frame = Control.Frame,
                    BackgroundColor = UIColor.Clear,
                    TextAlignment = UITextAlignment.Center,
                    BorderStyle = UITextBorderStyle.None,
                    TintColor = UIColor.Blue,
                    AutocorrectionType = UITextAutocorrectionType.No,
                    KeyboardType = UIKeyboardType.ASCIICapable,
                    TextContentType = UITextContentType.Name,
                    Placeholder = Control.Placeholder,
                    Font = Control.Font,

                    Text = Control.Text                    
                };

                newTextField.Started += TextField_EditingDidBegin;

                newTextField.Ended += TextField_EditingEnd;

                newTextField.OnDeleteBackward += TextField_OnDeleteBackward;

                newTextField.EditingChanged += OnEditingChanged;

                //// Replace the native control with our new one.  
                SetNativeControl(newTextField);
            }

        }

        /// <summary>
        /// The element gets OnBackspace first; only then does focus move back one cell.
        /// </summary>
        private void TextField_OnDeleteBackward(object sender, CrosswordEventArgs e)
        {
            (Element as CrosswordEntry)?.OnBackspace(e);
            var view = (sender as CrosswordTextField).Superview.Superview;

            if (view != null)
            {
                var parent = view.Superview;
                if (parent != null)
                {
                    if (parent is UIStackView)
                    {
                        var stackViews = parent as UIStackView;

                        // IndexOf returns -1 when the cell is not an arranged subview.
                        var indexOfField = Array.IndexOf(stackViews.ArrangedSubviews, view);

                        // A value greater than 0 excludes both -1 and the first cell. For example,
                        // a cell at index 2 targets the view at index 1 in parent.Subviews, while
                        // index 0 does nothing.
                        if (Array.IndexOf(stackViews.ArrangedSubviews, view) > 0)
                        {
                            var previousView = parent.Subviews[indexOfField - 1];
                            var viewSubs = previousView.Subviews[0];
                            // Passes the previous cell's first subview along with the cell itself.
                            Element.RaiseChldElementEvent(viewSubs, previousView);
                        }
                    }
                }
            }
        }
        //eventArgs is nil, otherwise I'd do the same logic as with the deletebackward event
        private void OnEditingChanged(object sender, EventArgs eventArgs)
        {
           
        }

        private void TextField_EditingDidBegin(object sender, EventArgs e)
        {
            var view =(sender as CrosswordTextField).Superview.Superview;

            if (view  != null)
            {
                var parent = view.Superview;
                if (parent != null)
                {
                    if (parent is UIStackView)
                    {
                        var stackViews = parent as UIStackView;

                        var indexOfField = Array.IndexOf(stackViews.ArrangedSubviews, view);

                        // With 5 cells, index 4 fails the check (5 > 5), so the last cell moves
                        // nowhere. An index of -1 passes the check and addresses index 0.
                        if (stackViews.ArrangedSubviews.Length > indexOfField + 1)
                        {
                            var textView = parent.Subviews[indexOfField + 1];
                            var viewSubs = textView.Subviews[0];
                            Element.RaiseChldElementEvent(viewSubs, textView);
                        }
                    }
                }
            }              
        }
        
        private async void TextField_EditingEnd(object sender, EventArgs e)
        {      
            var view = (sender as CrosswordTextField).Superview.Superview;

            if (view != null)
            {
                var parent = view.Superview;
                if (parent != null)
                {
                    if (parent is UIStackView)
                    {
                        var stackViews = parent as UIStackView;

                        var indexOfField = Array.IndexOf(stackViews.ArrangedSubviews, view);

                        if (stackViews.ArrangedSubviews.Length > indexOfField + 1)
                        {
                            var nextView = parent.Subviews[indexOfField + 1];
                            var viewSubs = nextView.Subviews[0];
                            // Awaiting 10 ms delays the raise until this end-editing callback has
                            // already returned.
                            await Task.Delay(10);
                            Element.RaiseChldElementEvent(viewSubs, nextView);
                        }
                    }
                }
            }

            var item = (CrosswordEntry)Element;

            // An empty string still counts as text; only null text skips the completion event.
            if (item.Text != null)
            {
                item.CallCompletionEvent(this, e);
            }         
        }
    }
}
