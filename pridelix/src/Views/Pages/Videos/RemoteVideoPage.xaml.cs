/*
 * Code-behind for a video page that passes its RemoteVideoViewModel on to the BodyContainer
 * element and subscribes to the view model's property changes. When ResetShareThePage changes, it
 * calls RemoteVideoPageResetShareThePage on the RemoteVideoPlayer element. A button handler closes
 * popups.
 */
using System;
using System.ComponentModel;
using Prism.Ioc;
using pridelix.Interfaces.Services;
using pridelix.ViewModels.Videos;
using Xamarin.Forms;

namespace pridelix.Views.Pages.Videos
{
    public partial class RemoteVideoPage : Base.BasePage
    {
        public RemoteVideoPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            // Any other BindingContext type is ignored, which leaves BodyContainer's context and
            // the event subscription untouched.
            if (BindingContext is RemoteVideoViewModel vm)
            {
                BodyContainer.BindingContext = vm;
                vm.PropertyChanged += OnViewModelPropertyChanged;
            }

            base.OnBindingContextChanged();
        }

        private void Button_Clicked(object sender, EventArgs e) => CloseAllPopup(true);

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(RemoteVideoViewModel.ResetShareThePage))
            {
                RemoteVideoPlayer.RemoteVideoPageResetShareThePage();
            }
        }
    }
}
