// Stand-in for Spine.Event (Spine runtime plug-in): a plain stand-in; there is no skeleton data, so no animation ever fires one.
namespace Spine
{
    public class Event
    {
    }
}
