// Stand-in for Google.Developers.JavaObjWrapper (the base of generated JNI wrappers): there is no Java VM, so it only logs.
using System;
using UnityEngine;

namespace Google.Developers
{
    public class JavaObjWrapper
    {
        public IntPtr RawObject { get; private set; }

        protected JavaObjWrapper() { }
        public JavaObjWrapper(IntPtr rawObject) { RawObject = rawObject; }

        protected void CreateInstance(string clazzName, params object[] args)
        {
            Debug.Log("[JNI] new " + clazzName + " (no Java VM)");
        }
    }
}
