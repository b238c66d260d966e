using Xamarin.Forms;
using Syncfusion.SfTabView.XForms;
using pridelix.Models.LatestNews;
using pridelix.Models.ViewModelData;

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
            if (item is LatestNewModel vm)
                switch (vm.TypePost)
                {
                    case "TXT":

                        return lastestNewTemplate;
                    default:

                        return popularTemplate;
                }

            return headerTemplate;
        }
    }
}
