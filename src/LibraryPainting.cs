/*
 * A painting for one constellation that fades in its canvas group while being looked at and copies
 * its localized description into the manager's shared text.
 */
using TMPro;
using UnityEngine;

public class LibraryPainting : MonoBehaviour {
    public COMBOS constellation;

    public Collider mCollider;
    public CanvasGroup mCanvasGroup;

    public LANGUAGES language;

    bool onView;

    public float secondsToFade = 0.5f;

    [SerializeField, TextArea(1, 3)]
    public string m_description;

    Transform fillChild;
    Transform lineChild;

    MultilanguageText localizationText;

    void Awake()
    {
        // Child order matters: index 1 is the fill toggled by Activate and index 2 the line.
        fillChild = transform.GetChild(1);
        lineChild = transform.GetChild(2);

        localizationText = GetComponent<MultilanguageText>();
    }

    public void Activate(bool a)
    {
        mCollider.enabled = a;
        fillChild.gameObject.SetActive(a);

        m_description = localizationText.GetPhrase();
    }

    public void OnPlayerView()
	{
        Debug.Log("ON PLAYER VIEW");

        LibaryPaintingManager.Instance.ConstellationDescription.text = m_description;
        LibaryPaintingManager.Instance.ConstellationDescriptionOutline.text = m_description;

        // The caller must set this again each frame, because Update clears it after use.
        onView = true;
	}

    void Update()
    {
        if(onView)
        {
            // Alpha moves by secondsToFade per second, so the 0.5 default takes two seconds from 0
            // to 1.
            mCanvasGroup.alpha += Time.deltaTime * secondsToFade;
        }
        else
        {
            mCanvasGroup.alpha -= Time.deltaTime * secondsToFade;

        }

        mCanvasGroup.alpha = Mathf.Clamp(mCanvasGroup.alpha, 0, 1);

        onView = false;
    }
}
