// Stand-in for Unity's UnityEngine.SpriteRenderer: a sprite and its tint colour (held, not drawn).
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite m_Sprite;

        [SerializeField]
        private Color m_Color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }
}
