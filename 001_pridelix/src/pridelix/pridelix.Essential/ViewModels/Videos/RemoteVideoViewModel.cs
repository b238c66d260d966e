using pridelix.ViewModels.Base;
using Xamarin.Forms;

namespace pridelix.ViewModels.Videos;

public class RemoteVideoViewModel : BaseVideoViewModel
{
	private HtmlWebViewSource _descriptionSource;

	public override async void BuildVideoView()
	{
		base.BuildVideoView();

		HtmlWebViewSource descriptionSource = new()
		{
			Html = videoEntry.Description,
		};

		_descriptionSource = descriptionSource;

		OnPropertyChanged("DescriptionSource");
	}

	public HtmlWebViewSource DescriptionSource
	{
		set => SetProperty(ref _descriptionSource, value);
	}
}
