/*
 * Groups a media item's content, thumbnail and title.
 */
namespace pridelix.Models.Common
{
    public class MediaModel
    {
        public ContentModel Content { set; private get; }
        public ThumbnailModel Thumbnail { set; private get; }
        public string Title { set; private get; }
    }
}
