// Stand-in for the Google Play Games plug-in (Prime31's PlayGameServices and GPGManager): a local
// sign-in on this machine that always succeeds and reports through the plug-in's events; the
// leaderboards and achievements screens are printed.
using System;
using UnityEngine;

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

        public static GPGPlayerInfo getLocalPlayerInfo() => signedIn ? new GPGPlayerInfo { playerId = "local-player", name = "Local Player" } : null;

        public static void showLeaderboards() => Debug.Log("Play Games: leaderboards");

        public static void showAchievements() => Debug.Log("Play Games: achievements");
    }

    public class GPGPlayerInfo
    {
        public string playerId;
        public string name;
    }

    public static class GPGManager
    {
        public static Action<string> authenticationSucceededEvent;
        public static Action<string> authenticationFailedEvent;
    }
}
