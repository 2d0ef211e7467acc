/*
 * Bonfire and tunnel-torch effects. Lighting the bonfire sets the animator's LIT flag, plays the
 * start clip once, and fades the loop to full volume over one second. Putting it out clears LIT,
 * stops the one-shot source, and fades the loop to silence.
 */
using UnityEngine;
using DG.Tweening;

public class SceneAnimations : MonoBehaviour
{
    public Animator bonfireAnimator;
    public Animator torchlightAnimator;
    public AudioSource bonefireAudioSource;
    public AudioSource bonefireLoop;

    public AudioClip bonefireStart;

    public static SceneAnimations Instance;

    private void Awake()
    {
        // No duplicate check: the last instance to wake wins.
        Instance = this;

        // The loop starts silent, so it is only heard once PlayBonfireOn fades it in.
        bonefireLoop.volume = 0;
    }

    public void PlayTunnelLight()
    {
        torchlightAnimator.SetTrigger("RUN");
    }

    public void PlayBonfireOn()
    {
        bonfireAnimator.SetBool("LIT", true);
        bonefireAudioSource.PlayOneShot(bonefireStart);

        DOTween.To(() => bonefireLoop.volume, x => bonefireLoop.volume = x, 1, 1);

    }
    public void PlayBonfireOff()
    {
        bonfireAnimator.SetBool("LIT", false);
        bonefireAudioSource.Stop();

        DOTween.To(() => bonefireLoop.volume, x => bonefireLoop.volume = x, 0, 1);

    }
}
