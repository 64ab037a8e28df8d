// Stand-in for Spine.AnimationState (Spine runtime plug-in): records the animation set on each track and raises Start at once, Complete at the next Update (there is no skeleton data, so every animation is empty); Event is never raised here, and when raised (as tests do) it first raises the entry's Event, as Spine does.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event = (entry, e) => entry?.OnEvent(e);

        readonly List<TrackEntry> m_tracks = new List<TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (m_tracks.Count <= trackIndex) m_tracks.Add(null);
            TrackEntry entry = new TrackEntry { animation = new Animation(animationName) };
            m_tracks[trackIndex] = entry;
            if (Start != null) Start(entry);
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < m_tracks.Count ? m_tracks[trackIndex] : null;
        }

        public void ClearTracks() { m_tracks.Clear(); }

        // Called by SkeletonAnimation each frame: each entry set since the last call has reached its end once.
        public void Update(float delta)
        {
            foreach (TrackEntry entry in m_tracks.ToArray())
            {
                if (entry == null || entry.m_completed) continue;
                entry.m_completed = true;
                if (Complete != null) Complete(entry);
            }
        }
    }
}
