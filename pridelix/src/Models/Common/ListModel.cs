/*
 * Represents one menu list, mapped from ListDto, with its rows and a subscription flag.
 */
using System.Collections.Generic;
using Xamarin.CommunityToolkit.ObjectModel;

namespace pridelix.Models.Common
{
    public class ListModel : ObservableObject
    {
        public string ListId { set; private get; }
        public string ListName { set; get; }
        public string RootUrl { set; get; }
        public List<ListRowModel> ListRows { set; get; }
        public bool IsSubscriptionValid { set; get; }

        /// <summary>
        /// Recomputed on every read. It is true when RootUrl is null or "", for example a list with
        /// no root URL, and false for any other value, including whitespace. The auto-properties
        /// raise no PropertyChanged, so a binding does not refresh after RootUrl is set.
        /// </summary>
        public bool IsGeneralCategory => string.IsNullOrEmpty(RootUrl);
    }
}
