/*
 * Represents one menu group, mapped from MenuDto, holding its id, its name and the ListModel lists
 * under it.
 */
using System.Collections.Generic;
using Xamarin.CommunityToolkit.ObjectModel;

namespace pridelix.Models.Common
{
    public class MenuModel : ObservableObject
    {
        public string GroupId { set; get; }
        public string GroupName { set; get; }
        public List<ListModel> Lists { set; get; }
    }
}
