/*
 * Holds a voice clip, text colour and avatar sprite as Inspector data.
 */
using UnityEngine;

public class ActorVoice : MonoBehaviour
{
    public AudioClip voiceClip;
    public Color textColor;
    public Sprite avatar;
}
