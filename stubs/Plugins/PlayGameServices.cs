// Stand-in for the Google Play Games plug-in (Prime31's PlayGameServices and GPGManager): a local
// sign-in on this machine that always succeeds and reports through the plug-in's events.
using System;

namespace Prime31
{
    public static class PlayGameServices
    {
        static bool signedIn;

        public static bool isSignedIn() => signedIn;

        public static void authenticate()
        {
            signedIn = true;
            GPGManager.authenticationSucceededEvent?.Invoke("local-player");
        }
    }

    public static class GPGManager
    {
        public static Action<string> authenticationSucceededEvent;
        public static Action<string> authenticationFailedEvent;
    }
}
