// Stand-in for Spine.Slot (Spine runtime plug-in): a plain holder of a slot's bone.
namespace Spine
{
    public class Slot
    {
        public Bone Bone { get; } = new Bone();
    }
}
