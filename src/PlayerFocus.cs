/*
 * Drives the first-person player's gaze every frame. A ray from the centre of the screen decides
 * what the Interaction button does: start a talk with an NPC, start one with the face, or advance
 * the current conversation. The same ray also decides whether the painting description is shown
 * and which cursor overlap flags are set. Post-processing strength follows the distance to the
 * face: a drunk blend, a swaying twirl, and a chromatic aberration that eases toward 0.4.
 * CheckPlayerFocus and CheckPlayerFocusFlags repeat the same ray tests and thresholds, so a change
 * to one should be mirrored in the other.
 */
using Rewired;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using DG.Tweening;

public class PlayerFocus : MonoBehaviour
{
    /// <summary>
    /// Camera whose viewport centre is the origin of every gaze ray.
    /// </summary>
    public Camera mCamera;
    /// <summary>
    /// Reach of the Fire and NPC rays; the face ray reaches four times this far.
    /// </summary>
    public float conversationDistance = 10.0f;
    /// <summary>
    /// Reach of the Library-layer ray in CheckPlayerView.
    /// </summary>
    public float wallDistance = 10.0f;

    /// <summary>
    /// Its forward is compared with the player's forward in LookingCanvasenough.
    /// </summary>
    public Transform characterCanvasTransform;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Input is ignored while paused. Outside a conversation a press tries to start one from
        // what is in view; inside a conversation each press advances exactly one line.
        if (GlobalInputs.Player.GetButtonDown("Interaction")
            && !GameManager.Instance.gamePaused)
        {
            if (!GameManager.Instance.conversationMode)
            {
                CheckPlayerFocus();
            }
            // One conversation line per input
            else
            {
                NextConversationInput();
            }
        }

        // View, cursor flags and effects are refreshed every frame, with or without input.
        CheckPlayerView();

        CheckPlayerFocusFlags();

        // Calculate drunkEffect factor
        float distanceToFace = Vector3.Distance(transform.position, FaceManager.Instance.transform.position);
        // The linear map is not clamped: 25 units gives 0.4 and 50 gives 0.8. Beyond 50 the value
        // keeps rising, and only SetDrunkEffect's clamp stops it at 1.
        float drunkFactor = AuxFunctions.MapInRange(distanceToFace, 0.0f, 50.0f, 0.0f, 0.8f);

        // Calculate player position factor
        distanceToFace = Mathf.Clamp(30.0f - distanceToFace, 0.0f, 30.0f);
        // This measures closeness, not distance: at 10 units away, 30 - 10 = 20 maps to 1.0. At 30
        // units or more the factor is 0, and at the face itself it reaches 1.5.
        float playerTowardFaceFactor = AuxFunctions.MapInRange(distanceToFace, 0.0f, 30.0f, 0.0f, 1.5f);

        SetDrunkEffect(drunkFactor);
        // Multiplying by sin(time) swings the twirl target between plus and minus the factor,
        // about once every 6.28 seconds.
        SetTwirlEffect(playerTowardFaceFactor * Mathf.Sin(Time.time));
        SetChromaticAberration();
    }

    /// <summary>
    /// Each frame that the Library-layer ray hits, the painting's OnPlayerView runs and both the
    /// description and its outline are shown. A miss hides both, so they track the gaze. The hit
    /// collider is expected to carry a LibraryPainting.
    /// </summary>
    private void CheckPlayerView()
    {
        RaycastHit hit;
        // Bit mask that selects only the Library layer.
        int layerMask = 1 << LayerMask.NameToLayer("Library");
        Ray ray = mCamera.ViewportPointToRay(new Vector2(0.5f, 0.5f));
        if (Physics.Raycast(ray, out hit, wallDistance, layerMask))
        {
            Debug.Log("Seeing something");
            hit.collider.gameObject.GetComponent<LibraryPainting>().OnPlayerView();
            LibaryPaintingManager.Instance.ConstellationDescription.GetComponent<ConstellationDescription>().Activate(true);
            LibaryPaintingManager.Instance.ConstellationDescriptionOutline.GetComponent<ConstellationDescription>().Activate(true);
        }
        else
        {
            LibaryPaintingManager.Instance.ConstellationDescription.GetComponent<ConstellationDescription>().Activate(false);
            LibaryPaintingManager.Instance.ConstellationDescriptionOutline.GetComponent<ConstellationDescription>().Activate(false);
        }
    }

    /// <summary>
    /// Any Fire-layer hit within reach blocks interaction entirely. An NPC hit only starts a
    /// conversation when the player is more than 4 units from the character spawn point. Failing
    /// that, while the face is active, a face hit within four times the reach counts only when the
    /// player is more than 8 units from the face and looking against dotOrigin's forward.
    /// </summary>
    private void CheckPlayerFocus()
    {
        Ray ray = mCamera.ViewportPointToRay(new Vector2(0.5f, 0.5f));

        // Check nothing between player and npc
        if (!Physics.Raycast(ray, conversationDistance, 1 << LayerMask.NameToLayer("Fire")))
        {
            // NPC Check
            if (Physics.Raycast(ray, conversationDistance, 1 << LayerMask.NameToLayer("NPC")))
            {
                if (Vector3.Distance(transform.position, CharacterSpawnPoint.Instance.transform.position) > 4.0f)
                {
                    GameManager.Instance.OnConversationInput();

                }
            }
            // Face check
            else if (FaceManager.Instance.active && Physics.Raycast(ray, conversationDistance * 4.0f, 1 << LayerMask.NameToLayer("Face")))
            {
                // A dot of -1 means facing exactly opposite dotOrigin.forward. Below -0.98 leaves
                // about 11.5 degrees of tolerance.
                float dot = Vector3.Dot(this.transform.forward, FaceManager.Instance.dotOrigin.forward);
                if (Vector3.Distance(transform.position, FaceManager.Instance.transform.position) > 8.0f && dot < -0.98f)
                {
                    FaceManager.Instance.OnFaceInteracted();
                }
            }
        }
    }

    /// <summary>
    /// Applies the same tests as CheckPlayerFocus, but sets or clears the NPC and FACE cursor
    /// overlaps instead of acting. This lets the cursor show what Interaction would do. In every
    /// branch that runs, at most one of the two flags is left set.
    /// </summary>
    private void CheckPlayerFocusFlags()
    {
        Ray ray = mCamera.ViewportPointToRay(new Vector2(0.5f, 0.5f));

        // Check nothing between player and npc
        if (!Physics.Raycast(ray, conversationDistance, 1 << LayerMask.NameToLayer("Fire")))
        {
            // NPC Check
            if (Physics.Raycast(ray, conversationDistance, 1 << LayerMask.NameToLayer("NPC")))
            {
                if (Vector3.Distance(transform.position, CharacterSpawnPoint.Instance.transform.position) > 4.0f)
                {
                    GrottoFunctions.MouseCursor.Instance.AddOverlap(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.NPC);

                }
                else
                {
                    GrottoFunctions.MouseCursor.Instance.RemoveOverlap(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.NPC);
                }

                // Looking at an NPC always clears the FACE overlap.
                GrottoFunctions.MouseCursor.Instance.RemoveOverlap(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.FACE);

            }
            // Face check
            else if (FaceManager.Instance.active && Physics.Raycast(ray, conversationDistance * 4.0f, 1 << LayerMask.NameToLayer("Face")))
            {
                float dot = Vector3.Dot(this.transform.forward, FaceManager.Instance.dotOrigin.forward);
                if (Vector3.Distance(transform.position, FaceManager.Instance.transform.position) > 8.0f && dot < -0.98f)
                {
                    GrottoFunctions.MouseCursor.Instance.AddOverlap(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.FACE);
                    GrottoFunctions.MouseCursor.Instance.RemoveOverlap(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.NPC);
                }
                else
                {
                    GrottoFunctions.MouseCursor.Instance.RemoveOverlap(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.NPC);
                    GrottoFunctions.MouseCursor.Instance.RemoveOverlap(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.FACE);
                }
            }
            else
            {
                GrottoFunctions.MouseCursor.Instance.RemoveOverlap(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.NPC);
                GrottoFunctions.MouseCursor.Instance.RemoveOverlap(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.FACE);
            }
        }
        else
        {
            GrottoFunctions.MouseCursor.Instance.RemoveOverlap(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.NPC);
            GrottoFunctions.MouseCursor.Instance.RemoveOverlap(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.FACE);
        }
    }

    /// <summary>
    /// A running conversation advances through the same GameManager entry point that starts one.
    /// </summary>
    private void NextConversationInput()
    {
        GameManager.Instance.OnConversationInput();
    }

    /// <summary>
    /// Each call moves the strength a fraction of the way to the target, about 4 × deltaTime of the
    /// gap; at 60 fps that is roughly 6.7 percent per frame. While the face is active with
    /// finalTwirl set, this method leaves the value untouched, so SetTwirlDisappear can drive it
    /// without being pulled back.
    /// </summary>
    public void SetTwirlEffect(float value)
    {
        TwirlFX twirl;
        if (FindObjectOfType<PostProcessVolume>().profile.TryGetSettings(out twirl))
        {
            if (FaceManager.Instance.active && !FaceManager.Instance.finalTwirl)
                twirl.TwirlStrength.value = Mathf.Lerp(twirl.TwirlStrength.value, value, Time.deltaTime * 4.0f);
            else if (!FaceManager.Instance.active)
                twirl.TwirlStrength.value = Mathf.Lerp(twirl.TwirlStrength.value, 0.0f, Time.deltaTime * 2.0f);
        }
    }

    public void SetChromaticAberration()
    {
        ChromaticAberration chromaticAberration;
        if (FindObjectOfType<PostProcessVolume>().profile.TryGetSettings(out chromaticAberration))
        {
            // Called from Update every frame, so the intensity settles near 0.4.
            chromaticAberration.intensity.value = Mathf.Lerp(chromaticAberration.intensity.value, 0.4f, Time.deltaTime * 2.0f);
        }
    }

    /// <summary>
    /// Same easing as SetTwirlEffect, with no face conditions. It only approaches the target if it
    /// is called every frame.
    /// </summary>
    public void SetTwirlDisappear(float value)
    {
        TwirlFX twirl;
        if (FindObjectOfType<PostProcessVolume>().profile.TryGetSettings(out twirl))
        {
            twirl.TwirlStrength.value = Mathf.Lerp(twirl.TwirlStrength.value, value, Time.deltaTime * 4.0f);
        }
    }

    /// <summary>
    /// Unlike the per-frame setters, this starts one DOTween tween from the current strength to
    /// value over time seconds. Each call starts a new tween.
    /// </summary>
    public void SetSuctionFX(float value, float time = 1.0f)
    {
        SuctionFX suction;
        if (FindObjectOfType<PostProcessVolume>().profile.TryGetSettings(out suction))
        {
            DOTween.To(() => suction.SuctionStrength.value, x => suction.SuctionStrength.value = x, value, time);
        }
    }

    public void SetDrunkEffect(float value)
    {
        DrunkFX drunk;
        if (FindObjectOfType<PostProcessVolume>().profile.TryGetSettings(out drunk))
        {
            // While the face is active, the blend follows the distance factor directly, clamped to
            // 0..1. Otherwise it eases toward a full blend of 1.
            if (FaceManager.Instance.active)
                drunk.blend.value = Mathf.Clamp01(value);
            else
                drunk.blend.value = Mathf.Lerp(drunk.blend.value, 1.0f, Time.deltaTime);
        }

    }

    /// <summary>
    /// True when the player's forward is within about 37 degrees of the opposite of the canvas
    /// forward (acos 0.8 ≈ 36.9°).
    /// </summary>
    public bool LookingCanvasenough()
    {
        return (Vector3.Dot(transform.forward, characterCanvasTransform.forward) < -0.8f);
    }
}

public static class AuxFunctions
{
    /// <summary>
    /// Linear remap of s from [a1, a2] to [b1, b2] with no clamping, so inputs outside the range
    /// extrapolate. Equal a1 and a2 divide by zero. Example: s = 25 mapped from 0..50 to 0..0.8
    /// gives 0 + 25 × 0.8 / 50 = 0.4.
    /// </summary>
    public static float MapInRange(float s, float a1, float a2, float b1, float b2)
    {
        return b1 + (s - a1) * (b2 - b1) / (a2 - a1);
    }

}
