// Stand-in for Spine.Animation (Spine runtime plug-in): a plain holder of an animation's name; there is no skeleton data, so it has no timelines.
namespace Spine
{
    public class Animation
    {
        public Animation(string name) { this.name = name; }

        public string name;
    }
}
