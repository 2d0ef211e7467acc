/*
 * A sprite button active in star mode that wipes the drawn constellation when the Interaction
 * button is pressed while the cursor is over it. Unity's mouse enter and exit callbacks track
 * hover. Update reads GameManager's input state each frame to tint the sprite and to show the
 * controller prompt.
 */
using UnityEngine;
using DG.Tweening;

public class StarsDeleteButton : MonoBehaviour
{

    public ParticleSystem selectedParticles;

    public GameObject xButton;

    [SerializeField]
    private int m_index;
    Vector3 m_initialScale;

    Sequence s;
    bool Selected = false, hovered = false;

    public Sprite normalSprite, hoveredSprite;

    /// <summary>
    /// Searches this object and its children on every access; Update tints through it, while hover
    /// swaps the sprite on this object's own SpriteRenderer.
    /// </summary>
    SpriteRenderer sprite { get { return GetComponentInChildren<SpriteRenderer>(); } }

    public Color UnselectedColor;

    void Start()
    {

    }

    void Update()
    {

        if (GameManager.Instance.inputFsm.IsInState(GameManager.Instance.stStars))
        {
                sprite.color = Color.gray;
            // Clearing needs star mode, an unpaused game, and a prior OnMouseEnter that set
            // hovered.
            if (GlobalInputs.Player.GetButtonDown("Interaction") && GameManager.Instance.gamePaused == false && hovered)
            {
                OnSelection();
            }
        }
        else
        {
            sprite.color = Color.black;
        }
        xButton.SetActive(GameManager.Instance.inputFsm.IsInState(GameManager.Instance.stStars) && GameSettings.Instance.IsControllerConnected());
    }

    

    public int Index
    {
        get
        {
            return m_index;
        }
    }

    
    public void OnRaycastHit()
    {
       
    }

    public void OnMouseEnter()
    {
        if (GameManager.Instance.inputFsm.IsInState(GameManager.Instance.stStars) && GameManager.Instance.gamePaused == false)
        {

            GetComponent<SpriteRenderer>().sprite = hoveredSprite;

            this.hovered = true;
        }
    }

    public void OnMouseExit()
    {
        GetComponent<SpriteRenderer>().sprite = normalSprite;
        hovered = false;
    }

    public void OnDeselect()
    {
        Selected = false;
    }

    public void OnSelection()
    {
        StarsManager.Instance.CleanSky();
        StarsManager.Instance.starsAudioSource.PlayOneShot(StarsManager.Instance.deleteConstelationClip);
    }
}
