// Stand-in for Unity's renderers (Renderer, SpriteRenderer, LineRenderer, TrailRenderer), ParticleSystem and TextMesh: they only hold values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material m_Material;

        public bool enabled { internal get { return m_Enabled; } set { m_Enabled = value; } }
        public int sortingOrder { internal get; set; }

        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material();
                }
                return m_Material;
            }
            set { m_Material = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        Color m_Color = Color.white;

        public Sprite sprite { get; set; }
        public Color color { internal get { return m_Color; } set { m_Color = value; } }
    }

    public enum LineTextureMode
    {
        Tile
    }

    public class LineRenderer : Renderer
    {
        internal readonly List<Vector3> positions = new List<Vector3>();

        public Color startColor { internal get; set; }
        public Color endColor { internal get; set; }
        public float startWidth { internal get; set; }
        public float endWidth { internal get; set; }
        public bool useWorldSpace { internal get; set; }
        public LineTextureMode textureMode { internal get; set; }

        public void SetPosition(int index, Vector3 position)
        {
            while (positions.Count <= index)
            {
                positions.Add(new Vector3(0f, 0f, 0f));
            }
            positions[index] = position;
        }
    }

    public class TrailRenderer : Renderer
    {
        public void Clear()
        {
        }
    }

    public class ParticleSystem : Component
    {
        internal bool playing;
        internal Color startColor = Color.white;
        internal Vector3 shapeBox = new Vector3(1f, 1f, 1f);

        public MainModule main { get { return new MainModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }

        public void Play()
        {
            playing = true;
        }

        public struct MainModule
        {
            readonly ParticleSystem ps;

            internal MainModule(ParticleSystem ps)
            {
                this.ps = ps;
            }

            public MinMaxGradient startColor { set { ps.startColor = value.color; } }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem ps;

            internal ShapeModule(ParticleSystem ps)
            {
                this.ps = ps;
            }

            public Vector3 box { set { ps.shapeBox = value; } }
        }

        public struct MinMaxGradient
        {
            internal Color color;

            public MinMaxGradient(Color color)
            {
                this.color = color;
            }
        }
    }

    public class TextMesh : Component
    {
        public string text { internal get; set; }
    }
}
