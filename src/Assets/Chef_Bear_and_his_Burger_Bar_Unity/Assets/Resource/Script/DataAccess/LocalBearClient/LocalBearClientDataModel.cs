/*
 * Nests an empty subclass whose type name equals the base's, so LocalBearClient uses one file for
 * both.
 */
namespace Assets.Resource.Common.Script.DataAccess.LocalBearClient
{
    //讓沒有引用 LocalBearClientDataModel 命名空間的檔案, 以 LocalBearClientDataModel.LocalBearClientLoginData 取用同一筆登入資料
    public static class LocalBearClientDataModel
    {
        public class LocalBearClientLoginData : global::Assets.Resource.Common.Script.DataAccess.LocalBearClientDataModel.LocalBearClientLoginData
        {
        }
    }
}
