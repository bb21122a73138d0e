// Stand-in for Unity's coroutines: yield null waits a frame, WaitForSeconds waits game time, a
// yielded Coroutine or IEnumerator is waited for; deactivation, destruction and Stop end them.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        float resumeAt;
        Coroutine waitFor;
        int steppedFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Runs(IEnumerator e)
        {
            return routine == e;
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        // Resumes the routine when what it waits for is over; called once a frame by the engine.
        internal void Tick()
        {
            if (done || steppedFrame == Time.frameCount)
            {
                return;
            }
            if (waitFor != null && !waitFor.done)
            {
                return;
            }
            if (Time.time < resumeAt)
            {
                return;
            }
            Step();
        }

        internal void Step()
        {
            steppedFrame = Time.frameCount;
            waitFor = null;
            resumeAt = 0;
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
                more = false;
            }
            if (!more || done)
            {
                Stop();
                return;
            }
            // Any other yielded value resumes the routine on the next frame. Unity gives some such
            // values their own waits: WaitForEndOfFrame, for example, resumes later in the same
            // frame.
            object current = routine.Current;
            if (current is WaitForSeconds w)
            {
                resumeAt = Time.time + w.seconds - 0.0001f;
            }
            else if (current is Coroutine c)
            {
                waitFor = c;
            }
            else if (current is IEnumerator nested)
            {
                waitFor = owner.StartCoroutine(nested);
            }
        }
    }
}
