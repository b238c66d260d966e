/*
 * Serves as a base for video pages. Initialize takes a VideoModel passed under the "Video" key,
 * copies its title, description, playable URL, post link and related list into notifying
 * properties, and then calls the BuildVideoView hook that subclasses can override. The
 * related-video command navigates to each related item's converted player route and passes that
 * video under the same key, so the next page's Initialize repeats this flow.
 */
using Xamarin.Forms;
using System.Collections.Generic;
using System.Windows.Input;

using pridelix.Models.Videos;
using pridelix.Views;
using pridelix.Services;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Platform;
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

        /// <summary>
        /// This same key is read by Initialize and written by the related-video command, which lets
        /// one video page open another.
        /// </summary>
        public const string VideoParameter = "Video";

        public BaseVideoViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService, IFirebaseAnalyticsService analyticsService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
        }

        /// <summary>
        /// Gives subclasses read access to the same field that the Video property exposes.
        /// </summary>
        protected VideoModel videoEntry => _video;

        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);
            // If the key is missing or holds something other than a VideoModel, no property is set
            // and BuildVideoView is not called.
            if (parameters.ContainsKey(VideoParameter) && parameters[VideoParameter] is VideoModel video)
            {
                Video = video;
                Title = video.Title;
                Description = video.Description;
                // The stream URL is preferred; when it is null or empty, Link plays instead, so a
                // video without a stream uses Link for both Url and LinkVideoPost.
                Url = string.IsNullOrEmpty(video.JwStreamUrl) ? video.Link : video.JwStreamUrl;
                LinkVideoPost = video.Link;
                // A null related list becomes an empty one, which keeps the Count check valid and
                // hides the related section.
                RelatedVideos = video.Related ?? new List<RelatedVideoModel>();
                IsRelatedVideosVisible = RelatedVideos.Count > 0;
                // Runs only after every property above is set, so overrides can read them.
                BuildVideoView();
            }
        }

        public virtual void BuildVideoView()
        {

        }

        public ICommand GoToRelatedVideoPageCommand {

            // Created once on first access and then cached; AsVideo is called twice per tap, once
            // for the route and once for the parameter.
            get => _gotoRelatedVideoPageCommand ??= new Command<RelatedVideoModel>(async (relatedVideoModel) => {
                await NavigationService.NavigateAsync(relatedVideoModel.AsVideo().PlayerRoute, new NavigationParameters() { { VideoParameter, relatedVideoModel.AsVideo() } });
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
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public string Url
        {
            get => _url;
            set => SetProperty(ref _url, value);
        }

        public string LinkVideoPost
        {
            get => _linkVideoPost;
            set => SetProperty(ref _linkVideoPost, value);
        }

        public VideoModel Video
        {
            get => _video;
            // Unlike the other properties, this setter assigns the field directly and raises no
            // change notification.
            set => _video = value;
        }

        public bool IsRelatedVideosVisible
        {
            get => _isRelatedVideosVisible;
            set => SetProperty(ref _isRelatedVideosVisible, value);
        }

        public List<RelatedVideoModel> RelatedVideos
        {
            get => _relatedVideos;
            set => SetProperty(ref _relatedVideos, value);
        }
    }
}
