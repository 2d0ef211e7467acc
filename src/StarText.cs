/*
 * Plays a timed star reveal. Init restarts the coroutine, which swaps the distortion overlay icon
 * and shows the overlay, then refreshes reflection probes. It waits the given seconds or until
 * Enter, then after another half second lets the player use stars again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StarText : MonoBehaviour
{
    public Text text;
    public Image image;

    public Vector2 origin;
    public Vector2 destination;

    public RectTransform rectTransform;

    public AnimationCurve movementCurve;
    public AnimationCurve colorCurve;
 
    public void Init(string txt, float seconds, Sprite sprite)
    {
        StopAllCoroutines();
        StartCoroutine(TextAnimation(seconds,sprite));
    }

    IEnumerator TextAnimation(float seconds, Sprite sprite)
    {
        DistortionController.Instance.Hide(0, 0);
        yield return null;
        
        DistortionController.Instance.icon.sprite = sprite;

        DistortionController.Instance.Show(2f, 1.75f);
      
        MonoSingleton<ReflectionProbeManager>.Instance.UpdateAll();

        float elapsed = 0;
        float time = seconds;

        while (elapsed < time)
        {
            elapsed += Time.deltaTime;

            // Presses in the first 0.05 s are ignored; a later press jumps elapsed to the end, so
            // the loop exits on its next check.
            if (Input.GetButtonDown("Enter"))
            {
                if (elapsed > 0.05f)
                {
                    elapsed = time;
                }
            }
            yield return null;
        }

        yield return null;

        yield return new WaitForSeconds(0.5f);

        if (PlayerView.Instance)
        {
            PlayerView.Instance.CanUseStars = true;
        }
        yield return null;
    }
}
