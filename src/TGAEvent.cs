/*
 * Sends analytics events without a compile-time reference to the analytics class. Each method
 * looks up the type PELRINO.Analytics by name and returns silently when it is not found, so
 * tracking is optional. Event methods call its static SetThinkTrackEvent with an event name and
 * either a property dictionary or null. User-property methods call SetThinkUser with a one-entry
 * dictionary. The lookup is repeated on every call and never cached.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TGAEvent
{
    public static void TrackCommonEvent(string eventName)
    {
        // Type.GetType with only a namespace-qualified name searches the calling assembly and the
        // core library, so the analytics class must be in one of them to be found.
        Type analyticsType = Type.GetType("PELRINO.Analytics");
        if (analyticsType == null) return;
        // Invoke with a null target calls a static method; the null second argument means the
        // event has no properties.
        analyticsType.GetMethod("SetThinkTrackEvent").Invoke(null, new object[] { eventName, null });
    }

    public static void TrackFinishEvent(string eventName, float duration)
    {
        Type analyticsType = Type.GetType("PELRINO.Analytics");
        if (analyticsType == null) return;
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("duration", duration);
        // Duration is stored as a boxed float under the key duration.
        analyticsType.GetMethod("SetThinkTrackEvent").Invoke(null, new object[] { eventName, eventData });
    }

    public static void TrackIndexEvent(string eventName, string index)
    {
        Type analyticsType = Type.GetType("PELRINO.Analytics");
        if (analyticsType == null) return;
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("index", index);
        analyticsType.GetMethod("SetThinkTrackEvent").Invoke(null, new object[] { eventName, eventData });
    }

    /// <summary>
    /// This overload stores the index as a boxed int, while the string overload stores a string, so
    /// the index property's type depends on which overload is called.
    /// </summary>
    public static void TrackIndexEvent(string eventName, int index)
    {
        Type analyticsType = Type.GetType("PELRINO.Analytics");
        if (analyticsType == null) return;
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("index", index);
        analyticsType.GetMethod("SetThinkTrackEvent").Invoke(null, new object[] { eventName, eventData });
    }

    public static void TrackProductNameEvent(string productName)
    {
        Type analyticsType = Type.GetType("PELRINO.Analytics");
        if (analyticsType == null) return;
        // The product name goes into the name property of a fixed app_open event.
        string eventName = "app_open";
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("name", productName);
        analyticsType.GetMethod("SetThinkTrackEvent").Invoke(null, new object[] { eventName, eventData });
    }

    public static void TrackPodLevelFinishEvent(int stage, float duration, int skip)
    {
        Type analyticsType = Type.GetType("PELRINO.Analytics");
        if (analyticsType == null) return;
        // Level completion is always sent as a win event carrying stage, duration and skip.
        string eventName = "win";
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("stage", stage);
        eventData.Add("duration", duration);
        eventData.Add("skip", skip);
        analyticsType.GetMethod("SetThinkTrackEvent").Invoke(null, new object[] { eventName, eventData });
    }

    public static void TrackUserCumulativeProperty(string propertyName, int cumulativeNum)
    {
        Dictionary<string, object> userData = new Dictionary<string, object>();
        userData.Add(propertyName, cumulativeNum);
        Type analyticsType = Type.GetType("PELRINO.Analytics");
        if (analyticsType == null) return;
        // Makes the same SetThinkUser call as TrackUserUpdateProperty; only the method name
        // differs.
        analyticsType.GetMethod("SetThinkUser").Invoke(null, new object[] { userData });
    }

    public static void TrackUserUpdateProperty(string propertyName, int latestNum)
    {
        Dictionary<string, object> userData = new Dictionary<string, object>();
        userData.Add(propertyName, latestNum);
        Type analyticsType = Type.GetType("PELRINO.Analytics");
        if (analyticsType == null) return;
        analyticsType.GetMethod("SetThinkUser").Invoke(null, new object[] { userData });
    }

    public static void TrackUserUpdateProperty(string propertyName, string latestValue)
    {
        Dictionary<string, object> userData = new Dictionary<string, object>();
        // The value is stored as given, and a null string is added as a null entry.
        userData.Add(propertyName, latestValue);
        Type analyticsType = Type.GetType("PELRINO.Analytics");
        if (analyticsType == null) return;
        analyticsType.GetMethod("SetThinkUser").Invoke(null, new object[] { userData });
    }
}
