/*
 * Gives one button handler per Analytics call. Each handler builds fixed sample values and passes
 * them straight on, and nothing is kept between calls. The Think calls take dictionaries that mix
 * int, bool and string values. SetThinkTimeTrackEvent is the one handler with an order: it sends a
 * track event first and a time-track event ten seconds later, both under the same key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using PELRINO;

public class AnalyticsSample : MonoBehaviour
{
    public void LogAdjustEvent()
    {
        Analytics.LogAdjustEvent("fxrqsi");
    }

    public void LogAdjustRevenueEvent()
    {
        // The amount is a float, 1.0 here, and it is sent together with the currency code.
        Analytics.LogAdjustRevenueEvent("mercz3", 1.0f, "USD");
    }

    public void SetThinkTrackEvent()
    {
        // Dictionary.Add throws ArgumentException on a repeated key, so every property name in one
        // dictionary must be different.
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("param1", 1);
        properties.Add("param2", true);
        properties.Add("param3","test");
        
        Analytics.SetThinkTrackEvent("test_key",properties);
    }
    public void SetThinkLoginID()
    {
        Analytics.SetThinkLoginID("Test_user_id");
    }
    
    public void SetThinkVistorID()
    {
      Analytics.SetThinkVistorID("Test_vistor_id");
    }
    
    public void SetThinkLogout()
    {
       Analytics.SetThinkLogout();
    }

    public void SetThinkSuperProperties()
    {
        // superPropertie1, set here, is the key that UnsetThinkProperties later removes by name;
        // the two strings must match exactly.
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("superPropertie1", 2);
        properties.Add("superPropertie2", false);
        properties.Add("superPropertie3","s3");
        
        Analytics.SetThinkSuperProperties(properties);
    }

    public void UnsetThinkProperties()
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();

        Analytics.UnsetThinkProperties("superPropertie1");
    }

    public void SetThinkTimeTrackEvent()
    {
        // Passing null sends no properties with the event.
        Analytics.SetThinkTrackEvent("test_duration_times",null);

        // The timed call runs ten seconds later and reuses the key string above; if the key
        // changes in one place, it must change in both.
        TimerSchedule.Schedule(this, 10f, () =>
        {
            Analytics.SetThinkTimeTrackEvent("test_duration_times");
        });
    }
    public void SetThinkUser(){
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("Propertie1", 2);
        properties.Add("Propertie2", true);
        properties.Add("Propertie3","p3");
        
        Analytics.SetThinkUser(properties);    
    }
    public void SetThinkUserOnce(){
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("p1", 2);
        properties.Add("p2", true);
        properties.Add("p3","p3");
        properties.Add("p4","p4");
        
        Analytics.SetThinkUserOnce(properties);    
    }
    public void SetThinkUserAdd(){
        Dictionary<string, object> properties = new Dictionary<string, object>();
        // Only one numeric property is sent, the value 2 under test_user_add.
        properties.Add("test_user_add", 2);

        Analytics.SetThinkUserAdd(properties);    
    }
    public void DeleteThinkUser(){
        Analytics.DeleteThinkUser();    
    }     
}
