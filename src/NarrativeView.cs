/*
 * Runs a typewriter text box with two choice buttons, driven by a NARRATIVE_STATES value that
 * Update checks each frame. Text arrives through NarrativeManager.OnEventLoaded or a chosen
 * EventChoice's response. ChangeToWriting blanks the text to spaces, FillText reveals it one
 * character per delay, and a callback then moves to the next state. A button click sends its
 * choice to NarrativeManager.SolveChoice, hides and detaches the buttons, and types the response.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public enum NARRATIVE_STATES
{
    IDLE,
    WRITING,
    WAITING_CHOICE,
    WAITING_CLICK,
    BLOCK
}

public class NarrativeView : MonoBehaviour
{
    public NARRATIVE_STATES state;
    public Text uiText;
    string nextText;
    /// <summary>
    /// Passed to WaitForSeconds once per character, so it is a delay: 0.02 gives about 50
    /// characters per second.
    /// </summary>
    public float charsPerSecond = .02f;

    //Buttons
    public Button choiceBtnA;
    Text choiceTxtA;
    public Button choiceBtnB;
    Text choiceTxtB;
    /// <summary>
    /// Created once and kept so that RemoveListener receives the same delegate instances that
    /// AddListener was given.
    /// </summary>
    UnityAction BtnAListener;
    UnityAction BtnBListener;


    EventChoice currentChoiceA;
    EventChoice currentChoiceB;

    public void Start()
    {
        NarrativeManager.Instance.OnEventLoaded += OnEventLoaded;
        choiceTxtA = choiceBtnA.GetComponentInChildren<Text>();
        choiceTxtB = choiceBtnB.GetComponentInChildren<Text>();
        BtnAListener = new UnityAction(() => OnBtnA());
        BtnBListener = new UnityAction(() => OnBtnB());
    }
    public void OnDestroy()
    {
        // Detaches from the manager's event so it no longer calls into this destroyed view.
        NarrativeManager.Instance.OnEventLoaded -= OnEventLoaded;
    }
    public void Update()
    {
        switch (state)
        {
            case NARRATIVE_STATES.WAITING_CHOICE:
                CheckForChoice();
                break;
            case NARRATIVE_STATES.WRITING:
                break;
            case NARRATIVE_STATES.WAITING_CLICK:
                CheckForClick();
                break;
            case NARRATIVE_STATES.BLOCK:
                break;
        }
    }


    void OnEventLoaded(ScriptableEvent ev, string txt)
    {
        nextText = txt;
    }
    void CheckForChoice()
    {
    }
    void CheckForClick()
    {
    }
    void ChangeToWriting(System.Action callback)
    {
        state = NARRATIVE_STATES.WRITING;
        // Every non-whitespace character becomes a space, which keeps the string length and line
        // breaks, so FillText can overwrite position by position.
        System.Text.RegularExpressions.Regex replaceChars = new System.Text.RegularExpressions.Regex(@"\S");
        uiText.text = replaceChars.Replace(nextText,@" ");
        StartCoroutine(FillText(nextText, callback));
    }
    void ChangeToWaitForClick()
    {
        state = NARRATIVE_STATES.WAITING_CLICK;
    }
    void SetButtonsText(string a, string b)
    {
        choiceTxtA.text = a;
        choiceTxtB.text = b;
    }
    void UnsubscribeButtons()
    {
        choiceBtnA.onClick.RemoveListener(BtnAListener);
        choiceBtnB.onClick.RemoveListener(BtnBListener);
    }
    void SubscribeToButtons()
    {
        choiceBtnA.onClick.AddListener(BtnAListener);
        choiceBtnB.onClick.AddListener(BtnBListener);
    }
    void OnBtnA()
    {
        NarrativeManager.Instance.SolveChoice(currentChoiceA);
        nextText = currentChoiceA.response;
        AfterChoice();
    }
    void OnBtnB()
    {
        NarrativeManager.Instance.SolveChoice(currentChoiceB);
        nextText = currentChoiceB.response;
        AfterChoice();
    }
    void AfterChoice()
    {
        // Buttons are hidden and detached before the response is typed, so a second click cannot
        // resolve another choice.
        SetButtons(false);
        UnsubscribeButtons();
        ChangeToWriting(()=> ChangeToWaitForClick());
    }
    void SetButtons(bool v)
    {
        choiceBtnA.gameObject.SetActive(v);
		choiceBtnB.gameObject.SetActive(v);
    }
    /// <summary>
    /// Copies txt into uiText one index per step. uiText.text must be at least as long as txt,
    /// which the same-length blanking in ChangeToWriting provides.
    /// </summary>
    IEnumerator FillText(string txt, System.Action callback = null)
    {
        int counter = 0;
        while( counter < txt.Length)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(uiText.text);
            sb[counter] = txt[counter];
            uiText.text = sb.ToString();
            counter++;
            yield return new WaitForSeconds(charsPerSecond);
        }
        if(callback != null) { callback(); }
    }

}
