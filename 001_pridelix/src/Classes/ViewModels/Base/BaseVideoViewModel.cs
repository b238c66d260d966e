using Xamarin.Forms;
using System.Collections.Generic;
using System.Windows.Input;

using pridelix.PlatformSpecifics;
using pridelix.Models.Videos;
using pridelix.Views;
using pridelix.Services;
using pridelix.Resources;
using pridelix.Services.Host;
using Prism.Navigation;
using pridelix.Interfaces.Essentials;

namespace pridelix.ViewModels.Base
{
    public class BaseVideoViewModel : BaseViewModel
    {
        private readonly ISecureStorageService SecureStorageService;

        private string _title;
        private string _description;
        private string _url;
        private string _linkVideoPost;
        private bool _isRelatedVideosVisible;

        private VideoModel _video;
        private List<RelatedVideoModel> _relatedVideos;

        ICommand _gotoRelatedVideoPageCommand;
        private string textColor;
        private string linkColor;

        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters as NavigationParameters);
        }

        public virtual void BuildVideoView()
        {

        }

        public ICommand GoToRelatedVideoPageCommand {

            set => _gotoRelatedVideoPageCommand = new Command<RelatedVideoModel>(async (relatedVideoModel) => {
                await NavigationService.NavigateAsync(AppConstants.RelatedVideoPage, new NavigationParameters() { { ParameterKeys.RelatedVideoModel, relatedVideoModel } });
            });
        }

        public string TextColor
        {
            set => textColor = value;
        }

        public string LinkColor
        {
            set => linkColor = value;
        }

        public string Title
        {
            set => _title = value;
        }

        public string Description
        {
            set => _description = value;
        }

        public string Url
        {
            set => _url = value;
        }

        public string LinkVideoPost
        {
            set => _linkVideoPost = value;
        }

        public VideoModel Video
        {
            set => _video = value;
        }

        public bool IsRelatedVideosVisible
        {
            set => _isRelatedVideosVisible = value;
        }

        public List<RelatedVideoModel> RelatedVideos
        {
            set => _relatedVideos = value;
        }
    }
}
