// Stand-in for Unity's UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer and
// LineRenderer (engine rendering): the materials a renderer draws with (.material hands out the
// renderer's own copy, as the engine does), its property block, and each kind's drawing state.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        PropertyTable m_Block;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        // The first use swaps the shared material for a copy that belongs to this renderer alone.
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) return null;
                Material m = m_Materials[0];
                if (m == null || ReferenceEquals(m.m_instanceOwner, this)) return m;
                return m_Materials[0] = new Material(m) { name = m.name + " (Instance)", m_instanceOwner = this };
            }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null) { m_Block = null; return; }
            m_Block = new PropertyTable();
            m_Block.CopyFrom(properties.m_props);
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.m_props.Clear();
            if (m_Block != null) dest.m_props.CopyFrom(m_Block);
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;

        public Sprite sprite { set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public sealed class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_Positions = new Vector3[0];
        [SerializeField] float m_StartWidth = 1f, m_EndWidth = 1f, m_WidthMultiplier = 1f;
        [SerializeField] bool m_UseWorldSpace = true;

        public int positionCount
        {
            get { return m_Positions.Length; }
            set
            {
                var list = new Vector3[Math.Max(0, value)];
                Array.Copy(m_Positions, list, Math.Min(list.Length, m_Positions.Length));
                m_Positions = list;
            }
        }

        public Vector3 GetPosition(int index)
        {
            if (index < 0 || index >= m_Positions.Length) { Debug.LogError("LineRenderer.GetPosition index out of bounds!"); return Vector3.zero; }
            return m_Positions[index];
        }

        // Sets as many of the line's points as the array gives, up to positionCount.
        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, m_Positions, Math.Min(m_Positions.Length, positions.Length));
        }
    }
}
