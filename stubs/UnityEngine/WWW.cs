// Stand-in for UnityEngine's WWW: only EscapeURL and the state the game reads (it never starts a WWW request).
using System.Web;

namespace UnityEngine
{
    public class WWW
    {
        public bool isDone { get; private set; }
        public float progress { get; private set; }

        // Form-style escaping: spaces become "+", other reserved characters %XX (UTF-8).
        public static string EscapeURL(string s) { return HttpUtility.UrlEncode(s); }
    }
}
