// Stand-in for Unity's UnityEngine.UI: Graphic, Text, Image, Button and Toggle hold their values (nothing is drawn).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        static Material defaultMaterial;
        Color m_Color = Color.white;
        Material m_Material;

        public Color color { get { return m_Color; } set { m_Color = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public Material material
        {
            get
            {
                if (m_Material != null)
                {
                    return m_Material;
                }
                if (defaultMaterial == null)
                {
                    defaultMaterial = new Material();
                }
                return defaultMaterial;
            }
            set { m_Material = value; }
        }

        /// <summary>
        /// This returns material unchanged, while Unity lets material-modifier components on the
        /// object replace it.
        /// </summary>
        public Material materialForRendering { get { return material; } }

        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public bool resizeTextForBestFit { set { } }
    }

    public class Image : Graphic
    {
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Button : Behaviour
    {
        UnityEvent m_OnClick = new UnityEvent();

        /// <summary>
        /// This looks up an Image component on the object, whereas Unity's Button returns its
        /// target graphic as an Image.
        /// </summary>
        public Image image { get { return GetComponent<Image>(); } }
        public UnityEvent onClick { get { return m_OnClick; } }
    }

    public class Toggle : Behaviour
    {
        bool m_IsOn = true;

        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn != value)
                {
                    m_IsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
