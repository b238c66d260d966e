/*
 * Grid template with two write-only properties. Assigning either one replaces the BindingContext
 * with the assigned value, so the last assignment determines what the XAML bindings read.
 */
using System;
using System.Windows.Input;
using pridelix.Interfaces.Services;
using Xamarin.Forms;

namespace pridelix.Views.Templates
{
    public partial class PollsViewTemplate : Grid
    {
        public PollsViewTemplate()
        {
            InitializeComponent();
        }

        public ICommand MenuCommand { set => BindingContext = value; }
        public object MenuCommandParameter { set => BindingContext = value; }

        private void RefreshView_Refreshing(object sender, EventArgs e)
        {
        }
    }
}
