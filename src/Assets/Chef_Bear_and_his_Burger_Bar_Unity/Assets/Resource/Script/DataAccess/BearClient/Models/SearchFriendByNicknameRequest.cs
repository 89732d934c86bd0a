/*
 * Request searching members by a nickname string.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SearchFriendByNicknameRequest : BearClientRequest
    {
        public SearchFriendByNicknameRequest()
        {
            Path = "/Authenticate/SearchFriendByNickname";
        }
        public string SearchName { get; set; }
        /// <summary>
        /// Nullable: null means no tag was given, kept apart from 0.
        /// </summary>
        public int? HashTag { get; set; }
    }
}
