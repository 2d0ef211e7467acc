/*
 * Loads per-language dialogue for a floating face from CSV and plays one conversation each time
 * the player interacts with it. FaceEventsList holds one string per face event, with its phrases
 * separated by percent signs, plus a final event. FaceManager picks the list for the current
 * language. A conversation locks the player, plays random voice clips while Enter steps through
 * the phrases, then runs the vanishing effects and hands control back. Activate must run first,
 * since interaction is ignored while the face is inactive, and afterwards eventsIndex advances and
 * GameManager is told how the story continues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson; 
using GrottoFunctions;
using TMPro;

/// <summary>
/// Asset holding one language's face dialogue, filled from CSV by FillList.
/// </summary>
[CreateAssetMenu (fileName = "New Face Events List", menuName = "Create new Face Events list")]
public class FaceEventsList: ScriptableObject
{
    public LANGUAGES m_language;
    // First string is used to index each face event ID. The list is a record of the text displayed at each face interact event
    public List<string> faceEvents;
    public string lastFaceEvent;

    public void FillList()
    {
        // The path repeats the language name, so EN reads EN/face_EN; the grid's first index is
        // the column and its second the row.
        string[,] grid = CSVReader.ReadCsv(m_language.ToString() + "/face_" + m_language.ToString());

        faceEvents = new List<string>();

        // Row 0 is skipped, and rows are added in order until a first column containing "last",
        // whose text becomes lastFaceEvent and ends the scan. If no row matches, lastFaceEvent
        // keeps its earlier value.
        for (int i = 1; i < grid.GetLength(1); ++i)
        {
            if (!grid[0, i].Contains("last"))
            {
                string faceEvent = grid[1, i];
                faceEvents.Add(faceEvent);
            }
            else
            {
                lastFaceEvent = grid[1, i];
                break;
            }
        }
    }
}

public class FaceManager : MonoBehaviour
{
    // Singleton
    public static FaceManager Instance;

    /// <summary>
    /// True while a conversation runs, so further interactions can't start a second coroutine.
    /// </summary>
    public bool beingUsed;
    public bool active; // used from GameManager to know if the face is appearing, losing coherence or dissapearing

    private MeshRenderer meshRenderer;

    public FaceEventsList eventsList; // index

    public FaceEventsList eventsList_EN;
    public FaceEventsList eventsList_ES;
    // Counts which events have been encountered to display the appropriate text event. We use this value to access textEvents[] in order
    public int eventsIndex = 0;

    public TextMeshProUGUI text; 

    private Animator animator;

    public bool faceEventsFinished;
    public Transform dotOrigin;
    public bool finalTwirl;

    [SerializeField] private AudioSource humSource;
    [SerializeField] private AudioSource voiceSource;
    public AudioClip[] voiceClips;
    public AudioClip hummClip;
    public AudioClip badumClip;

    private void Awake()
    {
        // Singleton
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        animator = GetComponent<Animator>();
        meshRenderer = GetComponent<MeshRenderer>();
        text.text = "";
    }

    public void OnFaceInteracted()
    {
        // Starts only once Activate has run and no conversation is in progress.
        if (beingUsed == false && active)
        {
            StartCoroutine(FaceConversation());
            beingUsed = true;
        }
    }

    // This coroutine activates when the cursor interacts with the face object and starts displaying dialogue
    IEnumerator FaceConversation()
    {
        // The cursor, walking and looking stay disabled for the whole conversation and are
        // restored near the end.
        MouseCursor.Instance.cursorImage.enabled = false;
        animator.SetBool("talking", true);

        // enables/disables existing functionality
        FindObjectOfType<FirstPersonController>().CanWalk = false;
        FindObjectOfType<FirstPersonController>().CanRotateView = false;

        // Gets from a list the corresponding set of phrases.
        string[] phrases;
        // Until the final event is triggered, eventsIndex picks the event, so it has to stay below
        // the list count; for example, "Hi%Who are you?" splits into two phrases.
        if (!GameManager.Instance.finalEventTriggered)
            phrases = eventsList.faceEvents[eventsIndex].Split(new char[] { '%' });
        else
            phrases = eventsList.lastFaceEvent.Split(new char[] { '%' });

        // This index don't need to be accessed outside this loop
        int phrasesIndex = 0;

        yield return null;

        // The counter starts at 0.4 against a 0.6 timer, so the first voice clip plays after about
        // 0.2 seconds and a new one every 0.6 seconds after that.
        float voiceCounter = 0.4f;
        float voiceTimer = 0.6f;
        AudioClip lastVoice = null;
        while (true)
        {
            voiceCounter += Time.deltaTime;
            if (voiceCounter >= voiceTimer)
            {
                AudioClip currentVoice = voiceClips[Random.Range(0, voiceClips.Length)];
                // Draws again until the clip differs from the last one, so no clip plays twice in
                // a row; with a single clip the redraw is skipped.
                while(currentVoice == lastVoice && voiceClips.Length > 1)
                {
                    currentVoice = voiceClips[Random.Range(0, voiceClips.Length)];
                }
                lastVoice = currentVoice;
                voiceSource.Stop();
                voiceSource.clip = currentVoice;
                voiceSource.Play();
                voiceCounter = 0;
            }

            // Displays phrases of the "phrases" list one by one
            text.text = phrases[phrasesIndex];
            // If in final phrase of event, exits
            if (Input.GetButtonDown("Enter") && !GameManager.Instance.gamePaused)
            {
                // Each Enter press moves on one phrase, and a press on the last phrase clears the
                // text and leaves the loop.
                if (phrasesIndex == phrases.Length - 1)
                {
                    text.text = "";
                    break;
                }
                else
                    phrasesIndex++;
            }
                
            // Waits until the next frame to continue the loop
            yield return null;
        }

        // Destroys text (it would flicker next frame before the next "if" is checked)
        text.text = "";

        

        // Vanishing sequence: a short pause, then the suction effect and the one-shot badum clip
        // in place of the hum, then the twirl effect applied every frame for one second.
        PlayerFocus playerFocus = FindObjectOfType<PlayerFocus>();
        yield return new WaitForSeconds(0.25f);
        float counter = 0;
        float twirlTime = 1f;
        playerFocus.SetSuctionFX(15f, 2f);
        humSource.Stop();
        humSource.clip = badumClip;
        humSource.loop = false;
        humSource.Play();

        while (counter < twirlTime)
        {
            playerFocus.SetTwirlDisappear(50f);
            counter += Time.deltaTime;
            yield return null;
        }
       
        // Clearing active makes Update set the animator's visible flag false and blocks new
        // interactions until Activate runs again.
        meshRenderer.enabled = false;
        animator.SetBool("talking", false);
        active = false;
        // Snapshot 0 transitions over 1.5 seconds, the same time waited before the player gets
        // control back.
        BoneLauncher.Instance.snapshots[0].TransitionTo(1.5f);

        counter = 0;
        playerFocus.SetSuctionFX(0f, 2.5f);
        playerFocus.SetTwirlEffect(0f);

        yield return new WaitForSeconds(1.5f);

        FindObjectOfType<FirstPersonController>().CanWalk = true;
        FindObjectOfType<FirstPersonController>().CanRotateView = true;

        beingUsed = false;
        MouseCursor.Instance.cursorImage.enabled = true;

        // The index advances after every conversation. Before the final event GameManager is asked
        // to end the rest phase with 4f; after it, the face is marked finished and the bone ritual
        // is checked.
        eventsIndex++;
        if (!GameManager.Instance.finalEventTriggered)
            GameManager.Instance.DoEndRestPhaseCallback(4f);
        else
        {
            faceEventsFinished = true;
            GameManager.Instance.CheckBoneRitual();
        }
        yield return null;
    }

    private void Update()
    {
        UpdateTextPos();
        // Keeps the animator's visible parameter in step with active every frame.
        animator.SetBool("visible", active);
    }

    private void UpdateTextPos()
    {
    }

    /// <summary>
    /// A language other than ES or EN leaves eventsList as it was.
    /// </summary>
    public void SetFaceEventsListLanguage()
    {
        switch (LanguageManager.Instance.language)
        {
            case LANGUAGES.ES:
                eventsList = eventsList_ES;
                break;
            case LANGUAGES.EN:
                eventsList = eventsList_EN;
                break;
        }
    }

    /// <summary>
    /// Makes the face visible and able to be interacted with, starts the looping hum, switches
    /// music off and sets the music's fade-in timer to 1.
    /// </summary>
    public void Activate()
    {
        active = true;
        meshRenderer.enabled = true;
        humSource.clip = hummClip;
        humSource.loop = true;
        humSource.Play();
        MusicManager.Instance.m_musicOn = false;
        MusicManager.Instance.m_musicTimerIn = 1;
    }
}
