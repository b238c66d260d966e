/*
 * Supplies a video page with its description as HTML for a web view. BuildVideoView lets the base
 * class build the view first, then wraps the entry's description in a new HtmlWebViewSource.
 */
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Platform;
using pridelix.ViewModels.Base;
using Xamarin.Forms;

namespace pridelix.ViewModels.Videos;

public class RemoteVideoViewModel : BaseVideoViewModel
{
	private HtmlWebViewSource _descriptionSource;

	public RemoteVideoViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService, IFirebaseAnalyticsService analyticsService)
		: base(navigationService, pageDialogService, dialogService, analyticsService)
	{
	}

	public override async void BuildVideoView()
	{
		base.BuildVideoView();

		// The field is assigned without the setter, so DescriptionSource is announced by name
		// afterwards for the binding to pick up the new source.
		_descriptionSource = new()
		{
			Html = videoEntry.Description,
		};

		OnPropertyChanged("DescriptionSource");
	}

	/// <summary>
	/// Raised (by name) when the page's player must reset after the page was shared.
	/// </summary>
	public bool ResetShareThePage { get; set; }

	public HtmlWebViewSource DescriptionSource
	{
		get => _descriptionSource;
		set => SetProperty(ref _descriptionSource, value);
	}
}
