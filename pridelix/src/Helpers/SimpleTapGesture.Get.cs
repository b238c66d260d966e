/*
 * Reads a view's attached tap command and parameter. GetCommand throws if the stored value is not
 * an ICommand.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace pridelix.Helpers
{
    public static partial class SimpleTapGesture
    {
        public static ICommand GetCommand(BindableObject view) => (ICommand)view.GetValue(CommandProperty);

        public static object GetCommandParameter(BindableObject view) => view.GetValue(CommandParameterProperty);
    }
}
