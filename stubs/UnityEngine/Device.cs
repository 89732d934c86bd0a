// Stand-in for UnityEngine.AndroidJavaClass and UnityEngine.Handheld: no Android runtime; of the Java classes only
// the game's Google sign-in plugin is there, and it answers its Login (stubs/GoogleSignIOS); other calls do
// nothing, and so does a vibration.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        private readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            if (className == "com.OBLEVIA.ChefBear.UnityGoogleLogin" && methodName == "Login")
            {
                GoogleSignIOS.SignIn((string)args[0], (string)args[1]);
            }
        }

        public void Dispose()
        {
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }
}
