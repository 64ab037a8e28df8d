// Stand-in for Unity's UnityEngine.ISerializationCallbackReceiver (engine not available here).
namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}
