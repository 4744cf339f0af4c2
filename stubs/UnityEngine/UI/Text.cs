// Stand-in for Unity's UnityEngine.UI.Text: a Graphic showing a string (held, not drawn); null reads back as "".
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        [SerializeField]
        private string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }
}
