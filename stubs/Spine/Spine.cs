// Stand-in for the Spine runtime (Spine.AnimationState, TrackEntry, Skeleton) and Spine.Unity's
// SkeletonGraphic. Plain timing: every animation lasts one second of track time; there are no bones
// or meshes, only which animation plays on which track and the skin name.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    // One animation playing (or queued) on a track.
    public class TrackEntry
    {
        internal string animationName;
        internal float delay;

        public bool Loop { get; set; }

        // Seconds this entry has played.
        public float TrackTime { get; set; }

        // True once the animation has reached its end at least once.
        public bool IsComplete { get; internal set; }

        public event AnimationState.TrackEntryDelegate Complete;
        public event AnimationState.TrackEntryDelegate End;

        internal void FireComplete()
        {
            Complete?.Invoke(this);
        }

        internal void FireEnd()
        {
            End?.Invoke(this);
        }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        // Every animation lasts this long in track time.
        internal const float AnimationDuration = 1f;

        // Tolerance so that 60 frames of 1/60 s make a full second.
        const float Epsilon = 1e-4f;

        // The component this state belongs to.
        internal object owner;

        readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
        readonly Dictionary<int, List<TrackEntry>> queued = new Dictionary<int, List<TrackEntry>>();

        public event TrackEntryDelegate Complete;
        public event TrackEntryDelegate End;

        // Plays name on the track now; the entry it replaces ends and anything queued is dropped.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Queue(trackIndex).Clear();
            var entry = new TrackEntry { animationName = animationName, Loop = loop };
            Replace(trackIndex, entry);
            return entry;
        }

        // Queues name to start when the last entry on the track completes, after delay seconds;
        // on an empty track it starts at once.
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var entry = new TrackEntry { animationName = animationName, Loop = loop, delay = delay };
            if (GetCurrent(trackIndex) == null)
            {
                Replace(trackIndex, entry);
            }
            else
            {
                Queue(trackIndex).Add(entry);
            }
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return current.TryGetValue(trackIndex, out TrackEntry e) ? e : null;
        }

        // Ends every track's entry and empties all tracks.
        public void ClearTracks()
        {
            var ended = new List<TrackEntry>(current.Values);
            current.Clear();
            queued.Clear();
            foreach (TrackEntry e in ended)
            {
                FireEnd(e);
            }
        }

        // Advances every track by delta seconds of track time.
        internal void Update(float delta)
        {
            foreach (int track in new List<int>(current.Keys))
            {
                TrackEntry entry = GetCurrent(track);
                if (entry == null)
                {
                    continue;
                }
                float before = entry.TrackTime;
                entry.TrackTime += delta;
                if (!StepCompletions(entry, before))
                {
                    continue; // a handler replaced or cleared the entry
                }
                List<TrackEntry> queue = Queue(track);
                if (queue.Count > 0 && entry.TrackTime + Epsilon >= AnimationDuration + queue[0].delay)
                {
                    TrackEntry next = queue[0];
                    queue.RemoveAt(0);
                    Replace(track, next);
                }
            }
        }

        // Fires Complete for each end the entry passed; false if a handler took the entry off its track.
        bool StepCompletions(TrackEntry entry, float before)
        {
            int endsBefore = EndsReached(before);
            int endsNow = EndsReached(entry.TrackTime);
            if (!entry.Loop)
            {
                // A one-shot animation ends once.
                endsBefore = System.Math.Min(endsBefore, 1);
                endsNow = System.Math.Min(endsNow, 1);
            }
            for (int i = endsBefore; i < endsNow; i++)
            {
                entry.IsComplete = true;
                entry.FireComplete();
                Complete?.Invoke(entry);
                if (!current.ContainsValue(entry))
                {
                    return false;
                }
            }
            return true;
        }

        static int EndsReached(float trackTime)
        {
            return (int)((trackTime + Epsilon) / AnimationDuration);
        }

        void Replace(int trackIndex, TrackEntry entry)
        {
            TrackEntry old = GetCurrent(trackIndex);
            current[trackIndex] = entry;
            if (old != null)
            {
                FireEnd(old);
            }
        }

        void FireEnd(TrackEntry entry)
        {
            entry.FireEnd();
            End?.Invoke(entry);
        }

        List<TrackEntry> Queue(int trackIndex)
        {
            if (!queued.TryGetValue(trackIndex, out List<TrackEntry> q))
            {
                q = new List<TrackEntry>();
                queued[trackIndex] = q;
            }
            return q;
        }

        internal string Describe()
        {
            TrackEntry e = GetCurrent(0);
            if (e == null)
            {
                return "anim=none";
            }
            return "anim=" + e.animationName + (e.Loop ? " loop" : "") + (e.IsComplete ? " complete" : "");
        }
    }

    public class Skeleton
    {
        // The component this skeleton belongs to.
        internal object owner;

        // The name of the skin set last (null until SetSkin).
        public string Skin { get; private set; }

        public void SetSkin(string skinName)
        {
            Skin = skinName;
        }

        // Puts the slots back to their setup pose; slots are not modelled, so there is nothing to reset.
        public void SetSlotsToSetupPose()
        {
        }
    }
}

namespace Spine.Unity
{
    // A Spine skeleton drawn on a UI canvas; Update plays its AnimationState.
    public class SkeletonGraphic : MaskableGraphic
    {
        public float timeScale = 1f;

        // Made on first use and remade for a clone (Instantiate copies fields as they are,
        // and a clone must not share the original's state).
        AnimationState state;
        Skeleton skeleton;

        public AnimationState AnimationState
        {
            get
            {
                if (state == null || !ReferenceEquals(state.owner, this))
                {
                    state = new AnimationState { owner = this };
                }
                return state;
            }
        }

        public Skeleton Skeleton
        {
            get
            {
                if (skeleton == null || !ReferenceEquals(skeleton.owner, this))
                {
                    skeleton = new Skeleton { owner = this };
                }
                return skeleton;
            }
        }

        protected virtual void Update()
        {
            AnimationState.Update(Time.deltaTime * timeScale);
        }

        // The real one rebuilds the mesh from the skeleton; here the render reads the state
        // directly, so there is no per-frame work left to do.
        public void LateUpdate()
        {
        }

        internal override string Describe()
        {
            string text = "SkeletonGraphic " + AnimationState.Describe();
            if (Skeleton.Skin != null)
            {
                text += " skin=" + Skeleton.Skin;
            }
            if (timeScale != 1f)
            {
                text += " timeScale=" + Format(timeScale);
            }
            return text;
        }
    }
}
