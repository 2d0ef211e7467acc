/*
 * Drives star selection in the sky view. Each frame, while stars are usable and the game is not
 * paused, it picks the hovered star, either by a ray through the viewport centre or by stick
 * navigation between registered stars, and then turns Interaction and Back presses into pairing,
 * deselecting or removing stars through StarsManager. currentStar is the hovered star and
 * firstStar is where the line being drawn starts; Star.Update compares itself to currentStar to
 * end its hover look. Stars add themselves to the stars list in their Start, and tutorial flags
 * advance as the player performs each action.
 */
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine;
using GrottoFunctions;
using Rewired;

public class PlayerView : MonoBehaviour
{
    
    
    #region Singleton
    /// <summary>
    /// Set by the first Awake; any later PlayerView has its GameObject destroyed.
    /// </summary>
    private static PlayerView s_instance;
    public static PlayerView Instance
    {
        get
        {

            return s_instance;
        }
    }
    #endregion



    [SerializeField]
    bool m_canDrawStars = true;
    public bool CanDrawStars
    {
        get
        {
            return m_canDrawStars;
        }
        set
        {
            m_canDrawStars = value;
        }
    }
    [SerializeField]
    bool dragStarsMode;
  
    


    /// <summary>
    /// Camera on this same object, used to build the centre and mouse rays.
    /// </summary>
    Camera cam;    
    /// <summary>
    /// Hovered star, or null after a raycast miss.
    /// </summary>
    public Star currentStar;
    /// <summary>
    /// Star the next pair starts from; null when no line is being drawn.
    /// </summary>
    public Star firstStar;
   
    /// <summary>
    /// Filled by Star.Start; controller navigation reads stars[0], so the list must not be empty
    /// when it first runs.
    /// </summary>
    public List<Star> stars;

    [SerializeField]
    private bool m_canUseStars;
    public bool CanUseStars
    {
        get
        {
            return m_canUseStars;
        }
        set
        {
            m_canUseStars = value;
        }
    }


    /// <summary>
    /// Last frame's stick vector, so one push moves the hover by one star instead of once every
    /// frame.
    /// </summary>
    private Vector2 previousInput = Vector2.zero;

    private void Awake()
    {
        if (s_instance == null)
        {
            s_instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        cam = GetComponent<Camera>();
        // The object starts inactive, so Update does nothing until something else activates it.
        gameObject.SetActive(false);

    }


    void Update()
    {

        if (m_canUseStars && !GameManager.Instance.gamePaused)
        {
            if (GlobalInputs.Player.GetButtonDown("Clear stars"))
            {
                // The hovered star is kept across the clear and its hover and cursor overlap are
                // removed and then re-applied around CleanSky.
                Star star = currentStar;
                if (currentStar != null)
                {
                    currentStar.OnRaycastDontHit();
                }
                StarsManager.Instance.CleanSky();
                StarsManager.Instance.starsAudioSource.PlayOneShot(StarsManager.Instance.deleteConstelationClip);
                currentStar = star;
                if (currentStar != null)
                {
                    currentStar.OnRaycastHit();
                }
            }

            // Mouse and keyboard players aim with the screen centre; controller players step
            // between stars with the stick.
            if (!GameSettings.Instance.IsControllerConnected())
            {
                CheckUnderView();
            }
            else
            {
                CheckControllerNavigation();
            }
            

            if (GlobalInputs.Player.GetButtonDown("Interaction") && currentStar != null)
            {
                // Pressing Interaction on the star the line starts from ends the line without
                // adding a pair; during the matching tutorial step it also advances to the delete
                // message and stops for this frame.
                if (firstStar != null && firstStar == currentStar)
                {
                    firstStar.OnDeselect();
                    firstStar = null;

                    if (TutorialManager.Instance.DeselectStarBool && !TutorialManager.Instance.DeleteStarBool)
                    {
						
                        TutorialManager.Instance.ShowTutorialMessage(false);
                        TutorialManager.Instance.DeleteStarBool = true;
                        TutorialManager.Instance.ShowTutorialMessage(true, TutorialManager.Instance.DeleteStarText);
                        return;
                    }
                }
                else
                {
                    // Any other hovered star either starts a line or extends the current one.
                    PairSelection();
                    return;
                }

            }
            else if (Input.GetButtonDown("Back"))
            {
                // Back with nothing hovered only drops the line start.
                if (currentStar == null && firstStar != null)
                {
                    firstStar.OnDeselect();
                    firstStar = null;
                    return;
                }
                else if (currentStar != null)
                {
                    // Back on a hovered star removes it and also ends any line in progress.
                    RemoveSingleStar();
                    if (TutorialManager.Instance.DeleteStarBool && !TutorialManager.Instance.ConstellationBool)
                    {
                        
                        TutorialManager.Instance.ShowTutorialMessage(false);
                        TutorialManager.Instance.ShowTutorialMessage(true, TutorialManager.Instance.ConstellationText);
                    }
                    if (firstStar != null)
                    {
                        firstStar.OnDeselect();
                        firstStar = null;
                    }
                }
            }
        }
    }

    private void RemoveSingleStar()
    {
        StarsManager.Instance.RemoveStar(currentStar);
    }

    private void RemoveShape(Shape shape)
    {
        foreach (var star in shape.stars)
        {
            StarsManager.Instance.RemoveStar(star);
        }
    }

    /// <summary>
    /// Toggles the hovered star: if it is the last star StarsManager holds, that star is removed,
    /// otherwise it is added; both cases play the selection effect.
    /// </summary>
    void TryToSelect()
    {
        if (StarsManager.Instance.GetLastStar() == currentStar)
        {
            StarsManager.Instance.RemoveLast();
            currentStar.OnSelection();
        }
        else
        {
            StarsManager.Instance.AddStar(currentStar);
            currentStar.OnSelection();

        }
    }

    void CheckControllerNavigation()
    {
        // Vertical axis is negated before it is used as an offset.
        Vector2 input = new Vector2(GlobalInputs.Player.GetAxis("Horizontal movement"), -GlobalInputs.Player.GetAxis("Vertical movement"));
        float inputMagnitude = input.magnitude;
        float prevInputMagnitude = previousInput.magnitude;

        if (currentStar == null)
        {
            // With nothing hovered, the first registered star is hovered without needing stick
            // input.
            currentStar = stars[0];
            currentStar.OnRaycastHit();
        }
        else if (inputMagnitude > 0.5f && prevInputMagnitude < 0.5f)
        {
            // Runs only on the frame the stick crosses 0.5: previous (0.3, 0) then (0.8, 0) moves
            // once, and holding (0.8, 0) does not move again. The offset is applied in the current
            // star's local space, so its rotation and scale affect the target point.
            Vector3 point = currentStar.transform.TransformPoint(input);
            // Stars more than 1000 units from the target point are never chosen.
            float minDistance = 1000;
            Star newStar = null;
            for (int i = 0; i < stars.Count; i++)
            {
                float newPointDistance = Vector3.Distance(point, stars[i].transform.position);
                Vector3 dir1 = (stars[i].transform.position - currentStar.transform.position).normalized;
                Vector3 dir2 = (point - currentStar.transform.position).normalized;
                // Dot of unit vectors; 0.85 keeps only stars within about 32 degrees of the stick
                // direction, and among those the one nearest the target point wins.
                float dir = Vector3.Dot(dir1, dir2);

                if (stars[i] != currentStar && newPointDistance < minDistance && dir >= 0.85f)
                {
                    minDistance = newPointDistance;
                    newStar = stars[i];
                }
            }

            // If no star lies in that cone, the hover stays where it is.
            if (newStar)
            {
                currentStar.OnRaycastDontHit();
                currentStar = newStar;
                currentStar.OnRaycastHit();
            }
        }

        previousInput = input;
    }

    /// <summary>
    /// The first press starts a line and registers the star alone; later presses add the edge
    /// firstStar to currentStar and make the hovered star the new start, so successive presses
    /// chain edges.
    /// </summary>
    void PairSelection()
    {
        if (firstStar == null)
        {
            firstStar = currentStar;
            
            currentStar.OnSelection();
            StarsManager.Instance.AddLoneStar(currentStar);

            if (!TutorialManager.Instance.JoinStarsBool)
            {
                TutorialManager.Instance.ShowTutorialMessage(true, TutorialManager.Instance.JoinStarsText);
                TutorialManager.Instance.JoinStarsBool = true;
            }
        }
        else
        {
            StarsManager.Instance.AddStarPair(firstStar, currentStar);
            firstStar.OnDeselect();

            firstStar = currentStar;
            firstStar.OnSelection();

            if (!TutorialManager.Instance.DeselectStarBool && !NarrativeManager.Instance.starsLookedOnce)
            {
                TutorialManager.Instance.ShowTutorialMessage(true, TutorialManager.Instance.DeselectStarText);
                TutorialManager.Instance.DeselectStarBool = true;
            }
        }
    }

    /// <summary>
    /// Casts from the mouse position; on a miss it clears currentStar without calling
    /// OnRaycastDontHit.
    /// </summary>
    void CheckUnderViewMouse()
    {
        RaycastHit hit;
        if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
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
            {
                currentStar = null;
            }
        }
    }

    /// <summary>
    /// The hover changes only when a different star is hit; hitting the delete button or any other
    /// collider keeps the current hover, and only a full miss clears it.
    /// </summary>
    void CheckUnderView()
    {
        RaycastHit hit;
        if (Physics.Raycast(cam.ViewportPointToRay(new Vector2(0.5f, 0.5f)), out hit))
        {
            Star star = hit.collider.GetComponent<Star>();
            StarsDeleteButton deleteButton = hit.collider.GetComponent<StarsDeleteButton>();
            if (star != null)
            {
                if (star != currentStar)
                {
                    if (currentStar != null)
                        currentStar.OnRaycastDontHit();
                    currentStar = star;
                    currentStar.OnRaycastHit();
                }
            }
            else if (deleteButton != null) 
            {
                deleteButton.OnRaycastHit();
            }
        }
        else
        {
            if (currentStar != null)
            {
                currentStar.OnRaycastDontHit();
                currentStar = null;
            }
        }
    }

    /// <summary>
    /// Resets the look and hover of every registered star; firstStar and currentStar are left
    /// unchanged.
    /// </summary>
    public void DeselectStars()
    {
        foreach (Star star in stars)
        {
            star.OnDeselect();
            star.OnRaycastDontHit();
        }
    }
}
