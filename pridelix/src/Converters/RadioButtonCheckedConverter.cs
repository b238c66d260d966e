using Xamarin.Forms;

namespace pridelix.Converters
{
    /// <summary>
    /// Values are compared as text, so an int 2 matches the parameter "2". With a non-numeric
    /// parameter, binding back changes nothing.
    /// </summary>
    public class RadioButtonCheckedConverter : IValueConverter
    {
        // Checked when the bound value is the button's parameter; checking a button gives back its parameter, unchecking one leaves the value.
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value?.ToString() == parameter?.ToString();

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value is bool isChecked && isChecked && int.TryParse(parameter?.ToString(), out var index) ? index : Binding.DoNothing;
    }
}
