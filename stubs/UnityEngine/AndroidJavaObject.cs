// Stand-in for Unity's UnityEngine.AndroidJavaObject (engine not available here): no Java VM, so calls do nothing and return defaults.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => default;
        // a static Java object (e.g. UnityPlayer.currentActivity) exists; its calls still answer nothing
        public void Dispose() { }
        public FieldType GetStatic<FieldType>(string fieldName) => typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject(fieldName) : default;
    }
}
