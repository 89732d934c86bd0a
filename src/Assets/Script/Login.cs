public class Login
{
    /// <summary>
    /// 本地登入資料的登入類型 (LocalBearClientLoginData.LoginType)
    /// </summary>
    public enum LoginType
    {
        Clear = 0, //本地資料被清除
        Google = 1,
        Facebook = 2,
        Temp = 3 //體驗帳號
    }
}
