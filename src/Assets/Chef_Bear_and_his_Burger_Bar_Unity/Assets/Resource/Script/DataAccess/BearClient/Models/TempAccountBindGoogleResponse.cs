/*
 * Same fields as TempAccountBindFacebookResponse: member ID string, nickname, int hash tag and a
 * nullable int IsRegistered.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class TempAccountBindGoogleResponse : BearClientResponse
    {
        public TempAccountBindGoogleResponse()
        {
        }
        public int? IsRegistered { get; set; }
        public string MemberID { get; set; }
        public string Nickname { get; set; }
        public int HashTag { get; set; }
    }
}
