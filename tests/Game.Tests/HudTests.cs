/*
 * Drives the HUD with scripted input in a running game. It covers the pause menu and its options,
 * the order of the tutorial, the question reminder, painting descriptions, and switching between
 * keyboard and joystick. Checks read the time scale, the saved settings, the ControlMapper window,
 * and the text, alpha and active state that Play.Show reports for named objects.
 */
using System.IO;
using Rewired.UI.ControlMapper;
using UnityEngine;
using Xunit;

// G11, G13, G14, G15 and G16: the pause menu, the tutorial, the question reminder, the painted
// wall, and the devices and cursor.
public class HudTests
{
    [Fact]
    public void PauseStopsTimeAndItsMenuResumesSavesOpensTheControlsAndExits()
    {
        Play.NewGame();
        // Pause freezes time and shows the cursor. Pressing it again brings the time scale back to
        // 1.
        Play.Do("press Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Cursor.visible && GameManager.Instance.gamePaused);
        Play.Do("press Pause");
        Assert.Equal(1f, Time.timeScale);
        Play.Do("press Pause", "click Resume");
        Assert.False(GameManager.Instance.gamePaused);
        // Moving the SFX slider and pressing Back stores sfxVolume in settings.es3 at once.
        Play.Do("press Pause", "click Options", "slide SFX 0.2", "click Back");
        Assert.Equal(0.2f, ES3.Load<float>("sfxVolume", "settings.es3"));
        // The controls window opens in English. The next Pause press closes it and leaves the game
        // paused, so the pause press after it resumes.
        Play.Do("click Controls");
        ControlMapper mapper = Object.FindObjectOfType<ControlMapper>();
        Assert.True(mapper.isOpen);
        Assert.Equal("English", mapper.language.name);
        Play.Do("press Pause");
        Assert.False(mapper.isOpen);
        // Exit to menu asks for confirmation, and Yes loads scene 0.
        Play.Do("press Pause", "click Exit to menu", "click Yes", "wait 0.1");
        Assert.Equal(0, Play.Scene);
    }

    [Fact]
    public void TutorialMessagesFollowTheStepsOnceAndInOrder()
    {
        Play.NewGame();
        // Before the first visitor arrives, the talk spot shows no tutorial message.
        Play.Do("go TalkSpot", "wait 0.2");
        Assert.Contains("enabled=False", Play.Show("TutorialMessage"));
        // Sleeping 82 seconds brings the warrior, but its message appears only once the player
        // stands at the talk spot.
        Play.Do("go Bed", "wait 82");
        Assert.NotNull(GameObject.Find("Graphics_WARRIOR(Clone)"));
        Assert.Contains("enabled=False", Play.Show("TutorialMessage"));
        Play.Do("go TalkSpot", "wait 0.2");
        Assert.Contains("Look at the visitor", Play.Show("TutorialMessage"));
        Play.Talk(3);
        Play.Do("go SkySpot", "wait 0.2");
        Assert.Contains("Look up at the sky", Play.Show("TutorialMessage"));
        // Each star action unlocks the next message in turn. Looking leads to selecting a star,
        // then another, then linking the same star again, which leads to the Backspace hint.
        Play.Do("look Sky", "press Interaction", "wait 2");
        Assert.Contains("Look at a star", Play.Show("TutorialMessage"));
        Play.Link("Star1");
        Assert.Contains("Select another star", Play.Show("TutorialMessage"));
        Play.Link("Star2");
        Assert.Contains("let it go", Play.Show("TutorialMessage"));
        Play.Link("Star2");
        Assert.Contains("Backspace", Play.Show("TutorialMessage"));

        // Switching to Spanish at run time relabels the control mapper's actions within 0.1
        // seconds.
        LanguageManager.Instance.language = LANGUAGES.ES;
        Play.Do("wait 0.1");
        Assert.Contains("\"Adelante\"", Commands.Show(Object.FindObjectOfType<ControlMapper>().transform.Find("Move forward").gameObject));
    }

    [Fact]
    public void HoldingReminderShowsTheWaitingCharactersQuestion()
    {
        Play.FirstTurn();
        // Before the visitor has talked there is no question waiting, so the avatar animation's
        // target stays 0.
        Play.Do("hold Reminder", "wait 0.2");
        Assert.Equal(0f, QuestionReminderUI.Instance.avatarAnimation.targetTime);
        Play.Do("release Reminder");
        Play.Talk(3);
        // After the talk the reminder shows the warrior's question in that voice's color and
        // avatar, and the animation's target is 1.
        Play.Do("hold Reminder", "wait 0.2");
        ActorVoice voice = GameObject.Find("Graphics_WARRIOR(Clone)").GetComponent<ActorVoice>();
        Assert.Contains("\"What do the stars say about the hunt?\"", Play.Show("ReminderText"));
        Assert.Equal(voice.textColor, QuestionReminderUI.Instance.questionReminder.color);
        Assert.Equal(voice.avatar, QuestionReminderUI.Instance.avatarImage.sprite);
        Assert.Equal(1f, QuestionReminderUI.Instance.avatarAnimation.targetTime);
        Play.Do("wait 1");
        // Held for a second, the reminder slides above 0. Released, it drops below -250.
        Assert.True(ReminderY() > 0);
        Play.Do("release Reminder", "wait 1");
        Assert.True(ReminderY() < -250);
        Play.Do("go SkySpot", "wait 0.2");
        // Leaving for the sky spot sets the target back to 0.
        Assert.Equal(0f, QuestionReminderUI.Instance.avatarAnimation.targetTime);
    }

    /// <summary>
    /// The reminder text's anchored y, used to tell whether it is shown or hidden.
    /// </summary>
    static float ReminderY() { return ((RectTransform)QuestionReminderUI.Instance.questionReminder.transform).anchoredPosition.y; }

    [Fact]
    public void LookingAtAnUnlockedPaintingFadesItsDescriptionIn()
    {
        Play.NewGame();
        // LIRIO leaves the description at alpha 0, while ESPADA fades it in halfway within half a
        // second. Looking away fades it out again.
        Play.Do("go LibrarySpot", "look Painting_LIRIO", "wait 1");
        Assert.Contains("alpha=0.00", Play.Show("ConstellationDescription"));
        Play.Do("look Painting_ESPADA", "wait 0.5");
        Assert.Contains("text=\"The constellation of the espada.\"", Play.Show("ConstellationDescription"));
        Assert.Contains("alpha=0.5", Play.Show("ConstellationDescription"));
        Play.Do("look TalkSpot", "wait 1");
        Assert.Contains("alpha=0.00", Play.Show("ConstellationDescription"));
    }

    [Fact]
    public void TheDeviceSwitchesWordingAndStarNavigationAndTheCursorFollowsWhatIsInView()
    {
        Play.FirstTurn();
        Play.Talk(3);
        Play.Do("go SkySpot", "look Sky");
        // With the keyboard, the sky view shows a yellow cursor that is gone two seconds later.
        Assert.Contains("alpha=1.00", Play.Show("Cursor"));
        Assert.Equal(Color.yellow, GrottoFunctions.MouseCursor.Instance.cursorImage.color);
        Play.Do("wait 2");
        Assert.Null(GameObject.Find("Cursor"));
        // Joystick input sets usingController and selects a current star, and a horizontal axis
        // push moves to another star. A keyboard key switches back.
        Play.Do("device joystick", "press Interaction", "wait 2");
        Assert.True(GameSettings.Instance.usingController);
        Play.Do("wait 0.1");
        Star first = PlayerView.Instance.currentStar;
        Assert.NotNull(first);
        Play.Do("axis Horizontal movement 1", "axis Horizontal movement 0");
        Assert.NotEqual(first, PlayerView.Instance.currentStar);
        Play.Do("device keyboard", "press Clear stars");
        Assert.False(GameSettings.Instance.usingController);
    }
}
