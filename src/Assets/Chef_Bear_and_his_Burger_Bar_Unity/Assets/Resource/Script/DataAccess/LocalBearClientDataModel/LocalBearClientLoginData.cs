/*
 * Holds one login record that LocalBearClient saves as JSON under this class name.
 */
namespace Assets.Resource.Common.Script.DataAccess.LocalBearClientDataModel
{
    //本機登入資料
    public class LocalBearClientLoginData
    {
        public int LoginType { get; set; }//1 = Google, 2 = Facebook, 3 = 臨時帳號
        public string Email { get; set; }
        public string Pwd { get; set; }
        public string Token { get; set; }
    }
}
