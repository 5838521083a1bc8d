// Stand-in for Unity's Animator, AudioSource/AudioClip (silent), Sprite, Texture2D, Material (values dropped) and MaterialPropertyBlock.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        float m_Volume = 1f;
        bool m_Playing;

        public float volume { get { return m_Volume; } set { m_Volume = value; } }
        public AudioClip clip { get; set; }
        public bool isPlaying { get { return m_Playing; } }
        public float maxDistance { set { } }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        /// <summary>
        /// Both overloads do nothing here and leave isPlaying unchanged, while Unity plays the
        /// clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public class Texture2D : Object
    {
        readonly int m_Width;
        readonly int m_Height;
        Color32[] pixels;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        internal Texture2D() : this(100, 100)
        {
        }

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }

        Color32[] Pixels
        {
            get
            {
                if (pixels == null)
                {
                    pixels = new Color32[m_Width * m_Height];
                }
                return pixels;
            }
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])Pixels.Clone();
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_Width && y < m_Height)
            {
                Pixels[x + y * m_Width] = new Color32(color);
            }
        }

        // No GPU here: SetPixel already writes the pixels that GetPixels32 reads.
        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect;

        public Texture2D texture { get { return EnsureTexture(); } }

        Texture2D EnsureTexture()
        {
            if (ReferenceEquals(m_Texture, null))
            {
                m_Texture = new Texture2D();
                m_Rect = new Rect(0f, 0f, m_Texture.width, m_Texture.height);
            }
            return m_Texture;
        }

        public Bounds bounds
        {
            get
            {
                EnsureTexture();
                return new Bounds(new Vector3(m_Rect.width / 100f, m_Rect.height / 100f, 0.2f));
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            return s;
        }
    }

    public class Material : Object
    {
        /// <summary>
        /// The value is dropped, whereas a Unity material stores it for rendering and for GetFloat
        /// to read back.
        /// </summary>
        public void SetFloat(string name, float value)
        {
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
        }
    }

    public class MaterialPropertyBlock
    {
        /// <summary>
        /// This constructor is private, so no block can be made here, while Unity's constructor is
        /// public.
        /// </summary>
        MaterialPropertyBlock()
        {
        }
    }
}
