// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement) and analytics service (UnityEngine.Analytics):
// a scene named here is built by Engine at the end of the frame; analytics events are sent nowhere.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Unity's LoadSceneMode also has Additive; this stub offers only Single, and LoadScene ignores
    /// the mode it is given.
    /// </summary>
    public enum LoadSceneMode
    {
        Single,
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.pendingScene = sceneName;
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        /// <summary>
        /// Unity's AnalyticsEvent.Custom returns an AnalyticsResult; this one returns nothing, so a
        /// caller cannot check for failure.
        /// </summary>
        public static void Custom(string customEventName, IDictionary<string, object> eventData)
        {
        }
    }
}
