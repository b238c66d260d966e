using System.Windows.Input;

using SendGrid;
using SendGrid.Helpers.Mail;

using CommunityToolkit.Mvvm.Input;

using Prism.Navigation;

using pridelix.Constants;
using pridelix.ViewModels.Base;
using pridelix.Views.Dialogs;
using pridelix.Interfaces.Essentials;

namespace pridelix.ViewModels.Common
{
    public class ContactPageViewModel : BaseViewModel
    {
        private readonly ISecureStorageService SecureStorageService;
        private readonly ICommand _sendEmailCommand;
        private string _name;
        private string _email;
        private string _subject;

        string _message;

        public ICommand SendEmailCommand { get; }

        public string Name { set => _name = value; }
        public string Email { set => _email = value; }
        public string Subject { set => _subject = value; }
        public string Message { set => _message = value; }
    }
}
