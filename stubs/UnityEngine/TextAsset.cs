// Stand-in for UnityEngine's TextAsset: its text, read from the asset's "m_Text" value (a JSON value other than a string gives its raw JSON text).
namespace UnityEngine
{
    public class TextAsset : Object
    {
        [SerializeField] private string m_Text;
        public string text { get { return m_Text; } }
    }
}
