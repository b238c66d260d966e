using Xamarin.Forms;

namespace pridelix.Views.Pages.Videos
{
    // The player of a remote stream (the video's stream URL); the platform draws it.
    public class RemoteVideoPlayerView : View
    {
        /// <summary>
        /// The stream URL as a string. It is null until bound.
        /// </summary>
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(string), typeof(RemoteVideoPlayerView));

        /// <summary>
        /// The default is true, so a player starts playing unless a binding says otherwise.
        /// </summary>
        public static readonly BindableProperty IsPlayingProperty =
            BindableProperty.Create(nameof(IsPlaying), typeof(bool), typeof(RemoteVideoPlayerView), true);

        public string Source
        {
            get => (string)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public bool IsPlaying
        {
            get => (bool)GetValue(IsPlayingProperty);
            set => SetValue(IsPlayingProperty, value);
        }

        // After the page was shared the player starts over, paused.
        public void RemoteVideoPageResetShareThePage() => IsPlaying = false;
    }
}
