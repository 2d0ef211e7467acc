/*
 * Holds the narrative run state: a working copy of the event list, the current event, cursors into
 * its text and answer lines, and three bonus scores. Events are picked by GameManager.turnsDone,
 * while choices and interpretations grow the list by inserting or appending events.
 * NarrativeCharacter reads lines through TextRemaining/NextTextInEvent and
 * AnswerRemaining/NextAnswerInEvent. The bonus totals decide both the nexus text and the final
 * event.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls all narrative events during the main minigame
/// </summary>
public class NarrativeManager : MonoBehaviour {

	/// <summary>
	/// Singleton set in Awake, so other components can use it from Start onward.
	/// </summary>
	public static NarrativeManager Instance;

    [Header("TEST ONLY")]
    public ScriptableEvent testEvent;
    public ScriptableEventList testList;

    public List<ScriptableEvent> currentList = null;

    public ScriptableEvent currentEvent;
	public int m_interpretationValue = 0;

	public int eventIndex = 0;
	public int internalTextIndex = 0;
	public int internalAnswerIndex = 0;

	public bool starsLookedOnce = false;

    public bool CharacterWaiting
    {
        get { return m_characterWaiting; }
        set { m_characterWaiting = value; }
    }

    private bool m_characterWaiting = false;

    [Space(10)]
    [SerializeField]
    int m_chiefBonus;
    [SerializeField]
    int m_warriorBonus;
    [SerializeField]
    int m_townBonus;

    public int ChiefBonus { get { return m_chiefBonus; } }
    public int WarriorBonus { get { return m_warriorBonus; } }
    public int TownBonus { get { return m_townBonus; } }

    [Space(10)]
    public ScriptableEvent firstAdvice;
    public ScriptableEvent secondAdvice;
    public ScriptableEvent thirdAdvice;

	public ScriptableEvent chiefFinalEvent;
	public ScriptableEvent townFinalEvent;
	public ScriptableEvent warriorFinalEvent;

    public CameraFacingBillboard canvasText;

    [Space(10)]
    [SerializeField]
    private Text m_chiefScoreText;
    [SerializeField]
    private Text m_warriorScoreText;
    [SerializeField]
    private Text m_townScoreText;

    public delegate void NarrativeEventDelegate(ScriptableEvent ev, string txt);
    public event NarrativeEventDelegate OnEventLoaded;

    void Awake () {
		Instance = this;

		// A copy, so inserted and appended events don't change the list asset.
		currentList = new List<ScriptableEvent>(testList.eventList);
	}

	ScriptableEvent LoadEvent(ScriptableEvent e)
    {
        currentEvent = e;
        return e;
    }

    void Start()
    {
        Init();
    }

    void Init()
    {
        currentEvent = testList.eventList[0];
    }
    public ScriptableEvent FirstEvent()
    {
        return LoadEvent(currentList[GameManager.Instance.turnsDone]);
    }

	public ScriptableEvent NextEvent()
	{
		// eventIndex only positions InsertEvent; the loaded event is picked by turnsDone, and null
		// means the list is exhausted.
		eventIndex++;
		internalTextIndex = 0;
		internalAnswerIndex = 0;

		if (GameManager.Instance.turnsDone < currentList.Count)
			return LoadEvent (currentList [GameManager.Instance.turnsDone]);
		else {
			Debug.Log ("<color=red> FINAL EVENT LOADED </color>");

			return null;
		}

	}

	public ScriptableEvent GetFinalEvent()
	{
		GameManager.Instance.finalEventTriggered = true;

		// Chief must beat both others strictly; otherwise town wins only if strictly above
		// warrior. So chief 3, town 3, warrior 1 gives town, and town equal to warrior gives
		// warrior. The resource path is Events/<language>/final/final_<track>_<language>.
		if (m_chiefBonus > m_townBonus && m_chiefBonus > m_warriorBonus)
			return Resources.Load<ScriptableEvent>("Events/"+LanguageManager.Instance.language.ToString()+"/final/"+"final_chief_"+LanguageManager.Instance.language.ToString());
		else if (m_townBonus > m_warriorBonus)
			return Resources.Load<ScriptableEvent>("Events/"+LanguageManager.Instance.language.ToString()+"/final/"+"final_town_"+LanguageManager.Instance.language.ToString());
		else
			return Resources.Load<ScriptableEvent>("Events/"+LanguageManager.Instance.language.ToString()+"/final/"+"final_warrior_"+LanguageManager.Instance.language.ToString());
	}

	public bool ExistNextEvent() {
		if (GameManager.Instance.turnsDone < currentList.Count) {
			return true;
		}
		else
			return false;
	}

	public string GetGoodbye()
	{
		return null;
	}

	public string NextTextInEvent()
	{
		internalTextIndex++;
		return currentEvent.text [internalTextIndex];
	}

	public string NextAnswerInEvent()
	{
		internalAnswerIndex++;
		return GetCurrentEventAnswer().response [internalAnswerIndex];
	}


    public bool TextRemaining()
	{
		// True while a next line exists: with 3 lines at index 1, 2 < 3 is true; at index 2 it is
		// false.
		return (internalTextIndex+1 < currentEvent.text.Count);
	}

	public bool AnswerRemaining()
	{
		// Nexus events short-circuit to false before any lookup. Otherwise a combo must be
		// equipped with a matching entry, or GetCurrentEventAnswer returns null and .response
		// throws.
		return (!currentEvent.isNexus && internalAnswerIndex+1 < GetCurrentEventAnswer().response.Length);
	}

    void InsertEvent(ScriptableEvent e, int delay) {
        // Places e delay slots after eventIndex; List.Insert throws if that index is past the end
        // of the list.
        currentList.Insert(eventIndex + delay, e);
    }

	public void SolveChoice(EventChoice choice)
	{
		Debug.Log (">" + choice.text);
		Debug.Log (choice.response);

        if (choice.condition.EvaluateCondition())
        {
            Debug.Log("Success!");
			if (choice.successEvent != null) {
				InsertEvent (choice.successEvent, choice.turnsDelay);
				Debug.Log (string.Format ("Inserting {0} in {1} turns", choice.successEvent.name, choice.turnsDelay));
			}
        }
        else
        {
            Debug.Log("Fail!");
			if(choice.failEvent != null) {
				Debug.Log (string.Format ("Inserting {0} in {1} turns", choice.failEvent.name, choice.turnsDelay));
				InsertEvent (choice.failEvent, choice.turnsDelay);
			}
        }
    }

	internal string GetTextBeforeChoice()
	{
		return currentEvent.text [currentEvent.text.Count - 1];
	}

	internal EventAnswer GetCurrentEventAnswer()
	{
		// List.Find returns null when no answer matches the equipped combo.
		return currentEvent.m_eventAnswers.Find (x => x.combo.Equals(StarsManager.Instance.currentCombo.combo));
	}

    internal string GetTextFromInterpretation()
    {
		// Nexus events skip bonuses and pick a text: chief only if strictly highest, otherwise
		// warrior if above town, else town. So warrior 2 and town 2 give town.
		if (!currentEvent.isNexus) {
			// Unlocked events are appended only if not already present, and the bonus goes to at
			// most one track, so calling this twice for one answer adds the bonus twice.
			EventAnswer ea = currentEvent.m_eventAnswers.Find (x => x.combo.Equals (StarsManager.Instance.currentCombo.combo));


			foreach (var elem in ea.unlockedEvents) {
				if (!currentList.Contains (elem))
					currentList.Add (elem);
			}

			if (ea.bonus.type.Equals (BONUS.CHIEF))
				m_chiefBonus += ea.bonus.quantity;
			else if (ea.bonus.type.Equals (BONUS.WARRIOR))
				m_warriorBonus += ea.bonus.quantity;
			else if (ea.bonus.type.Equals (BONUS.TOWN))
				m_townBonus += ea.bonus.quantity;

			UpdateScoreDebug ();

			// internalAnswerIndex is 0 after NextEvent, so this returns the first response line;
			// NextAnswerInEvent continues from 1.
			return ea.response [internalAnswerIndex];
		} else {
			//HERE WE SHOW THE NEXT EVENT ACCORDING TO THE HIGHEST BONUS FROM THE SKILLS.
			if (m_chiefBonus > m_warriorBonus && m_chiefBonus > m_townBonus)
				return currentEvent.chiefNexus;
			else if (m_warriorBonus > m_townBonus)
				return currentEvent.warriorNexus;
			else
				return currentEvent.townNexus;
			
		}
    }

    public string GetQuestionReminder()
    {
        return currentEvent.m_questionReminder;
    }

    void UpdateScoreDebug() {
        m_chiefScoreText.text = m_chiefBonus.ToString();
        m_warriorScoreText.text = m_warriorBonus.ToString();
        m_townScoreText.text = m_townBonus.ToString();
    }

	public void ValueInterpretation(CombinationRule cr)
	{
	}

	public void SetInterpretationValue(int value)
	{
		m_interpretationValue = value;
	}

	public void UpdateCurrentListLanguage()
	{
		currentList = LanguageManager.Instance.ChangeEventsListLanguage (currentList);
	}
}
