using pridelix.ViewModels.Base;
using Xamarin.Forms;

namespace pridelix.ViewModels.Videos;

public class EmbedcodeViewModel : BaseVideoViewModel

{

	private HtmlWebViewSource _source;

	private HtmlWebViewSource _descriptionSource;

	public override async void BuildVideoView()
	{
		base.BuildVideoView();

		HtmlWebViewSource source = new()
		{
			Html = videoEntry.EmbedCode,
		};

		_source = source;
		OnPropertyChanged("Source");

		HtmlWebViewSource descriptionSource = new()
		{
			Html = videoEntry.Description,
		};

		_descriptionSource = descriptionSource;
		OnPropertyChanged("DescriptionSource");
	}

	public HtmlWebViewSource Source
	{
		set => SetProperty(ref _source, value);
	}

	public HtmlWebViewSource DescriptionSource
	{
		set => SetProperty(ref _descriptionSource, value);
	}
}
