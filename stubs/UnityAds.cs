// Stand-in for Unity Ads (UnityEngine.Advertisements), calling no network: ads are always ready, and a
// shown video plays out on a later frame of the player loop and ends with result, Finished unless a
// test sets it.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady() => true;

        public static bool IsReady(string placementId) => true;

        public static void Show() => Show(null, new ShowOptions());

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult ending = result;
            PlayerLoop.After(0, () => showOptions.resultCallback?.Invoke(ending));
        }
    }
}
