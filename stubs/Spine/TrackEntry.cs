// Stand-in for Spine.TrackEntry (Spine runtime plug-in): a plain record of an animation set on a track.
namespace Spine
{
    public class TrackEntry
    {
        public Animation animation;
        internal bool m_completed;
        public event AnimationState.TrackEntryEventDelegate Event;

        internal void OnEvent(Event e) { if (Event != null) Event(this, e); }
    }
}
