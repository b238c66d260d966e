/*
 * Picks the DataTemplate for each home-list item from the item's TypeId. The three templates are
 * set from outside through write-only properties and are read only in OnSelectTemplate.
 */
using Xamarin.Forms;
using pridelix.Models.Home;

namespace pridelix.TemplateSelectors
{
    public class HomeTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// A template that was never assigned stays null, and the selector returns that null.
        /// </summary>
        DataTemplate headerTemplate;

        public DataTemplate HeaderTemplate
        {
            set { headerTemplate = value; }
        }

        DataTemplate homeTemplate;

        public DataTemplate HomeTemplate
        {
            set { homeTemplate = value; }
        }

        DataTemplate customLinesTemplate;

        public DataTemplate CustomLinesTemplate
        {
            set { customLinesTemplate = value; }
        }

        public HomeTemplateSelector()
        {
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // TypeId is matched as a string: "-1" gives the header template, "9" gives the
            // custom-lines template, and any other value gives the home template. Anything that is
            // not a HomeItemModel, including null, also gets the header template.
            if (item is HomeItemModel vm)
                switch (vm.TypeId)
                {
                    case "-1":
                        return headerTemplate;

                    case "9":
                        return customLinesTemplate;

                    default:
                        return homeTemplate;
                }

            return headerTemplate;
        }
    }
}
