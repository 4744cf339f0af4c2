// Stand-in for Unity's UnityEngine.Texture and UnityEngine.Texture2D: blank placeholders (no pixels; art is not
// shipped). Resources makes one per path and names it after the path.
namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture()
        {
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D()
        {
        }
    }
}
