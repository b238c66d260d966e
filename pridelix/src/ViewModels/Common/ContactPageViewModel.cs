/*
 * Collects a name, email address, subject and message that the view writes into four plain
 * properties, and sends them to a fixed contact address when the send command runs. The command
 * calls SendEmailAsync, which reads the four backing fields, shows one alert listing any empty
 * ones, then builds and sends a SendGrid message. Any failure, including a non-success reply, ends
 * in an error alert and leaves the page open. Only after a successful send does it thank the
 * person and navigate back.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

using SendGrid;
using SendGrid.Helpers.Mail;

using CommunityToolkit.Mvvm.Input;

using Prism.Navigation;

using pridelix.Helpers.Settings;
using pridelix.Interfaces.Platform;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Forms;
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

        public ContactPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService, ISecureStorageService secureStorageService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
            SecureStorageService = secureStorageService;
            // The lambda reads the fields at the moment the command runs, so whatever the view
            // last wrote to the properties is what gets checked and sent.
            SendEmailCommand = new Command(async () => await SendEmailAsync());
        }

        public ICommand SendEmailCommand { get; }

        public string Name { get => _name; set => _name = value; }
        public string Email { get => _email; set => _email = value; }
        public string Subject { get => _subject; set => _subject = value; }
        public string Message { get => _message; set => _message = value; }

        // Sends the person's message to the site's contact address (BuildSettings.contactEmail) with SendGrid.
        private async Task SendEmailAsync()
        {
            // Every empty or whitespace-only field is collected before alerting, so one alert
            // names them all, for example "Please fill in: Email, Message." when those two are
            // blank.
            var missing = new List<string>();
            if (string.IsNullOrWhiteSpace(_name)) missing.Add(nameof(Name));
            if (string.IsNullOrWhiteSpace(_email)) missing.Add(nameof(Email));
            if (string.IsNullOrWhiteSpace(_subject)) missing.Add(nameof(Subject));
            if (string.IsNullOrWhiteSpace(_message)) missing.Add(nameof(Message));
            if (missing.Count > 0)
            {
                await DialogService.ShowAlertAsync("Please fill in: " + string.Join(", ", missing) + ".", "Contact us");
                return;
            }

            try
            {
                var client = new SendGridClient(AppSettings.SendGridKey, BuildSettings.sendGridHost);
                // The person's address serves as both sender and reply-to, so a reply from the
                // contact inbox goes back to them. The plain-text body repeats their name and
                // address in a "From:" line, and no HTML body is supplied.
                var sender = new EmailAddress(_email, _name);
                var mail = MailHelper.CreateSingleEmail(sender, new EmailAddress(BuildSettings.contactEmail), _subject,
                    $"From: {_name} <{_email}>\n\n{_message}", null);
                mail.SetReplyTo(sender);
                var response = await client.SendEmailAsync(mail);
                // A non-success status is turned into an exception so that it reaches the same
                // catch as network errors, giving an alert such as "The mail service answered
                // 401."
                if (!response.IsSuccessStatusCode)
                    throw new InvalidOperationException($"The mail service answered {(int)response.StatusCode}.");
            }
            catch (Exception ex)
            {
                // Returning here skips the navigation, so the page stays open with the entered
                // text and the person can try again.
                await DialogService.ShowAlertAsync("Your message could not be sent: " + ex.Message, "Contact us");
                return;
            }

            // The thank-you alert is awaited before going back, so it shows over this page rather
            // than the previous one.
            await DialogService.ShowAlertAsync("Thank you, your message was sent.", "Contact us");
            await NavigationService.GoBackAsync();
        }
    }
}
