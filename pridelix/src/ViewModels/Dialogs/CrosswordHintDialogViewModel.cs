/*
 * Holds the text of a crossword hint for a popup dialog and closes that popup on command.
 * Initialize copies a string array passed under the Hint key into the observable Hint property,
 * and CloseDialogCommand navigates back out of the popup.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Platform;
using pridelix.Extensions;
using pridelix.ViewModels.Base;
using System.Windows.Input;

namespace pridelix.ViewModels.Dialogs;

public partial class CrosswordHintDialogViewModel : BaseViewModel
{
	public const string HintParam = "Hint";

    private readonly ICommand _closeDialogCommand;

    [ObservableProperty]
    private string _hint;

    public CrosswordHintDialogViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService, IFirebaseAnalyticsService analyticsService)
        : base(navigationService, pageDialogService, dialogService, analyticsService)
    {
        _closeDialogCommand = new RelayCommand(InvokedCloseDialogCommand);
    }

    public override void Initialize(INavigationParameters parameters)
    {
    	if(parameters.ContainsKey(HintParam))
    	{
    		// The value must be a string array, and only element 0 is shown; an empty array makes
    		// GetValue throw.
    		Hint = ((string[])parameters[HintParam]).GetValue(0).ToString();
    	}
    }

    public ICommand CloseDialogCommand => _closeDialogCommand;

	private async void InvokedCloseDialogCommand()
	{
    	await this.NavigationService.GoBackPopupAsync();
	}
}
