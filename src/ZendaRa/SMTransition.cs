using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZendaRa
{
    /// <summary>
    /// A scene transition spawned by SMSceneManager: on its first frame it loads the scene named by
    /// screenId, then removes itself.
    /// </summary>
    public class SMTransition : MonoBehaviour
    {
        public string screenId;

        protected virtual void Start()
        {
            Destroy(gameObject);
            if (!string.IsNullOrEmpty(screenId))
            {
                SceneManager.LoadScene(screenId);
            }
        }
    }
}
