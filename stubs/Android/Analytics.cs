// Stand-in for com.velriria.analytics.Analytics, the Java side of the analytics SDK (ThinkingData
// style events and user properties, Adjust and ReYun tracking). It prints every call and keeps what
// it was given so the results can be read back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using com.unity3d.player;
using UnityEngine;

namespace com.velriria.analytics
{
    // One logged event as the service stores it.
    public class TrackedEvent
    {
        public string name;
        public JsonObject properties;   // super properties merged with the event's own
        public string distinctId;
        public string accountId;        // the login id at the time, null when logged out
    }

    public class Analytics
    {
        static readonly Analytics single = new Analytics();
        static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public string distinctId;       // the visitor id: generated once, replaced by setThinkingDataVisitorID
        public string loginId;          // null when logged out
        public readonly JsonObject superProperties = new JsonObject();
        public readonly JsonObject userProperties = new JsonObject();
        public readonly List<TrackedEvent> events = new List<TrackedEvent>();
        public readonly Dictionary<string, float> timedEvents = new Dictionary<string, float>();   // name -> start time
        public readonly List<string> calls = new List<string>();   // every call as printed, e.g. logAdjustEvent(abc)

        Analytics()
        {
            ResetState();
        }

        internal void ResetState()
        {
            distinctId = Guid.NewGuid().ToString();
            loginId = null;
            superProperties.Clear();
            userProperties.Clear();
            events.Clear();
            timedEvents.Clear();
            calls.Clear();
        }

        public static Analytics instance()
        {
            return single;
        }

        // Adjust and ReYun

        public void logAdjustEvent(string eventToken)
        {
            Record("logAdjustEvent(" + eventToken + ")");
        }

        public void logAdjustRevenueEvent(string eventToken, double prices, string currency)
        {
            Record("logAdjustRevenueEvent(" + eventToken + ", " + Number(prices) + ", " + currency + ")");
        }

        public void setTrackingEvent(string eventToken)
        {
            Record("setTrackingEvent(" + eventToken + ")");
        }

        public void logReYunRevenue(string transitionID, string payType, string currency, double prices)
        {
            Record("logReYunRevenue(" + transitionID + ", " + payType + ", " + currency + ", " + Number(prices) + ")");
        }

        public void logReYunRegister(string account)
        {
            Record("logReYunRegister(" + account + ")");
        }

        // Answers with the user data held here, as JSON.
        public void uploadAdjustUserDataToServer(string gameObjectName, string gameObjectFuncName)
        {
            Record("uploadAdjustUserDataToServer(" + gameObjectName + ", " + gameObjectFuncName + ")");
            JsonObject data = new JsonObject();
            data["distinct_id"] = distinctId;
            data["account_id"] = loginId;
            data["user_properties"] = userProperties.DeepClone();
            UnityPlayer.UnitySendMessage(gameObjectName, gameObjectFuncName, data.ToJsonString(jsonOptions));
        }

        // ThinkingData ids

        public string getThinkingDataDistinctId()
        {
            Record("getThinkingDataDistinctId() = " + distinctId);
            return distinctId;
        }

        public void setThinkingDataVisitorID(string visitorId)
        {
            Record("setThinkingDataVisitorID(" + visitorId + ")");
            distinctId = visitorId;
        }

        public void setThinkingDataUserID(string userId)
        {
            Record("setThinkingDataUserID(" + userId + ")");
            loginId = userId;
        }

        public void setThinkingDataLogout()
        {
            Record("setThinkingDataLogout()");
            loginId = null;
        }

        // ThinkingData events

        public void logThinkingDataEvent(string eventName, string json)
        {
            Record("logThinkingDataEvent(" + eventName + ", " + json + ")");
            JsonObject properties = (JsonObject)superProperties.DeepClone();
            Merge(properties, json);
            float start;
            if (timedEvents.TryGetValue(eventName, out start))
            {
                timedEvents.Remove(eventName);
                properties["#duration"] = NumberNode(Math.Round(Time.time - start, 3));
            }
            TrackedEvent e = new TrackedEvent();
            e.name = eventName;
            e.properties = properties;
            e.distinctId = distinctId;
            e.accountId = loginId;
            // Here the event is only added to this list and nothing is sent, whereas the real
            // analytics SDK uploads the events it tracks.
            events.Add(e);
        }

        public void logThinkingDataTimeEvent(string eventName)
        {
            Record("logThinkingDataTimeEvent(" + eventName + ")");
            timedEvents[eventName] = Time.time;
        }

        public void setThinkingDataUserSuperProperty(string json)
        {
            Record("setThinkingDataUserSuperProperty(" + json + ")");
            Merge(superProperties, json);
        }

        public void unSetThinkingDataUserSuperProperty(string propertyName)
        {
            Record("unSetThinkingDataUserSuperProperty(" + propertyName + ")");
            superProperties.Remove(propertyName);
        }

        // ThinkingData user properties

        public void setThinkingDataUserProperty(string json)
        {
            Record("setThinkingDataUserProperty(" + json + ")");
            Merge(userProperties, json);
        }

        public void setThinkingDataUserOnce(string json)
        {
            Record("setThinkingDataUserOnce(" + json + ")");
            foreach (KeyValuePair<string, JsonNode> pair in Parse(json))
            {
                if (!userProperties.ContainsKey(pair.Key))
                {
                    userProperties[pair.Key] = pair.Value == null ? null : pair.Value.DeepClone();
                }
            }
        }

        public void setThinkingDataUserAdd(string json)
        {
            Record("setThinkingDataUserAdd(" + json + ")");
            foreach (KeyValuePair<string, JsonNode> pair in Parse(json))
            {
                double add;
                if (!IsNumber(pair.Value, out add))
                {
                    Debug.LogError("[analytics] setThinkingDataUserAdd: " + pair.Key + " is not a number, ignored");
                    continue;
                }
                double old;
                JsonNode current;
                if (userProperties.TryGetPropertyValue(pair.Key, out current) && IsNumber(current, out old))
                {
                    add += old;
                }
                userProperties[pair.Key] = NumberNode(add);
            }
        }

        public void deleteThinkingDataUser()
        {
            Record("deleteThinkingDataUser()");
            userProperties.Clear();
        }

        // Helpers

        void Record(string call)
        {
            calls.Add(call);
            Debug.Log("[analytics] " + call);
        }

        // A JSON object from the text; an empty object (and an error) when it is not one.
        // Sets each property of the JSON object on target.
        static void Merge(JsonObject target, string json)
        {
            foreach (KeyValuePair<string, JsonNode> pair in Parse(json))
            {
                target[pair.Key] = pair.Value == null ? null : pair.Value.DeepClone();
            }
        }

        static JsonObject Parse(string json)
        {
            try
            {
                JsonObject obj = JsonNode.Parse(json) as JsonObject;
                if (obj != null)
                {
                    return obj;
                }
            }
            catch (JsonException)
            {
            }
            Debug.LogError("[analytics] not a JSON object: " + json);
            return new JsonObject();
        }

        static bool IsNumber(JsonNode node, out double value)
        {
            value = 0;
            JsonValue v = node as JsonValue;
            return v != null && v.GetValueKind() == JsonValueKind.Number && v.TryGetValue(out value);
        }

        // A number node read back as any numeric type, as a parsed one is.
        static JsonNode NumberNode(double value)
        {
            return JsonNode.Parse(Number(value));
        }

        static string Number(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
