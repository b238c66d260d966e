/*
 * Describes a grouped list section header: a title, a date with a flag for showing it, a category
 * link, and a flag that allows clicks.
 */
using System;
namespace pridelix.Models.Common
{
    public class GroupHeaderModel : Base.BaseModel
    {
        public string Title { set; get; }
        public bool ShowDate { set; private get; }
        public string CategoryLink { set; private get; }
        public bool AllowClick { set; private get; }
        public DateTime Date { set; private get; }
    }
}
