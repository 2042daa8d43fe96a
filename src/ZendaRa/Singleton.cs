using System;

namespace ZendaRa
{
    /// <summary>
    /// Lazy singleton. Derived classes share the same static Instance, so XJEventManager.Instance
    /// and Singleton&lt;XJEventManager&gt;.Instance are one object. Private constructors are allowed.
    /// </summary>
    public class Singleton<T> where T : class
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = (T)Activator.CreateInstance(typeof(T), true);
                }
                return instance;
            }
        }
    }
}
