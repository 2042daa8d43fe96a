// Stand-in for UnityEngine's AndroidJavaObject and AndroidJavaClass (JNI): there is no Java VM here, so each call only logs what it would do.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log("[JNI] new " + className + "(" + string.Join(", ", args) + ")");
        }

        // A reference to a Java class, field or return value (nothing created).
        protected AndroidJavaObject(string name, bool isReference) { className = name; }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[JNI] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Placeholder<T>(className + "." + methodName + "()");
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("[JNI] get static " + className + "." + fieldName);
            return Placeholder<T>(className + "." + fieldName);
        }

        private static T Placeholder<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name, true);
            return default(T);
        }

        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { Debug.Log("[JNI] find class " + className); }
    }
}
