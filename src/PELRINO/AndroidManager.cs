/*
 * Caches the current Unity activity once at type initialization. GetContext asks that cached
 * activity for its application context on every call.
 */
using UnityEngine;

namespace PELRINO
{
	public class AndroidManager
	{
		public static AndroidJavaObject GetCurrentlyActivity()
		{
			return currentlyActivity;
		}

		static AndroidJavaObject currentlyActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

		public static AndroidJavaObject GetContext()
		{
			return currentlyActivity.Call<AndroidJavaObject>("getApplicationContext");
		}
	}

}
