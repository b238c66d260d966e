/*
 * Gives a video page its description as HTML for a web view. BuildVideoView runs the base build
 * first, then replaces the description source with a new HtmlWebViewSource built from the entry's
 * description and raises DescriptionSource by name for the bindings.
 */
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Platform;
using pridelix.ViewModels.Base;
using Xamarin.Forms;

namespace pridelix.ViewModels.Videos;

public class YouTubeViewModel : BaseVideoViewModel
{
	private HtmlWebViewSource _descriptionSource;

	public YouTubeViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService, IFirebaseAnalyticsService analyticsService)
		: base(navigationService, pageDialogService, dialogService, analyticsService)
	{
	}

	public override async void BuildVideoView()
	{
		base.BuildVideoView();

		_descriptionSource = new()
		{
			Html = videoEntry.Description,
		};
		OnPropertyChanged("DescriptionSource");
	}

	public HtmlWebViewSource DescriptionSource
	{
		get => _descriptionSource;
		set => SetProperty(ref _descriptionSource, value);
	}
}
