// Stand-in for Unity's UnityEngine.UI.Image: a Graphic showing a sprite (held, not drawn).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        [SerializeField]
        private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }
}
