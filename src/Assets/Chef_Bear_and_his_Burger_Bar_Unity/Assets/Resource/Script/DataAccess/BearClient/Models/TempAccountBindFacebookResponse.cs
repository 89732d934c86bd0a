/*
 * Response with member ID, nickname and hash tag; IsRegistered is a nullable int, so null stays
 * distinct from 0.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class TempAccountBindFacebookResponse : BearClientResponse
    {
        public TempAccountBindFacebookResponse()
        {
        }
        public int? IsRegistered { get; set; }
        public string MemberID { get; set; }
        public string Nickname { get; set; }
        public int HashTag { get; set; }
    }
}
