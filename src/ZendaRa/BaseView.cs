using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// A screen's component. ContextManager calls InitOnce once per view object, before its first
    /// OnEnter; the other calls follow the stack. The base OnEnter shows the view and OnExit hides it.
    /// </summary>
    public class BaseView : MonoBehaviour
    {
        /// <summary>
        /// Set by ContextManager once it has called InitOnce on this object.
        /// </summary>
        internal bool initOnceDone;

        public virtual void InitOnce()
        {
        }

        public virtual void OnEnter(BaseContext context)
        {
            gameObject.SetActive(true);
        }

        public virtual void OnExit(BaseContext context)
        {
            gameObject.SetActive(false);
        }

        public virtual void OnPause(BaseContext context)
        {
        }

        public virtual void OnResume(BaseContext context)
        {
        }
    }
}
