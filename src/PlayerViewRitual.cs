/*
 * Lets the player link stars by looking at them. A ray from the centre of the camera tracks the
 * star in view, and Enter builds a chain of pairs in StarsManager, with each new star becoming the
 * anchor for the next pair. Enter on the anchor itself deselects it and removes that star. Enter
 * with no star in view, or Back, just drops the anchor. Each tutorial message appears once,
 * guarded by a TutorialManager flag. Chromatic aberration eases toward 0.1 every frame, even when
 * stars are unusable.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class PlayerViewRitual : MonoBehaviour
{
    private static PlayerViewRitual s_instance = null;
    public static PlayerViewRitual Instance { get { return s_instance; } }

    public bool CanDrawStars { get { return m_canDrawStars; } set { m_canDrawStars = value; } }
    [SerializeField] private bool m_canDrawStars = true;
    [SerializeField] private bool m_canUseStars = false;
    /// <summary>
    /// When false, no view ray is cast and no star input is read.
    /// </summary>
    public bool CanUseStars { get { return m_canUseStars; } set { m_canUseStars = value; } }

    [SerializeField]
    private bool dragStarsMode = false;
    private Camera cam;

    /// <summary>
    /// The star under the view centre, set by CheckUnderView.
    /// </summary>
    public Star currentStar = null;
    /// <summary>
    /// Anchor of the chain: the selected star the next pair starts from. Null means the next Enter
    /// begins a new chain.
    /// </summary>
    public Star firstStar = null;

    private void Awake()
    {
        s_instance = this;
        cam = GetComponent<Camera>();
    }

    void Update()
    {
        if (m_canUseStars)
        {
            CheckUnderView();

            if (Input.GetButtonDown("Enter") && currentStar != null)
            {
                // Enter on the anchor ends the chain and removes that star from StarsManager.
                if (firstStar != null && firstStar == currentStar)
                {
                    firstStar.OnDeselect();
                    firstStar = null;

                    RemoveSingleStar();
                }
                else
                {
                    PairSelection();
                }
            }
            else if (Input.GetButtonDown("Enter") && firstStar != null)
            {
                firstStar.OnDeselect();
                firstStar = null;

                if (TutorialManager.Instance.DeselectStarBool)
                {
                    TutorialManager.Instance.ShowTutorialMessage(false, "");
                }
            }
            else if (Input.GetButtonDown("Back") && firstStar != null)
            {
                firstStar.OnDeselect();
                firstStar = null;
            }
        }

        ChromaticAberration chromaticAberration;
        if (FindObjectOfType<PostProcessVolume>().profile.TryGetSettings(out chromaticAberration))
        {
            chromaticAberration.intensity.value = Mathf.Lerp(chromaticAberration.intensity.value, 0.1f, Time.deltaTime * 2.0f);
        }
    }

    private void RemoveSingleStar()
    {
        StarsManager.Instance.RemoveStar(currentStar);
    }
    /// <summary>
    /// Removes every star of the shape from StarsManager, one at a time.
    /// </summary>
    private void RemoveShape(Shape shape)
    {
        foreach (Star star in shape.stars)
        {
            StarsManager.Instance.RemoveStar(star);
        }
    }

    /// <summary>
    /// If currentStar is already the last star in StarsManager, it is taken off with RemoveLast
    /// instead of added twice. The star is marked selected either way.
    /// </summary>
    private void TryToSelect()
    {
        if (StarsManager.Instance.GetLastStar() == currentStar)
        {
            StarsManager.Instance.RemoveLast();
            currentStar.OnSelection();
            return;
        }

        StarsManager.Instance.AddStar(currentStar);
        currentStar.OnSelection();
    }

    /// <summary>
    /// Trace: look at A and press Enter, and A becomes the anchor. Look at B and press Enter: pair
    /// (A, B) is added, A is deselected and B becomes the anchor. Then C adds (B, C), giving the
    /// chain A-B-C.
    /// </summary>
    private void PairSelection()
    {
        // No first star to pair
        if (firstStar == null)
        {
            firstStar = currentStar;
            currentStar.OnSelection();
            StarsManager.Instance.AddLoneStar(currentStar); // This will restore the previous pair
            if (!TutorialManager.Instance.JoinStarsBool)
            {
                TutorialManager.Instance.ShowTutorialMessage(true, TutorialManager.Instance.JoinStarsText);
                TutorialManager.Instance.JoinStarsBool = true;
            }
        }
        else
        {
            // Connect previous to current
            StarsManager.Instance.AddStarPair(firstStar, currentStar);
            firstStar.OnDeselect();
            firstStar = currentStar;
            firstStar.OnSelection();

            if (!TutorialManager.Instance.DeselectStarBool)
            {
                TutorialManager.Instance.ShowTutorialMessage(true, TutorialManager.Instance.DeselectStarText);
                TutorialManager.Instance.DeselectStarBool = true;
            }
        }
    }

    #region UNUSED
    private void CheckUnderViewMouse()
    {
        RaycastHit hit;
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            Star star = hit.collider.GetComponent<Star>();
            if (star != null && star != currentStar)
            {
                currentStar = star;
                currentStar.OnRaycastHit();
            }
        }
        else
        {
            if (currentStar != null)
                currentStar = null;
        }
    }
    #endregion

    /// <summary>
    /// The ray has unlimited reach and tests all layers. OnRaycastHit fires only when the star in
    /// view changes, not every frame. Hitting a non-star collider leaves currentStar as it was;
    /// only a ray that hits nothing clears it.
    /// </summary>
    private void CheckUnderView()
    {
        RaycastHit hit;
        Ray ray = cam.ViewportPointToRay(new Vector2(0.5f, 0.5f));
        if (Physics.Raycast(ray, out hit))
        {
            Star star = hit.collider.GetComponent<Star>();
            if (star != null && star != currentStar)
            {
                currentStar = star;
                currentStar.OnRaycastHit();
            }
        }
        else
        {
            if (currentStar != null)
                currentStar = null;
        }
    }
}
