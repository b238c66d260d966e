/*
 * Backs a page that shows a web address with a title. Initialize copies the optional Url and Title
 * navigation parameters into observable properties, and each keeps its empty-string default when
 * its key is absent. UrlEndpoint reads the same backing field as URL. IsWebView is overridden with
 * only a setter, which stores the flag in this class's own field.
 */
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Platform;
using pridelix.ViewModels.Base;

namespace pridelix.ViewModels.Webview;

public class WebviewViewModel : BaseViewModel
{
	private string _url = string.Empty;
	private string _articleTitle = string.Empty;

	public WebviewViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService, IFirebaseAnalyticsService analyticsService)
		: base(navigationService, pageDialogService, dialogService, analyticsService)
	{
	}

	public override void Initialize(INavigationParameters parameters)
	{
		if (parameters.ContainsKey("Url"))
		{
			// A parameter value that is not a string fails this cast.
			URL = (string)parameters["Url"];
		}
		if (parameters.ContainsKey("Title"))
		{
			ArticleTitle = (string)parameters["Title"];
		}
	}
	#region Update Page
	private bool _isWebView;
	public override async void OnAppearing()
	{
		base.OnAppearing();
	}
	public string URL
	{
		get => _url;
		set => SetProperty(ref _url, value);
	}
	/// <summary>
	/// The shown URL, as the page's open, share and copy options read it.
	/// </summary>
	public string UrlEndpoint => _url;
	public string ArticleTitle
	{
		get => _articleTitle;
		set => SetProperty(ref _articleTitle, value);
	}
	public override bool IsWebView
	{
		set
		{
			SetProperty(ref _isWebView, value);
		}
	}
	#endregion Update Page
}
