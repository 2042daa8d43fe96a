using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// An object that ResourceManager pools. isPooled is true while it waits in the pool.
    /// </summary>
    public class PoolObject : MonoBehaviour
    {
        public bool isPooled;

        /// <summary>
        /// Runs once per created instance, before GetObjectFromPool first returns it.
        /// </summary>
        public virtual void InitOnce()
        {
        }
    }
}
