/*
 * Builds the under-title pieces from the body HTML, giving an empty list for a blank body.
 */
using System.Collections.Generic;
using pridelix.Extensions;

namespace pridelix.Models.Polls
{
    public partial class PollUnderTitleModel
    {
        List<UnderTitleModel> GetUnderTitleData() => string.IsNullOrWhiteSpace(_body) ? new List<UnderTitleModel>() : _body.ParseLinks();
    }
}
