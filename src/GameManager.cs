/*
 * Drives the game through two state machines that share this owner: inputFsm switches between
 * first-person, star-zoom and ritual modes, and turnsFsm alternates turn and rest phases. A turn
 * takes the next narrative event, plays the tunnel light for tunnelLightSeconds, then spawns that
 * event's character. Ending a turn fades out, sends the character away and saves, or runs the
 * finale. A rest checks for the bone ritual and the face event; when neither is pending, it
 * schedules the next turn after a delay that depends on how many star combinations are found. The
 * state objects call back into the On...Enter/Update/Exit methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

using GrottoFunctions;
using Rewired;

//Main class of the game
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Other scripts, and this class itself, reach the manager through it.
    /// </summary>
    public static GameManager Instance;

    /// <summary>
    /// Rest lengths in seconds, passed as Invoke delays; the shorter one applies once 24 or more
    /// star combinations are discovered.
    /// </summary>
    public int restDurationWallNotCompleted = 70;

    public int restDurationWallCompleted = 25;

    public FirstPersonController firstPersonController;
    public Camera FPSCamera;
    public ZoomCameraManager zoomCameraStars;
    public ZoomCameraManager zoomCameraRitual;

    [SerializeField] PlayerView m_playerView;
    public PlayerView PlayerView { get { return m_playerView; } }

    // STATE MACHINES
    public State<GameManager> stEmpty;
    public StateMachine<GameManager> turnsFsm;
    public State<GameManager> StTTurn;
    public State<GameManager> StTRest;

    public float tunnelLightSeconds = 10f;


    //INPUT FSM
    public StateMachine<GameManager> inputFsm;
    public State<GameManager> stFps;
    public State<GameManager> stStars;
    public State<GameManager> stRitual;

    //turns
    public ScriptableEvent currentEvent;
    public int turnIndex;
    public bool conversationMode = false;
    public bool starsLooked = false;
    public bool finalEventTriggered = false;
    public bool needProphecy = false;
    public bool gamePaused = false;



    [SerializeField] Image m_fade;
    [SerializeField] Image m_gameLogo;
    [SerializeField] BoxCollider m_npcTutorialTrigger;

    /// <summary>
    /// Incremented at the end of each turn. It decides whether the first event is used, and it
    /// drives the ritual and face-event schedule.
    /// </summary>
    public int turnsDone = 0;

    public AudioSource zoomSource;
    public AudioClip zoomClip;
    public AudioClip zoomOutClip;

    public bool canLookStars = false;

    [SerializeField] Transform m_bedTransform;

    public Transform BedTransform { get { return m_bedTransform; } }

    public Light[] hallwayLights;

    public GameObject cloth;

    public bool battleInitiated = false;

    void Awake()
    {
        Instance = this;

        //Input Fsm:
        stEmpty = new StEmpty();
        stFps = new St_Fps();
        stStars = new St_Stars();
        stRitual = new St_Ritual();
        // Both machines start on the no-op stEmpty. The input machine moves straight to
        // first-person, while the turn machine stays idle until a state change elsewhere starts
        // it.
        inputFsm = new StateMachine<GameManager>(this, stEmpty);
        inputFsm.ChangeState(stFps);

        // Turns Fsm:
        StTTurn = new St_T_Turn();
        StTRest = new St_T_Rest();
        turnsFsm = new StateMachine<GameManager>(this, stEmpty);
    }

    private void Start()
    {
        TurnHallwayLights(false);
    }

    void Update()
    {
        // The input mode updates first, then the turn phase, then the pause key.
        inputFsm.DoUpdate();
        turnsFsm.DoUpdate();
        CheckPauseInput();


    }

    public void CheckPauseInput()
    {
        if (GlobalInputs.Player.GetButtonDown("Pause"))
        {
            // When the menu is hidden, the negated flag is always true, so this pauses; when the
            // menu is shown, it resumes.
            if (!PauseMenuFunctions.Instance.menuRoot.gameObject.activeInHierarchy)
                PauseMenuFunctions.Instance.SetGamePaused(!PauseMenuFunctions.Instance.menuRoot.gameObject.activeInHierarchy);
            else
                PauseMenuFunctions.Instance.ResumeGame();
        }
    }


    //Turns-------------------------------------------------------------
    public void OnTurnBegins()
    {
        Debug.Log("On turn begins");

        if (turnsDone == 0)
        {
            currentEvent = NarrativeManager.Instance.FirstEvent();
        }
        else
        {
            currentEvent = NarrativeManager.Instance.NextEvent();
        }
        // With no event returned, the tunnel light and the character's arrival are skipped.
        if (currentEvent != null)
            StartCoroutine(TorchlightIntro(CharacterArrival));
    }

    void LaunchTorchlightAnimation()
    {
        Debug.Log("TORCHLIGHT ANIMATION START");

        SceneAnimations.Instance.PlayTunnelLight();
    }
    IEnumerator TorchlightIntro(Action callback)
    {
        LaunchTorchlightAnimation();

        yield return new WaitForSeconds(tunnelLightSeconds);

        // Runs after tunnelLightSeconds; OnTurnBegins passes CharacterArrival.
        callback();
    }

    void SetBonfire(bool lit)
    {
        Debug.Log("BONFIRE " + (lit ? "LIT" : "OFF"));
        if (lit)
        {
            SceneAnimations.Instance.PlayBonfireOn();
        }
        else
        {
            SceneAnimations.Instance.PlayBonfireOff();
        }
    }

    void CharacterArrival()
    {
        SetBonfire(true);
        WaterManager.Instance.StartLightMode();
        CharacterSpawnPoint.Instance.SpawnCharacter(currentEvent.character);
        // The tutorial trigger is armed only until the player has talked to an NPC.
        if(!TutorialManager.Instance.TalkNPCBool)
            m_npcTutorialTrigger.enabled = true;

    }

    public void DoEndTurnPhase()
    {
        turnsFsm.ChangeState(StTRest);
    }

    public void OnTurnEnds()
    {
        Debug.Log("On turn ends");

        // Counted before anything else, so the ritual and face checks in the following rest see
        // the new total.
        turnsDone++;

        Instance.ActivateFade(true, .7f);
        // More events left: the character leaves and the game saves. None left and the finale not
        // triggered: the final event is appended to the narrative list to play next. Otherwise:
        // the finale runs without saving.
        if (NarrativeManager.Instance.ExistNextEvent())
        {
            CharacterSpawnPoint.Instance.CharacterLeaves();
            SetBonfire(false);
            SaveLoadManager.Instance.Save();
        }
        else
        {
            if (!finalEventTriggered)
            {
                NarrativeManager.Instance.currentList.Add(NarrativeManager.Instance.GetFinalEvent());

                CharacterSpawnPoint.Instance.CharacterLeaves();
                SetBonfire(false);
                SaveLoadManager.Instance.Save();
            }
            else
            {
                CharacterSpawnPoint.Instance.CharacterLeaves();
                SetBonfire(false);
                TriggerFinal(true);
            }
        }
    }

    public void OnConversationInput()
    {
        CharacterSpawnPoint.Instance.characterObject.OnConversationInput();
    }

    public void OnFaceConversationInput()
    {
        CharacterSpawnPoint.Instance.characterObject.OnFaceConversationInput();
    }

    public void OnRestBegins()
    {
        Debug.Log("On rest begins");

        //Init rest timer
        CheckBoneRitual();
        CheckFaceEvent();
        if (!Instance.needProphecy && !FaceManager.Instance.active)
        {
            // A pending prophecy or an active face event leaves the rest open with no timer; it
            // then has to end through DoEndRestPhase or DoEndRestPhaseCallback. With the default
            // field values, 24 or more combinations give 25 seconds, otherwise 70.
            Invoke("DoEndRestPhase", StarsManager.Instance.combinationsDiscovered.Count >= 24 ? restDurationWallCompleted : restDurationWallNotCompleted);
        }

    }

    public void CheckFaceEvent()
    {
        if (!battleInitiated)
        {
            // The face event fires on turns 10, 14, 19, 25 and 31, and on every rest once the
            // final event has been triggered.
            if (turnsDone == 10 || turnsDone == 14 || turnsDone == 19 || turnsDone == 25 || turnsDone == 31 || Instance.finalEventTriggered)
            {
                //Activate Face event
                FaceManager.Instance.Activate();
            }
        }
        else
        {
            MonoSingleton<GodRaysController>.Instance.HideRays();
            canLookStars = false;
        }
    }

    public void CheckBoneRitual()
    {
        if (!battleInitiated)
        {
            // Before the finale, the ritual comes every third turn from turn 6 (6, 9, 12, ...);
            // after it, only once the face events are finished. Turn 7 meets neither condition and
            // dims the bone light to 0.2.
            if ((turnsDone >= 6 && turnsDone % 3 == 0 && !Instance.finalEventTriggered) ||
                (Instance.finalEventTriggered && FaceManager.Instance.faceEventsFinished))
            {
                needProphecy = true;
                BoneLauncher.Instance.TurnLightIntensity(1f);
                BoneLauncher.Instance.ChangeRockColor(true);
                // The ritual tutorial shows once, on turn 6.
                if(turnsDone == 6 && !TutorialManager.Instance.ritualBool)
                {
                    TutorialManager.Instance.ShowTutorialMessage(true, TutorialManager.Instance.RitualText);
                    TutorialManager.Instance.ritualBool = true;
                }
            }
            else
            {
                BoneLauncher.Instance.TurnLightIntensity(0.2f);
                BoneLauncher.Instance.ChangeRockColor(false);
            }
        }
        else
        {
            // During battle, no ritual or face event is scheduled; the god rays are hidden and
            // looking at the stars is disabled.
            MonoSingleton<GodRaysController>.Instance.HideRays();
            canLookStars = false;
        }
    }

    public void DoEndRestPhase()
    {
        turnsFsm.ChangeState(StTTurn);
    }

    public void OnRestEnds()
    {
        Debug.Log("On rest ends");
    }

    public void DoEndRestPhaseCallback(float time = 0)
    {
        // With the default delay of 0, the rest ends on the next Invoke pass.
        Invoke("DoEndRestPhase", time);
    }



    public void OnZoomInput(State<GameManager> newState)
    {
        inputFsm.ChangeState(newState);
    }

    internal void OnBackedAwayFromTheStars()
    {
        m_playerView.CanUseStars = false;
        PlayerView.Instance.DeselectStars();
        // Star drawing is blocked while a character waits and an equipped combo has a sprite.
        if (NarrativeManager.Instance.CharacterWaiting == true && StarsManager.Instance.EquipedCombo.sprite && StarsManager.Instance.isComboEquiped == true)
            PlayerView.Instance.CanDrawStars = false;
        inputFsm.ChangeState(stFps);
        // The cursor keeps the equipped combo's sprite; otherwise it goes back to the default.
        if (StarsManager.Instance.isComboEquiped == true)
            MouseCursor.Instance.SetCursorSprite(StarsManager.Instance.EquipedCombo.sprite);
        else
            MouseCursor.Instance.ResetSprite();
    }

    internal void OnFPSModeEnter()
    {
        FPSCamera.gameObject.SetActive(true);
        firstPersonController.enabled = true;
    }

    internal void OnFPSModeExits()
    {
        firstPersonController.MoveDir = Vector3.zero;
        FPSCamera.gameObject.SetActive(false);
        firstPersonController.enabled = false;
    }

    internal void OnStarModeEnters()
    {
        zoomSource.PlayOneShot(zoomClip);
        zoomCameraStars.Init(FPSCamera);
        starsLooked = true;
        zoomCameraStars.StartZoom();
        MonoSingleton<GodRaysController>.Instance.dust.Stop();
    }

    internal void OnStarModeUpdate()
    {
        zoomCameraStars.DoUpdate();
        // In star mode the cursor is shown only when no controller is connected, and this is
        // refreshed every frame.
        if (GameSettings.Instance.IsControllerConnected() == true)
        {
            MouseCursor.Instance.cursorImage.enabled = false;
        }
        else
        {
            MouseCursor.Instance.cursorImage.enabled = true;
        }
    }

    internal void OnStarModeExits()
    {
        zoomCameraStars.Deactivate();
        MonoSingleton<GodRaysController>.Instance.dust.Play();
    }

    internal void OnRitualModeEnter()
    {
        print("RITUAL ENTER");
        zoomCameraRitual.Init(FPSCamera);
        zoomCameraRitual.StartZoom();
    }

    internal void OnRitualModeUpdate()
    {
        zoomCameraRitual.DoUpdate();
        BoneLauncher.Instance.DoUpdate();
        // Ritual mode hides the cursor every frame and hands per-frame control to BoneLauncher.
        MouseCursor.Instance.cursorImage.enabled = false;
    }

    internal void OnRitualModeExit()
    {

    }

    public void ActivateFade(bool yes, float time = 0.7f)
    {
        // true tweens the fade image to opaque and false to transparent, over time seconds.
        float targetFade = yes ? 1 : 0;

        m_fade.DOFade(targetFade, time);
    }

    public void ShowGameLogo()
    {
        float targetFade = 1f;

        // The logo fades in over 5 seconds, and the menu at scene index 0 loads 3 seconds after
        // the fade ends.
        m_gameLogo.DOFade(targetFade, 5);
        MouseCursor.Instance.gameObject.SetActive(false);
        Invoke("GoToMenu", 8);
    }

    public void ResetScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void GoToMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void ResetPlayerPosition()
    {
        firstPersonController.OverrideTransform(m_bedTransform.transform);
    }

    public void SetBattleActive(bool yes)
    {
        // Looks up the object named "battle" on every call, so it must exist in the scene with an
        // AudioSource.
        AudioSource s = GameObject.Find("battle").GetComponent<AudioSource>();

        if (yes)
            s.Play();
        else
            s.Stop();

        battleInitiated = yes;
    }

    public void TurnHallwayLights(bool yes)
    {
        foreach (Light l in hallwayLights)
        {
            // Empty slots in hallwayLights are skipped, and the door lamps get intensity 1 or 0 to
            // match.
            if (l != null)
            {
                l.gameObject.SetActive(yes);
            }
        }
        LampManager.Instance.TurnDoorLightsOn(yes ? 1f : 0f);
    }

    public void SetClothActive(bool yes)
    {
        cloth.SetActive(yes);
    }


    /// <summary>
    /// yes sets up the finale: hallway lights on, cloth hidden, battle audio playing, the daylight
    /// object enabled (its OnEnable refreshes the reflection probes), god rays hidden and star
    /// looking off. false reverses each of these except the music, which switches to the final
    /// track either way.
    /// </summary>
    public void TriggerFinal(bool yes)
    {
        TurnHallwayLights(yes);
        SetClothActive(!yes);
        SetBattleActive(yes);
        MusicManager.Instance.ChangeToFinalMusic();

        MonoSingleton<DayLightController>.Instance.gameObject.SetActive(yes);

        if (yes)
            MonoSingleton<GodRaysController>.Instance.HideRays();
        else
            MonoSingleton<GodRaysController>.Instance.ShowRays();

        canLookStars = !yes;
    }
}

public static class GlobalInputs
{
    public static Player Player
    {
        // Resolves the Rewired player named "Player" on every access.
        get { return ReInput.players.GetPlayer("Player"); }
    }
}
