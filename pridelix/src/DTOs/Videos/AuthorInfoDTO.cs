/*
 * Carries an author's nickname and email, mapped to AuthorInfoModel by AppBootstrapper.
 */
namespace pridelix.DTOs.Videos
{
    public class AuthorInfoDTO
    {
        public string Nickname { set; private get; }
        public string Email { set; private get; }
    }
}
