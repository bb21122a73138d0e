// Stand-in for the Adjust SDK's Unity side (com.adjust.sdk.Adjust) as the SDK calls it:
// InitAdjustWithDeepConversion prints what it is given and keeps it for inspection.
using UnityEngine;

namespace com.adjust.sdk
{
    public class Adjust
    {
        public static readonly Adjust instance = new Adjust();

        // The values of the last InitAdjustWithDeepConversion call.
        public bool initialized;
        public string appToken;
        public long longTokenId;
        public long shortTokenId;
        public long currentRevenueId;
        public long normalRevenueId;
        public long adRevenueId;
        public bool flag;          // the callers pass true (AdsManager) or false (AdsSample); its meaning is not shown
        public string trackToken;

        public void InitAdjustWithDeepConversion(string appToken, long longTokenId, long shortTokenId,
            long currentRevenueId, long normalRevenueId, long adRevenueId, bool flag, string trackToken)
        {
            initialized = true;
            this.appToken = appToken;
            this.longTokenId = longTokenId;
            this.shortTokenId = shortTokenId;
            this.currentRevenueId = currentRevenueId;
            this.normalRevenueId = normalRevenueId;
            this.adRevenueId = adRevenueId;
            this.flag = flag;
            this.trackToken = trackToken;
            Debug.Log("Adjust init: appToken=" + appToken + " longTokenId=" + longTokenId
                + " shortTokenId=" + shortTokenId + " currentRevenueId=" + currentRevenueId
                + " normalRevenueId=" + normalRevenueId + " adRevenueId=" + adRevenueId
                + " flag=" + flag + " trackToken=" + trackToken);
        }
    }
}
