/*
 * Response with member ID, nickname, hash tag and a nullable IsRegistered, plus Email and Pwd
 * strings.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class TempAccountLoginResponse : BearClientResponse
    {
        public TempAccountLoginResponse()
        {
        }
        public string MemberID { get; set; }
        public string Nickname { get; set; }
        public int HashTag { get; set; }
        public int? IsRegistered { get; set; }
        /// <summary>
        /// Email and Pwd come back here, matching the fields LocalBearClientLoginData keeps on
        /// disk.
        /// </summary>
        public string Email { get; set; }
        public string Pwd { get; set; }
    }
}
