// Stand-in for UnityEngine's WWW: only EscapeURL (the game never starts a WWW request).
using System.Web;

namespace UnityEngine
{
    public class WWW
    {
        // Form-style escaping: spaces become "+", other reserved characters %XX (UTF-8).
        public static string EscapeURL(string s) { return HttpUtility.UrlEncode(s); }
    }
}
