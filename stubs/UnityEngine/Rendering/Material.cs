// Stand-in for Unity's UnityEngine.Material: the colour and main texture a renderer would draw with (nothing is drawn).
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        [SerializeField]
        private Color m_Color = Color.white;

        [SerializeField]
        private Texture m_MainTexture;

        // The renderer whose own copy this is (see Renderer.material).
        [NonSerialized]
        internal Renderer instanceOwner;

        public Material()
        {
        }

        // A copy of source's colour, texture and name.
        public Material(Material source)
        {
            if (source != null)
            {
                this.m_Color = source.m_Color;
                this.m_MainTexture = source.m_MainTexture;
                this.name = source.name;
            }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public Texture mainTexture
        {
            get { return m_MainTexture; }
            set { m_MainTexture = value; }
        }
    }
}
