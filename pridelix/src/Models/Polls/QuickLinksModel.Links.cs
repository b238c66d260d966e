/*
 * Turns the quick-links HTML into title and link pairs through ParseLinks, copying each piece.
 * Blank content gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using pridelix.Extensions;

namespace pridelix.Models.Polls
{
    public partial class QuickLinksModel
    {
        List<QuickLinkContentModel> GetLinks() => string.IsNullOrWhiteSpace(_quickLinksContent)
            ? new List<QuickLinkContentModel>()
            : _quickLinksContent.ParseLinks().Select(l => new QuickLinkContentModel { Title = l.Title, Link = l.Link }).ToList();
    }
}
