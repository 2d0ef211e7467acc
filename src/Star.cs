using UnityEngine;
using GrottoFunctions;
using DG.Tweening;
using UnityEngine.EventSystems;

/// <summary>
/// This class will manage the change of the shine of each star in the sky
/// It will enable/disable their logic when they are created, and also, manage their selection logic.
/// </summary>
public class Star : MonoBehaviour
{
    /// <summary>
    /// Reference to the selected visual particles.
    /// In the editor we set each star to the particle system that will be displayed
    /// if selected.
    /// </summary>
    public ParticleSystem selectedParticles;

    [SerializeField]
    int m_index;

    /// <summary>
    /// Private reference to get the Sprite Renderer (basically to the color of the star).
    /// </summary>
    SpriteRenderer sprite
    {
        get { return GetComponentInChildren<SpriteRenderer>(); }
    }
    /// <summary>
    /// Original scale of the star. It is randomized at the beginning adding a nice procedural touch.
    /// </summary>
    Vector3 m_initialScale;

    Sequence s;

    public int Index
    {
        get
        {
            return m_index;
        }
    }

    /// <summary>
    /// Private bool indicating if the star has been selected.
    /// </summary>
    bool Selected;

    bool hovered;

    /// <summary>
    /// Public color to set the color when its not selected.
    /// This will proc the animation to interpolate to that color.
    /// </summary>
    public Color UnselectedColor;

    private void Start()
    {
        transform.localScale = Vector3.one * Random.Range(0.5f, 0.8f);
        m_initialScale = transform.localScale;

        PlayerView.Instance.stars.Add(this);
    }

    /// <summary>
    /// Start the animation to raycast hit
    /// </summary>
    public void OnRaycastHit()
    {
        if (PlayerView.Instance && PlayerView.Instance.CanUseStars)
        {
            hovered = true;
        }
        StarsManager.Instance.starsAudioSource.PlayOneShot(StarsManager.Instance.mouseOverStarClip);
        MouseCursor.Instance.AddOverlap(MouseCursor.MOUSE_OVERLAPS.STAR);
    }

    /// <summary>
    /// Start the animation to raycast dont hit
    /// </summary>
    public void OnRaycastDontHit()
    {
        hovered = false;
        MouseCursor.Instance.RemoveOverlap(MouseCursor.MOUSE_OVERLAPS.STAR);
    }

    /// <summary>
    /// Turn on the logic when the mouse enter the star collider
    /// </summary>
    public void OnMouseEnter()
    {
        if (GameManager.Instance.inputFsm.IsInState(GameManager.Instance.stStars) && !GameSettings.Instance.usingController)
        {

            if (PlayerView.Instance && PlayerView.Instance.CanUseStars)
            {
                hovered = true;
            }
            StarsManager.Instance.starsAudioSource.PlayOneShot(StarsManager.Instance.mouseOverStarClip);
            MouseCursor.Instance.AddOverlap(MouseCursor.MOUSE_OVERLAPS.STAR);
        }
    }

    /// <summary>
    /// Turn off the logic when the mouse exits of the star collider
    /// </summary>
    public void OnMouseExit()
    {
        hovered = false;
        MouseCursor.Instance.RemoveOverlap(MouseCursor.MOUSE_OVERLAPS.STAR);
    }

    /// <summary>
    /// Turn off the logic when the player deselect the star.
    /// </summary>
    public void OnDeselect()
    {
        selectedParticles.Stop();
        Selected = false;
        hovered = false;
        StarsManager.Instance.CheckStarForRemove(this);
    }

    ///// <summary>
    ///// Turn on the logic when the player selects the star.
    ///// </summary>
    public void OnSelection()
    {
        if (PlayerView.Instance && PlayerView.Instance.CanUseStars)
        {
            hovered = true;
        }
        StarsManager.Instance.starsAudioSource.PlayOneShot(StarsManager.Instance.mouseOverStarClip);
        Selected = true;
        selectedParticles.Play();
    }

    /// <summary>
    /// This function will update the star interpolating between different shine and colors, depending of the PlayerView currentStar.
    /// </summary>
    void Update()
    {

        if (Selected)
        {
            sprite.transform.localScale = Vector3.Lerp(sprite.transform.localScale, (Vector3.one + Mathf.Sin(Time.time * 5f) * Vector3.one * 0.25f), Time.deltaTime * 5f);
            sprite.color = Color.Lerp(sprite.color, Color.white, Time.deltaTime * 3f);
        }
        else
        {
            if (hovered)
            {
                sprite.transform.localScale = Vector3.Lerp(sprite.transform.localScale, Vector3.one * 1.5f, Time.deltaTime * 10f);
                sprite.color = Color.Lerp(sprite.color, Color.white, Time.deltaTime * 10f);

                if (this != PlayerView.Instance.currentStar)
                {
                    hovered = false;
                }
            }
            else
            {
                
                sprite.transform.localScale = Vector3.Lerp(sprite.transform.localScale, (Vector3.one + Mathf.Sin(Time.time * 5f) * Vector3.one * 0.05f), Time.deltaTime * 10f);
                sprite.color = Color.Lerp(sprite.color, UnselectedColor, Time.deltaTime * 10f);
            }
        }
    }
}
