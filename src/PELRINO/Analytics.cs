/*
 * Forwards game analytics calls to one shared Java object, fetched once from the static instance()
 * method of a native analytics class when this class is first used. Every public method is a thin
 * bridge. It drops empty names or null dictionaries, checks that the Java object exists, and then
 * calls one named Java method with the same values. Dictionary payloads are serialized to JSON
 * text with Json.Serialize, so they cross to Java as a single string. No other state is kept on
 * the C# side.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELRINO
{
	public class Analytics
	{
		/// <summary>
		/// Logs a line and then passes both strings unchanged to uploadAdjustUserDataToServer.
		/// Nothing is returned, and the log is written even when the Java object is missing.
		/// </summary>
		public static void UploadAdjustUserDataToServer(string gameObjectName, string gameObjectFuncName)
		{
            Debug.Log("上传Adjust用户信息到服务端:");
            if (AnalyitcsInstance != null)
			{
                AnalyitcsInstance.Call("uploadAdjustUserDataToServer", gameObjectName, gameObjectFuncName);
            }
		}

        /// <summary>
        /// Null or empty tokens return before any Java call, so nothing reaches logAdjustEvent for
        /// them.
        /// </summary>
        public static void LogAdjustEvent(string eventToken)
        {
            if (string.IsNullOrEmpty(eventToken))
            {
                return;
            }
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("logAdjustEvent", eventToken);
            }
        }
        /// <summary>
        /// Set by the static initializer, which runs before the first use of any member of
        /// Analytics, even though the field is declared below methods that read it. If instance()
        /// returns null, every guarded method below does nothing.
        /// </summary>
        static AndroidJavaObject AnalyitcsInstance = new AndroidJavaClass("com.velriria.analytics.Analytics").CallStatic<AndroidJavaObject>("instance");

        /// <summary>
        /// Uses the same empty-token filter as LogAdjustEvent, but sends the token to
        /// setTrackingEvent.
        /// </summary>
        public static void LogReYunEvent(string eventToken)
        {
            if (string.IsNullOrEmpty(eventToken))
			{
                return;
            }
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("setTrackingEvent", eventToken);
            }
        }

        /// <summary>
        /// Only the token is checked. prices and currency are passed as given, with prices arriving
        /// in Java as a double.
        /// </summary>
        public static void LogAdjustRevenueEvent(string eventToken, double prices, string currency)
        {
            if (string.IsNullOrEmpty(eventToken))
            {
                return;
            }
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("logAdjustRevenueEvent", eventToken, prices, currency);
            }
        }

        /// <summary>
        /// No argument is checked here. The call also reorders the values: Java receives
        /// transitionID, payType, currency and then prices, which is not this method's parameter
        /// order.
        /// </summary>
        public static void LogReYunRevenueEvent(string transitionID, double prices, string currency, string payType)
        {
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("logReYunRevenue", transitionID, payType, currency, prices);
            }
        }

        /// <summary>
        /// The account string is passed through without the empty check that the event methods
        /// apply.
        /// </summary>
        public static void LogReYunRegisterEvent(string account)
        {
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("logReYunRegister", account);
            }
        }

        public static void SetThinkTrackEvent(string eventName, Dictionary<string, object> dict = null)
        {
            // A null dict is swapped for an empty one, so an event with no properties is still
            // sent and is serialized as {}.
            if (dict == null)
            {
                dict = new Dictionary<string, object>();
            }
            // The name check comes after the dictionary default, but an empty name still returns
            // before anything is sent.
            if (string.IsNullOrEmpty(eventName))
            {
                return;
            }
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("logThinkingDataEvent", eventName, Json.Serialize(dict));
            }
        }

        /// <summary>
        /// Reads the distinct id back synchronously as the string returned by
        /// getThinkingDataDistinctId, or an empty string when the Java object is missing.
        /// </summary>
        public static string getThinkDataDistinctId()
        {
            if (AnalyitcsInstance == null)
            {
                return string.Empty;
            }
            return AnalyitcsInstance.Call<string>("getThinkingDataDistinctId");
        }

        /// <summary>
        /// The visitor id and the login id go through separate Java methods, and each drops empty
        /// input. SetThinkLogout sends no id at all.
        /// </summary>
        public static void SetThinkVistorID(string visitorID)
        {
            if (string.IsNullOrEmpty(visitorID))
            {
                return;
            }
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("setThinkingDataVisitorID", visitorID);
            }
        }

        public static void SetThinkLoginID(string loginID)
        {
            if (string.IsNullOrEmpty(loginID))
            {
                return;
            }
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("setThinkingDataUserID", loginID);
            }
        }

        public static void SetThinkLogout()
        {
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("setThinkingDataLogout");
            }
        }

        /// <summary>
        /// A null dict is ignored, but an empty one is still sent as {}. The same rule holds for
        /// SetThinkUser, SetThinkUserOnce and SetThinkUserAdd below.
        /// </summary>
        public static void SetThinkSuperProperties(Dictionary<string, object> dict)
        {
            if (dict == null)
            {
                return;
            }
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("setThinkingDataUserSuperProperty", Json.Serialize(dict));
            }
        }

        /// <summary>
        /// Takes one property name rather than a dictionary. Empty names are dropped.
        /// </summary>
        public static void UnsetThinkProperties(string propertiesName)
        {
            if (string.IsNullOrEmpty(propertiesName))
            {
                return;
            }
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("unSetThinkingDataUserSuperProperty", propertiesName);
            }
        }

        /// <summary>
        /// Only the event name crosses to Java here, and no properties are attached.
        /// </summary>
        public static void SetThinkTimeTrackEvent(string timeEventName)
        {
            if (string.IsNullOrEmpty(timeEventName))
            {
                return;
            }
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("logThinkingDataTimeEvent", timeEventName);
            }
        }

        public static void SetThinkUser(Dictionary<string, object> dict)
        {
            if (dict == null)
            {
                return;
            }
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("setThinkingDataUserProperty", Json.Serialize(dict));
            }
        }

        public static void SetThinkUserOnce(Dictionary<string, object> dict)
        {
            if (dict == null)
            {
                return;
            }
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("setThinkingDataUserOnce", Json.Serialize(dict));
            }
        }

        public static void SetThinkUserAdd(Dictionary<string, object> dict)
        {
            if (dict == null)
            {
                return;
            }
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("setThinkingDataUserAdd", Json.Serialize(dict));
            }
        }

        /// <summary>
        /// Sends no arguments, so it acts on whatever user the Java object currently holds.
        /// </summary>
        public static void DeleteThinkUser()
        {
            if (AnalyitcsInstance != null)
            {
                AnalyitcsInstance.Call("deleteThinkingDataUser");
            }
        }

        public static void ValidateReceiptToServer(string original_transactionID, string purchase_point)
        {
        }

        public static void ValidateReceiptToServer(string url, string product_id, string sku_id, string transaction_id,
           string purchase_point, string ext)
        { }

	}
}
