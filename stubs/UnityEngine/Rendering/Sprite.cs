// Stand-in for Unity's UnityEngine.Sprite: a blank placeholder (no image; art is not shipped). Resources makes one
// per path and names it after the path.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite()
        {
        }
    }
}
