/*
 * Stack layout template with two write-only properties. Assigning either property replaces the
 * template's BindingContext with the assigned value, so the later assignment wins.
 */
using System.Windows.Input;
using FFImageLoading;
using pridelix.Models;
using pridelix.Services;
using Xamarin.Forms;

namespace pridelix.Views.Templates
{
    public partial class HomeViewTemplate : StackLayout
    {
        public HomeViewTemplate()
        {
            InitializeComponent();
        }

        public ICommand MenuCommand { set => BindingContext = value; }
        public object MenuCommandParameter { set => BindingContext = value; }
    }
}
