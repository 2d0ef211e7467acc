/*
 * Fades the attached Image's alpha from its current value to a target over a given number of
 * seconds, then always loads scene build index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BlackFadeMenu : MonoBehaviour
{
    public void StartFade(float target, float time)
    {
        StartCoroutine(Fade(target, time));
    }

    IEnumerator Fade(float target, float time)
    {
        float counter = 0;

        Image fadeImage = GetComponent<Image>();

        Color imageColor = fadeImage.color;
        float initialAlpha = imageColor.a;

        while (counter < time)
        {
            counter += Time.deltaTime;
            // On the last frame counter/time can pass 1, and Lerp clamps it so alpha lands exactly
            // on target; a time of zero skips the loop and loads at once.
            imageColor.a = Mathf.Lerp(initialAlpha, target, counter / time);
            fadeImage.color = imageColor;

            yield return null;
        }

        SceneManager.LoadScene(sceneBuildIndex: 1);
    }
}
