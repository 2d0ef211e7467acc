/*
 * Holds the tutorial prompts and the single on-screen message label. Each prompt has four
 * inspector strings, English or Spanish crossed with keyboard or controller, and its Text property
 * picks one at read time from LanguageManager and GameSettings. Each matching Bool property is a
 * plain flag that callers such as trigger volumes set, so a prompt is acted on only once. Within
 * this class, ShowTutorialMessage is the only method that shows, hides or rewrites the label.
 * Other scripts reach everything through the static Instance, which is set in this component's
 * Awake.
 */
using Rewired.Integration.UnityUI;
using TMPro;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake and null before that Awake runs, so other scripts should
    /// not read Instance earlier.
    /// </summary>
    private static TutorialManager s_instance = null;

    /// <summary>
    /// Label shared by every prompt; within this class only ShowTutorialMessage touches it.
    /// </summary>
    public TextMeshProUGUI m_message;

    
    //MOVEMENT
    [SerializeField][TextArea(1, 3)]
    private string m_movementText_EN;
    /// <summary>
    /// The four strings of each prompt follow one naming pattern, _EN, _controller_EN, _ES and
    /// _controller_ES, which the matching Text property relies on. TextArea gives each string a
    /// one- to three-line box in the inspector.
    /// </summary>
    [SerializeField][TextArea(1, 3)]
    private string m_movementText_controller_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_movementText_ES;
    [SerializeField][TextArea(1, 3)]
    private string m_movementText_controller_ES;

    /// <summary>
    /// False until a caller sets MovementBool; nothing in this class resets it, so it keeps its
    /// value for this component's lifetime.
    /// </summary>
    private bool m_movementBool;


    // LOOK TO MOON
    [Space(30)]
    [SerializeField][TextArea(1, 3)]
    private string m_lookStarsText_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_lookStarsText_controller_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_lookStarsText_ES;
    [SerializeField][TextArea(1, 3)]
    private string m_lookStarsText_controller_ES;
    /// <summary>
    /// Like every prompt flag here, this value is only stored and returned by its property; what
    /// true means is decided by whoever sets and reads it.
    /// </summary>
    private bool m_lookStarsBool;


    //SELECT STAR
    [Space(30)]
    [SerializeField][TextArea(1, 3)]
    private string m_selectStarText_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_selectStarText_controller_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_selectStarText_ES;
    [SerializeField][TextArea(1, 3)]
    private string m_selectStarText_controller_ES;
    private bool m_selectStarBool;


    //JOIN STARS
    [Space(30)]
    [SerializeField][TextArea(1, 3)]
    private string m_joinStarsText_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_joinStarsText_controller_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_joinStarsText_ES;
    [SerializeField][TextArea(1, 3)]
    private string m_joinStarsText_controller_ES;
    private bool m_joinStarsBool;


    //DESELECT
    [Space(30)]
    [SerializeField][TextArea(1, 3)]
    private string m_deselectStarText_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_deselectStarText_controller_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_deselectStarText_ES;
    [SerializeField][TextArea(1, 3)]
    private string m_deselectStarText_controller_ES;
    private bool m_deselectStarBool;


    //DELETE
    [Space(30)]
    [SerializeField][TextArea(1, 3)]
    private string m_deleteStarText_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_deleteStarText_controller_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_deleteStarText_ES;
    [SerializeField][TextArea(1, 3)]
    private string m_deleteStarText_controller_ES;
    private bool m_deleteStarBool;


    //EXIT PLAYTIME
    [Space(30)]
    [SerializeField][TextArea(1, 3)]
    private string m_exitStarsText_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_exitStarsText_controller_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_exitStarsText_ES;
    [SerializeField][TextArea(1, 3)]
    private string m_exitStarsText_controller_ES;
    private bool m_exitStarsBool;


    //NPC
    [Space(30)]
    [SerializeField][TextArea(1, 3)]
    private string m_talkNPCText_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_talkNPCText_controller_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_talkNPCText_ES;
    [SerializeField][TextArea(1, 3)]
    private string m_talkNPCText_controller_ES;
    private bool m_talkNPCBool;


    //CONSTELLATION
    [Space(30)]
    [SerializeField][TextArea(1, 3)]
    private string m_constellationText_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_constellationText_controller_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_constellationText_ES;
    [SerializeField][TextArea(1, 3)]
    private string m_constellationText_controller_ES;
    private bool m_constellationBool;


    //ANSWER
    [Space(30)]
    [SerializeField][TextArea(1, 3)]
    private string m_answerText_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_answerText_controller_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_answerText_ES;
    [SerializeField][TextArea(1, 3)]
    private string m_answerText_controller_ES;
    private bool m_answerBool;
    

    //RITUAL
    [Space(30)]
    [SerializeField][TextArea(1, 3)]
    private string m_ritualText_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_ritualText_controller_EN;
    [SerializeField][TextArea(1, 3)]
    private string m_ritualText_ES;
    [SerializeField][TextArea(1, 3)]
    private string m_ritualText_controller_ES;
    private bool m_ritualBool;


    //PATCH
    [Space(30)]
    [SerializeField][TextArea(1, 3)]
    private string m_patchText;
    private bool m_patchBool;


    /// <summary>
    /// Read-only access; Awake is the only writer of s_instance.
    /// </summary>
    public static TutorialManager Instance
    {
        get
        {
            return s_instance;
        }
    }

    /// <summary>
    /// Picks the variant on every read: the English strings when the language is EN, the Spanish
    /// strings for any other value, and the controller string when a controller is connected. For
    /// example, language ES with a gamepad plugged in returns m_movementText_controller_ES.
    /// </summary>
    public string MovementText
    {
        get
        {
            if (LanguageManager.Instance.language == LANGUAGES.EN)
            {
                // Checked on every read rather than cached, so a controller plugged in between two
                // reads changes which string the next caller gets.
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_movementText_EN;
                }
                else
                {
                    return m_movementText_controller_EN;
                }
            }
            else
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_movementText_ES;
                }
                else
                {
                    return m_movementText_controller_ES;
                }
            }
        }
    }

    /// <summary>
    /// TutorialTrigger sets this when something leaves a movement trigger, and it skips hiding the
    /// message once the flag is true. Setting it does not show or hide anything by itself.
    /// </summary>
    public bool MovementBool
    {
        get
        {
            return m_movementBool;
        }
        set
        {
            m_movementBool = value;
        }
    }

    /// <summary>
    /// Same selection as MovementText. An empty inspector field yields an empty string, which
    /// ShowTutorialMessage would display as a blank but enabled label.
    /// </summary>
    public string LookStarsText
    {
        get
        {
            if (LanguageManager.Instance.language == LANGUAGES.EN)
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_lookStarsText_EN;
                }
                else
                {
                    return m_lookStarsText_controller_EN;
                }
            }
            else
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_lookStarsText_ES;
                }
                else
                {
                    return m_lookStarsText_controller_ES;
                }
            }
        }
    }

    public bool LookStarsBool
    {
        get
        {
            return m_lookStarsBool;
        }
        set
        {
            m_lookStarsBool = value;
        }
    }

    public string SelectStarText
    {
        get
        {
            if (LanguageManager.Instance.language == LANGUAGES.EN)
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_selectStarText_EN;
                }
                else
                {
                    return m_selectStarText_controller_EN;
                }
            }
            else
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_selectStarText_ES;
                }
                else
                {
                    return m_selectStarText_controller_ES;
                }
            }
        }
    }

    public bool SelectStarBool
    {
        get
        {
            return m_selectStarBool;
        }
        set
        {
            m_selectStarBool = value;
        }
    }

    public string JoinStarsText
    {
        get
        {
            if (LanguageManager.Instance.language == LANGUAGES.EN)
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_joinStarsText_EN;
                }
                else
                {
                    return m_joinStarsText_controller_EN;
                }
            }
            else
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_joinStarsText_ES;
                }
                else
                {
                    return m_joinStarsText_controller_ES;
                }
            }
        }
    }

    public bool JoinStarsBool
    {
        get
        {
            return m_joinStarsBool;
        }
        set
        {
            m_joinStarsBool = value;
        }
    }

    /// <summary>
    /// The branches test for EN first, so any language value other than EN, including a newly added
    /// one, falls into the Spanish strings.
    /// </summary>
    public string DeselectStarText
    {
        get
        {
            if (LanguageManager.Instance.language == LANGUAGES.EN)
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_deselectStarText_EN;
                }
                else
                {
                    return m_deselectStarText_controller_EN;
                }
            }
            else
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_deselectStarText_ES;
                }
                else
                {
                    return m_deselectStarText_controller_ES;
                }
            }
        }
    }

    public bool DeselectStarBool
    {
        get
        {
            return m_deselectStarBool;
        }
        set
        {
            m_deselectStarBool = value;
        }
    }

    /// <summary>
    /// Each Text getter does two singleton lookups per call, so LanguageManager and GameSettings
    /// must both exist before any prompt text is read.
    /// </summary>
    public string DeleteStarText
    {
        get
        {
            if (LanguageManager.Instance.language == LANGUAGES.EN)
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_deleteStarText_EN;
                }
                else
                {
                    return m_deleteStarText_controller_EN;
                }
            }
            else
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_deleteStarText_ES;
                }
                else
                {
                    return m_deleteStarText_controller_ES;
                }
            }
        }
    }

    public bool DeleteStarBool
    {
        get
        {
            return m_deleteStarBool;
        }
        set
        {
            m_deleteStarBool = value;
        }
    }

    public string ExitStarsText
    {
        get
        {
            if (LanguageManager.Instance.language == LANGUAGES.EN)
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_exitStarsText_EN;
                }
                else
                {
                    return m_exitStarsText_controller_EN;
                }
            }
            else
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_exitStarsText_ES;
                }
                else
                {
                    return m_exitStarsText_controller_ES;
                }
            }
        }
    }

    public bool ExitStarsBool
    {
        get
        {
            return m_exitStarsBool;
        }
        set
        {
            m_exitStarsBool = value;
        }
    }

    /// <summary>
    /// Read by TutorialTrigger when its npc option is on. The chosen string is copied into the
    /// label at that moment and is not refreshed if the language or controller changes afterwards.
    /// </summary>
    public string TalkNPCText
    {
        get
        {
            if (LanguageManager.Instance.language == LANGUAGES.EN)
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_talkNPCText_EN;
                }
                else
                {
                    return m_talkNPCText_controller_EN;
                }
            }
            else
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_talkNPCText_ES;
                }
                else
                {
                    return m_talkNPCText_controller_ES;
                }
            }
        }
    }

    /// <summary>
    /// TutorialTrigger reads this before showing the NPC prompt and sets it right after, so across
    /// all such triggers the prompt appears only on the first entry.
    /// </summary>
    public bool TalkNPCBool
    {
        get
        {
            return m_talkNPCBool;
        }
        set
        {
            m_talkNPCBool = value;
        }
    }

    public string ConstellationText
    {
        get
        {
            if (LanguageManager.Instance.language == LANGUAGES.EN)
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_constellationText_EN;
                }
                else
                {
                    return m_constellationText_controller_EN;
                }
            }
            else
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_constellationText_ES;
                }
                else
                {
                    return m_constellationText_controller_ES;
                }
            }
        }
    }

    public bool ConstellationBool
    {
        get
        {
            return m_constellationBool;
        }
        set
        {
            m_constellationBool = value;
        }
    }

    /// <summary>
    /// Worked case: language EN with no controller connected takes the first branch and returns
    /// m_answerText_EN.
    /// </summary>
    public string AnswerText
    {
        get
        {
            if (LanguageManager.Instance.language == LANGUAGES.EN)
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_answerText_EN;
                }
                else
                {
                    return m_answerText_controller_EN;
                }
            }
            else
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_answerText_ES;
                }
                else
                {
                    return m_answerText_controller_ES;
                }
            }
        }
    }

    public bool AnswerBool
    {
        get
        {
            return m_answerBool;
        }
        set
        {
            m_answerBool = value;
        }
    }

    public string RitualText
    {
        get
        {
            if (LanguageManager.Instance.language == LANGUAGES.EN)
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_ritualText_EN;
                }
                else
                {
                    return m_ritualText_controller_EN;
                }
            }
            else
            {
                if (!GameSettings.Instance.IsControllerConnected())
                {
                    return m_ritualText_ES;
                }
                else
                {
                    return m_ritualText_controller_ES;
                }
            }
        }
    }

    /// <summary>
    /// Named in lower case, unlike its sibling properties, so callers must write ritualBool.
    /// </summary>
    public bool ritualBool
    {
        get
        {
            return m_ritualBool;
        }
        set
        {
            m_ritualBool = value;
        }
    }

    /// <summary>
    /// A single string with no language or controller variants, returned exactly as typed in the
    /// inspector.
    /// </summary>
    public string PatchText
    {
        get
        {
            return m_patchText;
        }
    }

    /// <summary>
    /// Flag for the patch prompt, stored like the others and separate from PatchText.
    /// </summary>
    public bool PatchBool
    {
        get
        {
            return m_patchBool;
        }
        set
        {
            m_patchBool = value;
        }
    }

    /// <summary>
    /// A duplicate is queued for destruction but still runs ShowTutorialMessage on its own label,
    /// because Destroy takes effect at the end of the frame.
    /// </summary>
    void Awake()
    {
        if (s_instance == null)
        {
            s_instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        // Starts with the label disabled and empty, so no prompt is visible until a caller asks
        // for one.
        ShowTutorialMessage(false);
    }

    /// <summary>
    /// yes toggles the label's enabled state and message replaces its text in one call. Hiding with
    /// the default argument also clears the text, so ShowTutorialMessage(false) leaves an empty,
    /// disabled label.
    /// </summary>
    public void ShowTutorialMessage(bool yes, string message = "")
    {
        m_message.enabled = yes;
        m_message.text = message;
    }
}
