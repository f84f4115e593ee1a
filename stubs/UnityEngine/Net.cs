// Stand-in for the Unity engine: the old WWW download; these machines have no network, so a request ends at once with an error and no texture.
namespace UnityEngine {
    public class WWW {
        public WWW(string url) { }
        public string error => "offline stand-in";
        public Texture2D texture => null;
    }
}
