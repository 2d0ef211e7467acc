/*
 * Fades the TextMeshPro text in while Activate(true) is in effect and out otherwise, adjusting
 * alpha each frame and clamping it to the range 0 to 1.
 */
using UnityEngine;
using TMPro;

public class ConstellationDescription : MonoBehaviour
{
    [SerializeField]
    float m_fadeSeconds = 1;

    bool m_active;

    TextMeshProUGUI m_text;

    private void Awake()
    {
        m_text = GetComponent<TextMeshProUGUI>();
    }

    void Update()
    {
        if (m_active)
        {
            Color alpha = m_text.color;
            // m_fadeSeconds works as a rate in alpha per second: at 1 a full fade takes one
            // second, and at 2 it takes half a second.
            alpha.a += Time.deltaTime * m_fadeSeconds;
            alpha.a = Mathf.Clamp(alpha.a, 0, 1);
            m_text.color = alpha;
        }
        else
        {
            Color alpha = m_text.color;
            alpha.a -= Time.deltaTime * m_fadeSeconds;
            alpha.a = Mathf.Clamp(alpha.a, 0, 1);
            m_text.color = alpha;
        }
    }

    public void Activate(bool yes)
    {
        m_active = yes;
    }
}
