/*
 * Wraps a PollDetailsResponse under a Root property with no key renaming.
 */
namespace pridelix.DTOs.Polls
{
    public class RootPoolDetailsDto
    {
        public PollDetailsResponse Root { get; set; }
    }
}
