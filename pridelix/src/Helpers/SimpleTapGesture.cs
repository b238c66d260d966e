/*
 * Adds an attached command that makes any Xamarin.Forms View tappable. Setting either the command
 * or its parameter runs UpdateCommand, which empties the view's GestureRecognizers and, when a
 * command is present, adds one TapGestureRecognizer carrying the command and the current
 * parameter. If the parameter is set before the command, the first pass clears the recognizers and
 * returns, and the second pass adds the recognizer with both values. If the parameter is set after
 * the command, the recognizer is simply rebuilt.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace pridelix.Helpers
{
    public static partial class SimpleTapGesture
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.CreateAttached(
                "TapGesture",
                typeof(ICommand),
                typeof(SimpleTapGesture),
                null,
                BindingMode.OneWay,
                null,
                OnCommandChanged);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.CreateAttached(
                "CommandParameter",
                typeof(object),
                typeof(SimpleTapGesture),
                null,
                BindingMode.OneWay,
                null,
                OnCommandParameterChanged);

        public static void SetCommand(BindableObject view, ICommand value)
        {
            view.SetValue(CommandProperty, value);
        }

        public static void SetCommandParameter(BindableObject view, object value)
        {
            view.SetValue(CommandParameterProperty, value);
        }

        private static void OnCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            UpdateCommand(bindable);
        }

        private static void OnCommandParameterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            UpdateCommand(bindable);
        }

        private static void UpdateCommand(BindableObject bindable)
        {
            // all controls can have gestures
            if (!(bindable is View) || bindable == null) return;

            var recognizers = (bindable as View).GestureRecognizers;

            // Clear removes every recognizer on the view, including any attached elsewhere, not
            // just one added here.
            recognizers.Clear();

            var command = GetCommand(bindable);

            // Clearing a bound command to null leaves the view with no gesture recognizers at all.
            if (command == null) return;

            recognizers.Add(new TapGestureRecognizer()
            {
                Command = command,
                CommandParameter = GetCommandParameter(bindable)
            });
        }
    }
}
