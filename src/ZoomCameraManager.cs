/*
 * Moves a CameraLerper between the first-person pose and the zoomed star view. Holding the back
 * input zooms out, and releasing it early zooms back in. The owner must call DoUpdate each frame,
 * which is skipped while the zoom-in coroutine runs. counter tracks how long the back input has
 * been held against maxCounter; reaching that limit hands control back to GameManager.
 */
using System.Collections;
using UnityEngine;

public class ZoomCameraManager : MonoBehaviour
{
    private float maxCounter = 0.6f;
    public bool isRitual;
    public CameraLerper lerper;
    public AnimationCurve zoomBackCurve;
    private float counter;
    private bool zooming;
    public SimplelMouseLook mouseLook;
    private bool zoomingOut;
    private bool wasZoomingOut;
    public bool forceBack;

    /// <summary>
    /// Copies the FPS camera pose into the lerper's origin, so the zoomed-out end of the lerp
    /// matches where the player was looking.
    /// </summary>
    public void Init(Camera fpsCamera)
    {
        lerper.origin.position = fpsCamera.transform.position;
        lerper.origin.rotation = fpsCamera.transform.rotation;

        lerper.gameObject.SetActive(true);

        Debug.Log("Zoom camera in position");
    }

    internal void Deactivate()
    {

        Debug.Log("Zoom camera deactivated");
        lerper.gameObject.SetActive(false);
    }

    public void DoUpdate()
    {
        if (zooming) return;

        if (!isRitual)
        {
            // Back means holding "Back UI" on a controller, any movement axis without one, or
            // forceBack.
            bool shouldGoBack = (GameSettings.Instance.IsControllerConnected() && GlobalInputs.Player.GetButton("Back UI") == true) || (GameSettings.Instance.IsControllerConnected() == false && (GlobalInputs.Player.GetAxis("Horizontal movement") != 0 || GlobalInputs.Player.GetAxis("Vertical movement") != 0)) || forceBack;
            if (TutorialManager.Instance.ExitStarsBool && !BoneLauncher.Instance.prophecyInCourse && shouldGoBack)
            {
                if (mouseLook && mouseLook.enabled) mouseLook.enabled = false;
                counter += Time.deltaTime;
                // As counter goes from 0 to maxCounter, the curve input falls from 1 to 0; after
                // 0.3 of the 0.6 s, the curve is sampled at 0.5.
                lerper.SetPosition(zoomBackCurve.Evaluate(1 - (counter / maxCounter)));

                if (counter > maxCounter)
                {
                    {
                        GameManager.Instance.OnBackedAwayFromTheStars();
                        BoneLauncher.Instance.active = false;
                        if (TutorialManager.Instance.ExitStarsBool)
                        {
                            TutorialManager.Instance.ShowTutorialMessage(false, "");
                        }
                        if (NarrativeManager.Instance.starsLookedOnce==false)
                        {
                                NarrativeManager.Instance.starsLookedOnce = true;
                            TutorialManager.Instance.ShowTutorialMessage(true, TutorialManager.Instance.AnswerText);
                        }
                    }
                }
            }
            else
            {
                if (counter > 0)
                {
                    // Zooms back in starting from the lerper's current position; a value of 0.7
                    // leaves 0.3 s of the 1 s lerp.
                    StartZoom(lerper.currentPos);
                }
                counter = 0;
            }
        }
        else //its ritual
        {
            bool shouldGoBack = (GameSettings.Instance.IsControllerConnected() && GlobalInputs.Player.GetButton("Back UI") == true) || (GameSettings.Instance.IsControllerConnected() == false && (GlobalInputs.Player.GetAxis("Horizontal movement") != 0 || GlobalInputs.Player.GetAxis("Vertical movement") != 0)) || forceBack;
     
            if (!BoneLauncher.Instance.prophecyInCourse && shouldGoBack)
            {
                // zoomingOut makes the zoom-out clip play once per hold; releasing the input
                // resets it.
                if (!zoomingOut)
                {
                    GameManager.Instance.zoomSource.PlayOneShot(GameManager.Instance.zoomOutClip);
                    zoomingOut = true;
                }
                if (mouseLook && mouseLook.enabled) mouseLook.enabled = false;
                counter += Time.deltaTime;
                lerper.SetPosition(zoomBackCurve.Evaluate(1 - (counter / maxCounter)));

                if (counter > maxCounter)
                {
                    {
                        GameManager.Instance.OnBackedAwayFromTheStars();
                        BoneLauncher.Instance.active = false;
                        forceBack = false;
                    }
                }

                if (!isRitual)
                {
                    GameManager.Instance.zoomSource.PlayOneShot(GameManager.Instance.zoomClip);
                }
            }
            else
            {
                if (counter > 0)
                {
                    StartZoom(lerper.currentPos);
                }
                counter = 0;
                zoomingOut = false;
            }


        }
    }

    internal void StartZoom(float counter = 0)
    {
        // zooming blocks DoUpdate until the coroutine finishes.
        zooming = true;
        Debug.Log("Starting zoom");
        StartCoroutine(LerpInSeconds(1, OnZoomFinished, counter));
    }

    IEnumerator LerpInSeconds(float seconds, System.Action callback = null, float counter = 0)
    {
        while (counter < seconds)
        {
            lerper.SetPosition(Mathf.Clamp(counter / seconds, 0, 1));
            yield return null;
            counter += Time.deltaTime;

        }
        // Forces the final position to exactly 1, because the loop exits after time passes without
        // setting it again.
        lerper.SetPosition(1);

        if (callback != null)
            callback();

        zooming = false;
        GrottoFunctions.MouseCursor.Instance.ResetSprite();
    }

    private void OnZoomFinished()
    {
        // Mouse look and star selection come back only when mouseLook is assigned; SelectStarBool
        // makes the select-star tutorial show once.
        if (mouseLook)
        {
            mouseLook.enabled = true;
            mouseLook.Init(mouseLook.mCamera);
            PlayerView.Instance.CanUseStars = true;
            if (!TutorialManager.Instance.SelectStarBool)
            {
                TutorialManager.Instance.ShowTutorialMessage(true, TutorialManager.Instance.SelectStarText);
                TutorialManager.Instance.SelectStarBool = true;
            }
        }

        BoneLauncher.Instance.active = true;
    }

}
