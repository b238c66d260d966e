/*
 * Chooses between the average template and the poll-details template for each entry in the
 * poll-details list, based on the PollDetailsModel TypeId.
 */
using pridelix.Models.Polls;
using Xamarin.Forms;

namespace pridelix.TemplateSelectors
{
    public class PoolDetailsTemplateSelector : DataTemplateSelector
    {
        DataTemplate daldefenAverage;

        public DataTemplate DALDEFENAverage
        {
            set { daldefenAverage = value; }
        }

        DataTemplate pollDetails;
        public DataTemplate PollDetails
        {
            set { pollDetails = value; }
        }

        public PoolDetailsTemplateSelector()
        {
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // TypeId "0" gives the average template and every other value gives the details
            // template. Items that are not a PollDetailsModel, including null, also get the
            // average template.
            if (item is PollDetailsModel vm)
                switch (vm.TypeId)
                {
                    case "0":
                        return daldefenAverage;
                    default:
                        return pollDetails;
                }

            return daldefenAverage;
        }
    }
}
