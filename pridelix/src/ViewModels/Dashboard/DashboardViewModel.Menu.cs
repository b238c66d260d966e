/*
 * Fetches the flyout menu and deals its lists out alternately into a left and a right column. It
 * also handles the menu's commands, which close the flyout and then navigate to the settings page,
 * the subscription page or a web view page. SitePage builds site addresses from relative paths for
 * the footer links, the rows and the search link. OpenInWebview passes that address and a title to
 * the web view route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Navigation;
using pridelix.IoC;
using pridelix.Models.Common;

namespace pridelix.ViewModels.Dashboard
{
    // The dashboard's flyout menu (loaded from the menu endpoint, split into a left and a right column)
    // and the commands of the menu's rows, headers and footer links.
    public partial class DashboardViewModel
    {
        /// <summary>
        /// Site paths that SitePage appends to the base web address.
        /// </summary>
        public const string PrivacyPolicyPath = "privacy-policy";
        public const string TermsOfUsePath = "terms-of-use";
        public const string NewsletterPath = "newsletter";

        public async Task LoadMenuAsync()
        {
            try
            {
                var menu = await MenuService.FetchMenuAsync();
                var left = new List<ListModel>();
                var right = new List<ListModel>();
                // This is reset on each load so the first list always goes left: with five lists,
                // the first, third and fifth go left and the other two go right.
                _isLeftSide = true;
                // Groups whose Lists is null are skipped, so SelectMany is never given a null
                // sequence.
                foreach (var list in menu.Where(group => group.Lists != null).SelectMany(group => group.Lists))
                {
                    (_isLeftSide ? left : right).Add(list);
                    _isLeftSide = !_isLeftSide;
                }
                MenuLeftItems = left;
                MenuRigthItems = right;
            }
            catch (Exception ex)
            {
                // A failed fetch, or a null menu, is logged and leaves both columns as they were.
                LogException(ex);
            }
        }

        void ShowFlyoutMenu() => IsMenuOpen = true;

        void HideFlyoutMenu() => IsMenuOpen = false;

        void ChangeCurrentTab(object index)
        {
            // A null or non-numeric index keeps the current tab, but the flyout still closes.
            if (int.TryParse(index?.ToString(), out var selectedIndex))
                SelectedIndex = selectedIndex;
            IsMenuOpen = false;
        }

        void SelectionChanged(object index)
        {
            if (int.TryParse(index?.ToString(), out var selectedIndex))
                SelectedIndex = selectedIndex;
        }

        async void GoToSettingsPage()
        {
            IsMenuOpen = false;
            await NavigationService.NavigateAsync(NavigationRoutes.SettingsPage);
        }

        async void GoToSubscriptionPage()
        {
            IsMenuOpen = false;
            await NavigationService.NavigateAsync(NavigationRoutes.SubscriptionPage);
        }

        void GoToPrivacyPolicyPage() => OpenInWebview(SitePage(PrivacyPolicyPath), "Privacy Policy");

        void GoToTermsOfUsePage() => OpenInWebview(SitePage(TermsOfUsePath), "Terms of Use");

        void GoToNewsletter() => OpenInWebview(SitePage(NewsletterPath), "Newsletter");

        // A row's link may be a path of the site (the race pages): it opens under the site's address.
        void MenuItemSelected(ListRowModel row)
        {
            if (row != null)
                OpenInWebview(Uri.IsWellFormedUriString(row.LabelUrl, UriKind.Absolute) ? row.LabelUrl : SitePage(row.LabelUrl?.TrimStart('/')), row.RowName);
        }

        void MenuHeaderSelected(ListModel list)
        {
            // A general category's header opens nothing.
            if (list != null && !list.IsGeneralCategory)
                OpenInWebview(list.RootUrl, list.ListName);
        }

        // The flyout's search link ("//search"): the site's page of that path, in the web view.
        public void GoToPage(string route) => OpenInWebview(SitePage(route.TrimStart('/')), "Search");

        /// <summary>
        /// Trimming both sides keeps a single slash between base and path; a null path gives the
        /// base followed by one slash.
        /// </summary>
        static string SitePage(string path) => $"{pridelix.Util.Constants.Constants.BASE_WEB_URL?.TrimEnd('/')}/{path}";

        async void OpenInWebview(string url, string title)
        {
            // The flyout is closed before the navigation starts.
            IsMenuOpen = false;
            await NavigationService.NavigateAsync(NavigationRoutes.WebviewPage, new NavigationParameters { { "Url", url }, { "Title", title } });
        }
    }
}
