// Stand-in for the Unity engine (UnityEngine.dll): WWW, of which the scripts use only EscapeURL.
namespace UnityEngine
{
    public sealed class WWW
    {
        // Form-style escaping, as Unity's: a space becomes '+'.
        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }
}
