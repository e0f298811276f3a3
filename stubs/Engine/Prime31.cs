// Stand-in for the Play Games plug-in (Prime31), a sign-in service: it never signs in. Silent
// sign-in, score submits and achievement unlocks raise their failed events on the next frame, as
// the service answers later than the call; the show calls print what they would show.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public enum GPGToastPlacement { Top = 0, Bottom = 1 }

    public static class GPGManager
    {
        // The success and sign-out events are never raised: this stand-in never signs in.
#pragma warning disable CS0067
        public static event Action<string> authenticationSucceededEvent;
        public static event Action<string> authenticationFailedEvent;
        public static event Action userSignedOutEvent;
        public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
        public static event Action<string, string> submitScoreFailedEvent;
        public static event Action<string, bool> unlockAchievementSucceededEvent;
        public static event Action<string, string> unlockAchievementFailedEvent;
#pragma warning restore CS0067

        static List<Action> answers = new List<Action>();

        /// Raised by the engine's frame (Runtime.Frame): the answers to the calls made before it.
        internal static void Answer()
        {
            List<Action> due = answers;
            answers = new List<Action>();
            foreach (Action answer in due) answer();
        }

        internal static void Reset() { answers.Clear(); }

        internal static void AuthenticationFailed(string error) { answers.Add(() => { if (authenticationFailedEvent != null) authenticationFailedEvent(error); }); }
        internal static void SubmitScoreFailed(string id, string error) { answers.Add(() => { if (submitScoreFailedEvent != null) submitScoreFailedEvent(id, error); }); }
        internal static void UnlockAchievementFailed(string id, string error) { answers.Add(() => { if (unlockAchievementFailedEvent != null) unlockAchievementFailedEvent(id, error); }); }
    }

    public static class PlayGameServices
    {
        public static bool isSignedIn() { return false; }
        public static void attemptSilentAuthentication() { GPGManager.AuthenticationFailed("not signed in"); }
        public static void setWelcomeBackToastSettings(GPGToastPlacement placement, int offset) { }
        public static void setAchievementToastSettings(GPGToastPlacement placement, int offset) { }
        public static void showLeaderboards() { UnityEngine.Debug.Log("Play Games: leaderboards"); }
        public static void showAchievements() { UnityEngine.Debug.Log("Play Games: achievements"); }
        public static void submitScore(string leaderboardId, long score, string scoreTag) { GPGManager.SubmitScoreFailed(leaderboardId, "not signed in"); }
        public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { GPGManager.UnlockAchievementFailed(achievementId, "not signed in"); }
    }
}
