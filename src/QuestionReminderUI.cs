/*
 * Shows the waiting character's question as a quote, with their avatar. Reminder input is read
 * only while a character waits, canShow holds, the input state is FPS or stars, and the game is
 * not paused. In any other state the avatar and the reminder are both hidden. The reminder's
 * AnimatedUI targetTime doubles as the open/closed state: at 0 the avatar shrinks to half size and
 * the input prompts grow, otherwise the reverse.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class QuestionReminderUI : MonoBehaviour
{
    /// <summary>
    /// Singleton. A later duplicate destroys its whole GameObject.
    /// </summary>
    public static QuestionReminderUI Instance;
    public TextMeshProUGUI questionReminder;
    public Image avatarImage;
    public AnimatedUI avatarAnimation;
    /// <summary>
    /// Set through Activate by QuestionReminderTrigger.
    /// </summary>
    public bool active;

    public Image keyboard;
    public Image gamepad;
    public bool canShow = true;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (NarrativeManager.Instance.CharacterWaiting && canShow)
        {
            if (GameManager.Instance.inputFsm.IsInState(GameManager.Instance.stFps)
                || GameManager.Instance.inputFsm.IsInState(GameManager.Instance.stStars))
            {
                if (!GameManager.Instance.gamePaused)
                {
                    if (GlobalInputs.Player.GetButtonDown("Reminder"))
                    {
                        SetReminderText();
                        ShowReminder();
                        // The avatar is shown here only when not active, because the active branch
                        // below already shows it every frame.
                        if (!active)
                            ShowAvatar();

                    }

                    if (GlobalInputs.Player.GetButtonUp("Reminder"))
                    {
                        HideReminder();
                    }

                    // While active, ShowAvatar runs every frame and re-reads the sprite. Outside a
                    // trigger, the avatar hides as soon as Reminder is not held, and that also
                    // hides the reminder.
                    if (active)
                        ShowAvatar();
                    // It is not being used anymore
                    else if(!GlobalInputs.Player.GetButton("Reminder"))
                        HideAvatar();
                }
            }
            else
            {
                HideAvatar();
            }
        }
        else
        {
            HideAvatar();
        }

        // Scales ease at a rate of 10 × deltaTime. Closed: avatar at 0.5, prompts at 1. Open:
        // avatar at 1, prompts at 0.
        if (questionReminder.GetComponent<AnimatedUI>().targetTime == 0)
        {
            avatarImage.GetComponent<RectTransform>().localScale = Vector3.Lerp(avatarImage.GetComponent<RectTransform>().localScale, Vector3.one * 0.5f, Time.deltaTime * 10.0f);
            gamepad.GetComponent<RectTransform>().localScale = Vector3.Lerp(gamepad.GetComponent<RectTransform>().localScale, Vector3.one, Time.deltaTime * 10.0f);
            keyboard.GetComponent<RectTransform>().localScale = Vector3.Lerp(keyboard.GetComponent<RectTransform>().localScale, Vector3.one, Time.deltaTime * 10.0f);
        }
        else
        {
            avatarImage.GetComponent<RectTransform>().localScale = Vector3.Lerp(avatarImage.GetComponent<RectTransform>().localScale, Vector3.one, Time.deltaTime * 10.0f);
            gamepad.GetComponent<RectTransform>().localScale = Vector3.Lerp(gamepad.GetComponent<RectTransform>().localScale, Vector3.zero, Time.deltaTime * 10.0f);
            keyboard.GetComponent<RectTransform>().localScale = Vector3.Lerp(keyboard.GetComponent<RectTransform>().localScale, Vector3.zero, Time.deltaTime * 10.0f);
        }

        // At most one prompt icon is enabled, matching the controller setting, and only while
        // active.
        gamepad.enabled = GameSettings.Instance.usingController && active;

        keyboard.enabled = !GameSettings.Instance.usingController && active;


    }

    public void ShowReminder()
    {
        questionReminder.GetComponent<AnimatedUI>().targetTime = 1.0f;
    }

    public void HideReminder()
    {
        questionReminder.GetComponent<AnimatedUI>().targetTime = 0.0f;
    }

    public void SetReminderText()
    {
        // Need to set 2 components of questionReminder, text and color
        questionReminder.color = FindObjectOfType<NarrativeCharacter>().graphicsPivot.GetComponentInChildren<ActorVoice>().textColor;
        questionReminder.text = "\"" + NarrativeManager.Instance.GetQuestionReminder() + "\"";
    }

    public void ShowAvatar()
    {
        // Need to edit questionReminder actor avatar
        avatarImage.sprite = FindObjectOfType<NarrativeCharacter>().graphicsPivot.GetComponentInChildren<ActorVoice>().avatar;
        avatarAnimation.targetTime = 1.0f;
    }

    /// <summary>
    /// Hiding the avatar always hides the reminder too.
    /// </summary>
    public void HideAvatar()
    {
        avatarAnimation.targetTime = 0.0f;
        HideReminder();
    }

    public void Activate(bool yes)
    {
        active = yes;
    }
}
