// Stand-in for Unity's renderers (Renderer, SpriteRenderer, LineRenderer, TrailRenderer), ParticleSystem and TextMesh: nothing is drawn, so values only the drawing would read are dropped.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_Material;

        /// <summary>
        /// These setters drop the value and have no getter, while Unity's Renderer keeps both
        /// values and reports them.
        /// </summary>
        public bool enabled { set { } }
        public int sortingOrder { set { } }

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
        public Sprite sprite { get; set; }
        public Color color { set { } }
    }

    public enum LineTextureMode
    {
        Tile
    }

    public class LineRenderer : Renderer
    {
        public Color startColor { set { } }
        public Color endColor { set { } }
        public float startWidth { set { } }
        public float endWidth { set { } }
        public bool useWorldSpace { set { } }
        public LineTextureMode textureMode { set { } }

        public void SetPosition(int index, Vector3 position)
        {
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
        /// <summary>
        /// Each read returns a fresh module whose setters drop their values, so nothing set through
        /// it takes effect as it would in Unity.
        /// </summary>
        public MainModule main { get { return new MainModule(); } }
        public ShapeModule shape { get { return new ShapeModule(); } }

        public void Play()
        {
        }

        public struct MainModule
        {
            public MinMaxGradient startColor { set { } }
        }

        public struct ShapeModule
        {
            public Vector3 box { set { } }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color)
            {
            }
        }
    }

    public class TextMesh : Component
    {
        public string text { set { } }
    }
}
