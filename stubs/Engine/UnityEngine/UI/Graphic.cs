// Stand-in for Unity UI's UnityEngine.UI.Graphic, Image and Text: colour, sprite and text state on a RectTransform object (no drawing).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        RectTransform m_RectTransform;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        public RectTransform rectTransform
        {
            get
            {
                if (m_RectTransform == null) m_RectTransform = GetComponent<RectTransform>();
                return m_RectTransform;
            }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] bool m_PreserveAspect;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public bool preserveAspect { set { m_PreserveAspect = value; } }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";

        // Like the engine's Text, null is stored as the empty string.
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }
}
