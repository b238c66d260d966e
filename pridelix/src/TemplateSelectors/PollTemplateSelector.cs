/*
 * Chooses the template for each poll-list entry from the PollModel TypeId. The three templates are
 * assigned through write-only properties.
 */
using Xamarin.Forms;
using pridelix.Models.Polls;

namespace pridelix.TemplateSelectors
{
    public class PollTemplateSelector : DataTemplateSelector
    {
        DataTemplate staticHeader;

        public DataTemplate StaticHeader
        {
            set { staticHeader = value; }
        }

        DataTemplate header;
        public DataTemplate Header
        {
            set { header = value; }
        }

        DataTemplate poll;

        public DataTemplate Poll
        {
            set { poll = value; }
        }

        public PollTemplateSelector()
        {
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // "1" gives the poll template and "0" gives the header template. Every other TypeId,
            // and every item that is not a PollModel, gets the static header template.
            if (item is PollModel vm)
                switch (vm.TypeId)
                {
                    case "1":
                        return poll;
                    case "0":
                        return header;
                    default:
                        return staticHeader;
                }

            return staticHeader;
        }
    }
}
