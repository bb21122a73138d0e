// Stand-in for com.velriria.ads.ApplicationTools, the ad SDK's app helper: the channel's track token.
using UnityEngine;

namespace com.velriria.ads
{
    public class ApplicationTools
    {
        static readonly ApplicationTools single = new ApplicationTools();

        // Setting: the track token of the channel the app was installed from.
        public string channelTrack;

        ApplicationTools()
        {
            ResetState();
        }

        internal void ResetState()
        {
            channelTrack = "";
        }

        public static ApplicationTools getInstance()
        {
            return single;
        }

        public static string getChannelTrack()
        {
            Debug.Log("[ads] channel track \"" + single.channelTrack + "\"");
            return single.channelTrack;
        }
    }
}
