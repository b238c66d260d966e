using System;

namespace pridelix.Views.Pages.Videos
{
    // The player page of a YouTube video (its view model: YouTubeViewModel).
    public partial class YoutubePage : pridelix.Views.Pages.Base.BasePage
    {
        public YoutubePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The close button clears the options overlay and every popup, with animation.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e) => CloseAllPopup(true);
    }
}
