/*
 * Turns a video entry's embed code and description into HTML sources for web views. After the base
 * class builds the video view, BuildVideoView wraps each HTML string in a new HtmlWebViewSource
 * and raises change notification by property name so that bound views reload.
 */
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Platform;
using pridelix.ViewModels.Base;
using Xamarin.Forms;

namespace pridelix.ViewModels.Videos;

public class EmbedcodeViewModel : BaseVideoViewModel

{

	private HtmlWebViewSource _source;

	private HtmlWebViewSource _descriptionSource;

	public EmbedcodeViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService, IFirebaseAnalyticsService analyticsService)
		: base(navigationService, pageDialogService, dialogService, analyticsService)
	{
	}

	public override async void BuildVideoView()
	{
		base.BuildVideoView();

		// The fields are assigned directly, bypassing the setters, so the name-based notifications
		// below are what update the bindings.
		_source = new()
		{
			Html = videoEntry.Embedcode,
		};
		OnPropertyChanged("Source");

		_descriptionSource = new()
		{
			Html = videoEntry.Description,
		};
		OnPropertyChanged("DescriptionSource");
	}

	public HtmlWebViewSource Source
	{
		get => _source;
		set => SetProperty(ref _source, value);
	}

	public HtmlWebViewSource DescriptionSource
	{
		get => _descriptionSource;
		set => SetProperty(ref _descriptionSource, value);
	}
}
