/*
 * Picks the template for each item in the latest-news list. The choice depends on the item's type,
 * and for LatestNewModel also on its Type string. The templates come from outside through
 * write-only properties.
 */
using Xamarin.Forms;
using pridelix.Models.LatestNews;
using pridelix.Models.Popular;

namespace pridelix.TemplateSelectors
{
    public class LatestNewsTemplateSelector : DataTemplateSelector
    {
        DataTemplate headerTemplate;

        public DataTemplate HeaderTemplate
        {
            set { headerTemplate = value; }
        }        

        DataTemplate lastestNewTemplate;

        public DataTemplate LastestNewTemplate
        {
            set { lastestNewTemplate = value; }
        }

        DataTemplate popularTemplate;

        public DataTemplate PopularTemplate
        {
            set { popularTemplate = value; }
        }

        public LatestNewsTemplateSelector()
        {
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Only Type "TXT" gets the latest-news template. Every other value, null included, is
            // drawn with the popular template.
            if (item is LatestNewModel vm)
                switch (vm.Type)
                {
                    case "TXT":

                        return lastestNewTemplate;
                    default:

                        return popularTemplate;
                }

            // PopularModel items share the popular template. Any other object, or null, falls
            // through to the header template.
            if (item is PopularModel)
                return popularTemplate;

            return headerTemplate;
        }
    }
}
