/*
 * Carries an author's name and email, mapped to AuthorVideoModel by AppBootstrapper.
 */
namespace pridelix.DTOs.Videos
{
    public class AuthorVideoDTO
    {
        public string Name { set; private get; }
        public string Email { set; private get; }
    }
}
