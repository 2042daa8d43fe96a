using System.Collections.Generic;

namespace ZendaRa
{
    /// <summary>
    /// The screen stack. Push pauses the top view and enters the new one; Pop exits the top view
    /// and resumes the one below. Views come from UIManager, which re-creates destroyed ones.
    /// </summary>
    public class ContextManager : Singleton<ContextManager>
    {
        private Stack<BaseContext> contextStack = new Stack<BaseContext>();

        /// <summary>
        /// Forgets the stack without calling OnExit: on a scene load the views are being destroyed.
        /// </summary>
        public void Init()
        {
            contextStack.Clear();
        }

        public void Push(BaseContext nextContext)
        {
            if (contextStack.Count != 0)
            {
                BaseContext curContext = contextStack.Peek();
                GetView(curContext).OnPause(curContext);
            }
            contextStack.Push(nextContext);
            BaseView nextView = GetView(nextContext);
            if (!nextView.initOnceDone)
            {
                nextView.initOnceDone = true;
                nextView.InitOnce();
            }
            nextView.OnEnter(nextContext);
        }

        /// <summary>
        /// Does nothing on an empty stack.
        /// </summary>
        public void Pop()
        {
            if (contextStack.Count == 0)
            {
                return;
            }
            BaseContext curContext = contextStack.Pop();
            GetView(curContext).OnExit(curContext);
            if (contextStack.Count != 0)
            {
                BaseContext lastContext = contextStack.Peek();
                GetView(lastContext).OnResume(lastContext);
            }
        }

        /// <summary>
        /// Name of the top view's object under UIRoot, or null when the stack is empty.
        /// </summary>
        public string PeekStackTopView()
        {
            if (contextStack.Count == 0)
            {
                return null;
            }
            return contextStack.Peek().ViewType.Name;
        }

        private static BaseView GetView(BaseContext context)
        {
            return Singleton<UIManager>.Instance.GetSingleUI(context.ViewType).GetComponent<BaseView>();
        }
    }
}
