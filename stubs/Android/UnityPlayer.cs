// Stand-in for com.unity3d.player.UnityPlayer, the Java side of the Unity player: the current
// activity and UnitySendMessage, which the engine delivers to a GameObject on the next frame.
using android.app;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        // src caches this object, so it is never replaced.
        public static Activity currentActivity = new Activity();

        public static void UnitySendMessage(string obj, string method, string arg)
        {
            UnityEngine.Engine.QueueUnityMessage(obj, method, arg);
        }

        // Puts every Java-side stand-in back to its first state, keeping the same instances
        // (src holds them in static fields).
        internal static void ResetState()
        {
            com.velriria.ads.AdsManager.instance().ResetState();
            com.velriria.ads.ApplicationTools.getInstance().ResetState();
            com.velriria.analytics.Analytics.instance().ResetState();
            com.velriria.tools.CommonUtils.ResetState();
        }
    }
}
