// Stand-in for Spine.Slot (Spine runtime plug-in): a plain holder of a slot's name and bone.
namespace Spine
{
    public class Slot
    {
        public Slot(string name) { Name = name; Bone = new Bone(); }

        public string Name { get; }

        public Bone Bone { get; }
    }
}
