using System.Windows.Input;
using Xamarin.Forms;

namespace pridelix.Views.Cells
{
    public partial class CustomLinesCell
    {
        // The command a tapped line runs with its link (the home view's GoToCommonLineCommand).
        public static readonly BindableProperty LineCommandProperty =
            BindableProperty.Create(nameof(LineCommand), typeof(ICommand), typeof(CustomLinesCell));

        /// <summary>
        /// No default is given, so the command is null until a binding sets it.
        /// </summary>
        public ICommand LineCommand
        {
            get => (ICommand)GetValue(LineCommandProperty);
            set => SetValue(LineCommandProperty, value);
        }
    }
}
