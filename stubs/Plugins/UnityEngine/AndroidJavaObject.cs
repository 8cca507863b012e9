// Stands in for Unity's AndroidJavaObject: calls on Java objects go to the platform SDK bridge (AndroidSdkBridge),
// which answers them the way the native SDK does.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected string mClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            mClassName = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            AndroidSdkBridge.Invoke(mClassName, methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Convert<ReturnType>(AndroidSdkBridge.Invoke(mClassName, methodName, args));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Convert<FieldType>(AndroidSdkBridge.GetStatic(mClassName, fieldName));
        }

        // A Java answer in the type the caller asked for (as JNI converts primitives and strings).
        private static T Convert<T>(object value)
        {
            if (value == null)
            {
                return default(T);
            }
            if (value is T)
            {
                return (T)value;
            }
            return (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
