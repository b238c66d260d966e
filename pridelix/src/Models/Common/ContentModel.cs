/*
 * Holds a content item's url, type and size; all four properties are setter-only, so values cannot
 * be read back.
 */
namespace pridelix.Models.Common
{
    public class ContentModel
    {
        string url;
        string type;
        object height;
        object width;
        public string Url { set => url = value; }
        public string Type { set => type = value; }
        public object Height { set => height = value; }
        public object Width { set => width = value; }
    }
}
