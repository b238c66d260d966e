/*
 * Empty poll model that adds nothing beyond what BaseModel provides.
 */
using pridelix.Models.Base;

namespace pridelix.Models.Polls
{
    public class BasePollModel : BaseModel
    {
    }
}
