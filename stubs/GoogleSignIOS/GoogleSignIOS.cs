// Stand-in for GoogleSignIOS, the game's wrapper of the native iOS Google sign-in plugin: there is no
// device and no Google account here, so nothing starts and the callback by name
// (LoginController.GoogleLoginIOSCallBack) never comes.
public static class GoogleSignIOS
{
    public static void StartGoogleIOSLogin()
    {
    }

    public static void Login()
    {
    }

    public static void Logout()
    {
    }
}
