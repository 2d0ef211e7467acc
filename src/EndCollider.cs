/*
 * On the first trigger entry, fades out over 4 seconds, then after 6 seconds freezes the
 * first-person player, shows the game logo and slides "battle" along local Z.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using DG.Tweening;

// effectively an extension of GameMaanger
public class EndCollider : MonoBehaviour
{
    private bool active = false;

    private void OnTriggerEnter(Collider other)
    {
        // The flag keeps later entries from restarting the sequence.
        if (!active)
        {
            GameManager.Instance.ActivateFade(true, 4f);
            Invoke("ShowLogo", 6f);
            
            active = true;
        }
    }

    private void ShowLogo()
    {
        FirstPersonController playerFPC = FindObjectOfType<FirstPersonController>();
        playerFPC.enabled = false;

        GameManager.Instance.ShowGameLogo();

        MoveBattle();
    }

    private void MoveBattle()
    {
        Transform b = GameObject.Find("battle").transform;

        // DOTween animates local Z to -100 over 15 seconds.
        b.DOLocalMoveZ(-100f, 15f);
    }    
}
