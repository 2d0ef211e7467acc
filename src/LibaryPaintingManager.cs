/*
 * Gathers the LibraryPainting children, deactivates them at start and activates one by
 * constellation on request. It also owns the shared description text and its outline, which
 * paintings fill in, and each frame eases both toward one of two heights depending on whether the
 * tutorial message is showing.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LibaryPaintingManager : MonoBehaviour {

    /// <summary>
    /// Built once in Awake from the children found at that moment.
    /// </summary>
    private List<LibraryPainting> paintings;
    public static LibaryPaintingManager Instance;

    [SerializeField] private TextMeshProUGUI m_constellationDescription;
    [SerializeField] private TextMeshProUGUI m_constellationDescriptionOutline;

    public TextMeshProUGUI ConstellationDescription
    {
        get { return m_constellationDescription; }
    }

    public TextMeshProUGUI ConstellationDescriptionOutline
    {
        get { return m_constellationDescriptionOutline; }
    }

    public float yDescriptionTutorialOn = -254f;
    public float yDescriptionTutorialOff = -430f;

    void Awake () {

        Instance = this;

        paintings = new List<LibraryPainting>(GetComponentsInChildren<LibraryPainting>());

    }

    private void Start()
    {
        foreach(LibraryPainting painting in paintings)
        {
            painting.Activate(false);
        }
    }

    void Update () {

        if (TutorialManager.Instance.m_message.enabled == true)
        {
            // Only y changes; x and z are taken from the description, and the outline is moved
            // toward that same point.
            Vector3 descLocalPosition = m_constellationDescription.transform.localPosition;
            descLocalPosition.y = yDescriptionTutorialOn;

            // Lerping by Time.deltaTime * 10 covers a share of the remaining gap each frame, about
            // a sixth at 60 frames per second, giving an eased approach.
            m_constellationDescription.transform.localPosition = Vector3.Lerp(m_constellationDescription.transform.localPosition, descLocalPosition, Time.deltaTime * 10.0f);
            m_constellationDescriptionOutline.transform.localPosition = Vector3.Lerp(m_constellationDescriptionOutline.transform.localPosition, descLocalPosition, Time.deltaTime * 10.0f);
        }
        else
        {
            Vector3 descLocalPosition = m_constellationDescription.transform.localPosition;
            descLocalPosition.y = yDescriptionTutorialOff;

            m_constellationDescription.transform.localPosition = Vector3.Lerp(m_constellationDescription.transform.localPosition, descLocalPosition, Time.deltaTime * 10.0f);
            m_constellationDescriptionOutline.transform.localPosition = Vector3.Lerp(m_constellationDescriptionOutline.transform.localPosition, descLocalPosition, Time.deltaTime * 10.0f);

        }
    }

	public void ActivatePainting(COMBOS p)
	{
        // Find returns null when no painting has this constellation, and Activate would then
        // throw.
        paintings.Find(x => x.constellation == p).Activate(true);
	}
}
