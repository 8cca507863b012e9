// Stands in for Unity's AndroidJavaClass: a Java class whose static calls go to the platform SDK bridge.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
