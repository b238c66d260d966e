using Prism.Navigation;
using pridelix.ViewModels.Base;

namespace pridelix.ViewModels.Webview;

public class WebviewViewModel : BaseViewModel
{
	private string _url = string.Empty;
	public override void Initialize(INavigationParameters parameters)
	{
		if (parameters.ContainsKey("Url"))
		{
			URL = (string)parameters["Url"];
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
		set => SetProperty(ref _url, value);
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
