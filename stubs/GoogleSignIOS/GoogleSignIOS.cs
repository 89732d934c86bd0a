// Stand-in for the game's Google sign-in plugins: GoogleSignIOS, the wrapper of the native iOS plugin, and the
// Android plugin com.OBLEVIA.ChefBear.UnityGoogleLogin (its Login reached through AndroidJavaClass). There is no
// device and no Google account here: a log-in signs in a local test user and, on the next frame, as a plugin's
// message comes, sends the callback that user's data as JSON (Email and a made-up, fixed IDToken). The Android
// plugin answers the object and method it was given; the iOS plugin's object is fixed in native code that is not
// in this repository, so its answer (GoogleLoginIOSCallBack) goes to every active object.
using UnityEngine;

public static class GoogleSignIOS
{
    public const string TestUserEmail = "test.bear@example.com";
    public const string TestUserToken = "google-test-id-token";

    public static void StartGoogleIOSLogin()
    {
    }

    public static void Login()
    {
        SignIn(null, "GoogleLoginIOSCallBack");
    }

    public static void Logout()
    {
    }

    // The sign-in of either plugin: the answer to objectName's method, or to every active object's when null.
    internal static void SignIn(string objectName, string method)
    {
        string user = "{\"Email\":\"" + TestUserEmail + "\",\"IDToken\":\"" + TestUserToken + "\"}";
        EngineCore.RunOnMainThread(() =>
        {
            if (objectName == null)
            {
                Host.SendMessageToAll(method, user);
                return;
            }
            GameObject target = GameObject.Find(objectName);
            if (target != null)
            {
                EngineCore.SendToObject(target, method, user);
            }
        });
    }
}
