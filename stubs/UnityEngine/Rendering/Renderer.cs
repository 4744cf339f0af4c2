// Stand-in for Unity's UnityEngine.Renderer: what makes an object visible; here it only holds its state
// (enabled, material) for the host to read.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        [SerializeField]
        private Material m_Material;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        // This renderer's own material: as in Unity, the first use replaces a shared material with a copy
        // ("<name> (Instance)") that only this renderer uses, so changing it changes no other renderer.
        public Material material
        {
            get
            {
                if (m_Material == null || m_Material.instanceOwner != this)
                {
                    var instance = new Material(m_Material);
                    instance.name = (m_Material != null ? m_Material.name : "Default-Material") + " (Instance)";
                    instance.instanceOwner = this;
                    m_Material = instance;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                if (value != null && value.instanceOwner == null)
                {
                    value.instanceOwner = this;
                }
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
