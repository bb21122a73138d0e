using System;
using System.Collections;
using UnityEngine;

namespace PELRINO
{
    public class TimerSchedule
    {
        /// <summary>
        /// Runs the action after the given seconds, on a coroutine of mono.
        /// </summary>
        public static void Schedule(MonoBehaviour mono, float seconds, Action action)
        {
            mono.StartCoroutine(Wait(seconds, action));
        }

        static IEnumerator Wait(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action?.Invoke();
        }
    }
}
