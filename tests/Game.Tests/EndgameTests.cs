/*
 * Plays whole scenes through the Play and Commands helpers. They can jump to a turn, walk to named
 * spots, press inputs and wait seconds of game time. Each test then reads the managers, state
 * machines and shown UI. The first two tests check the mid-game ritual and face. One test runs the
 * story from its last event to the credits and back to scene 0. Others check the fade triggers,
 * the post-process effects near the face, and the music timers.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Xunit;

// G7, G8, G9, G17 and G18: the bone ritual, the face, the ending, the effects and the music.
public class EndgameTests
{
    [Fact]
    public void OnItsTurnTheRitualThrowsTheBonesShowsTheProphecyAndEndsTheRest()
    {
        // Turn 5 needs no prophecy but turn 6 does. On turn 6 the stone takes the launcher's
        // light-on color and a tutorial hint appears.
        Play.AtTurn(5);
        Assert.False(GameManager.Instance.needProphecy);
        Play.AtTurn(6);
        Assert.True(GameManager.Instance.needProphecy);
        Assert.Equal(BoneLauncher.Instance.lightOnColor, BoneLauncher.Instance.rock.material.GetColor("_DifusseColor"));
        Assert.Contains("The stone glows", Play.Show("TutorialMessage"));
        // Starting the ritual puts input in stRitual and makes the first bone's Rigidbody
        // non-kinematic, so it can fall.
        Play.Do("go RitualSpot", "look RitualStone", "press Interaction", "wait 2", "key Enter");
        Assert.True(GameManager.Instance.inputFsm.IsInState(GameManager.Instance.stRitual));
        Assert.False(BoneLauncher.Instance.bones[0].GetComponent<Rigidbody>().isKinematic);
        // Seven seconds later the first English prophecy is shown. Enter and four more seconds
        // move the index to 1, clear the need, and return input to first person and the turn
        // machine to StTTurn.
        Play.Do("wait 7");
        Assert.Contains(BoneLauncher.Instance.prophecies_EN.prophecies[0], Play.Show("ProphecyText"));
        Play.Do("key Enter", "wait 4");
        Assert.Equal(1, BoneLauncher.Instance.prophecyIndex);
        Assert.False(GameManager.Instance.needProphecy);
        Assert.True(GameManager.Instance.inputFsm.IsInState(GameManager.Instance.stFps));
        Assert.True(GameManager.Instance.turnsFsm.IsInState(GameManager.Instance.StTTurn));
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void OnItsTurnTheFaceTalksThenVanishesAndTheRestEnds()
    {
        // At turn 10 the face is active and the music loop is off.
        Play.AtTurn(10);
        Assert.True(FaceManager.Instance.active);
        Assert.False(MusicManager.Instance.m_musicOn);
        Play.Do("go FaceSpot", "look Face", "press Interaction", "wait 0.2");
        Assert.Contains("text=\"You look up. Always up.\"", Play.Show("FaceText"));
        // Each Enter moves the face's dialogue on by one line.
        Play.Do("key Enter", "wait 0.1");
        Assert.Contains("in the dark between the lights", Play.Show("FaceText"));
        // Half a second after the last line the suction effect is running. The face hides after
        // two more seconds, and after five more the face index is 1 and the turn has resumed.
        Play.Do("key Enter", "wait 0.5");
        Assert.True(FindSettings<SuctionFX>().SuctionStrength.value > 0);
        Play.Do("wait 2");
        Assert.False(FaceManager.Instance.active);
        Assert.False(FaceManager.Instance.GetComponent<MeshRenderer>().enabled);
        Play.Do("wait 5");
        Assert.Equal(1, FaceManager.Instance.eventsIndex);
        Assert.True(GameManager.Instance.turnsFsm.IsInState(GameManager.Instance.StTTurn));
    }

    [Fact]
    public void TheLastEventBringsTheFaceTheLastRitualTheFinalAndTheCredits()
    {
        Play.NewGame();
        // Cutting the current list down to one entry makes the next event the last one. Ending
        // rest and turn then leads straight to the final face.
        NarrativeManager.Instance.currentList.RemoveRange(1, NarrativeManager.Instance.currentList.Count - 1);
        GameManager.Instance.DoEndRestPhase();
        Play.Do("wait 11");
        GameManager.Instance.DoEndTurnPhase();
        Play.Do("wait 1");
        Assert.True(FaceManager.Instance.active);
        Play.Do("go FaceSpot", "look Face", "press Interaction", "wait 0.2");
        Assert.Contains("So. This is how your story ends.", Play.Show("FaceText"));
        // Four Enters step through the final face lines. After that the face events count as
        // finished and one more prophecy is needed.
        for (int i = 0; i < 4; i++) Play.Do("key Enter", "wait 0.1");
        Play.Do("wait 3");
        Assert.True(FaceManager.Instance.faceEventsFinished);
        Assert.True(GameManager.Instance.needProphecy);
        Play.Do("go RitualSpot", "look RitualStone", "press Interaction", "wait 2", "key Enter", "wait 7");
        // This ritual shows lastProphecy instead of an indexed prophecy. Fifteen seconds after
        // Enter the current event is the final one.
        Assert.Contains(BoneLauncher.Instance.prophecies.lastProphecy, Play.Show("ProphecyText"));
        Play.Do("key Enter", "wait 15");
        Assert.True(GameManager.Instance.currentEvent.isFinal);
        Play.Talk(4);

        // After the final talk the hallway light is on and the cloth is gone. The battle audio and
        // final music play, daylight exists, and the stars can no longer be looked at.
        Assert.True(Commands.Find("HallwayLight1").activeSelf);
        Assert.Null(GameObject.Find("Cloth"));
        Assert.True(GameObject.Find("battle").GetComponent<AudioSource>().isPlaying);
        Assert.True(MusicManager.Instance.playingFinal);
        Assert.NotNull(GameObject.Find("DayLight"));
        Assert.False(GameManager.Instance.canLookStars);
        // The credit trigger stops running and raises the credits. Walking is later disabled, the
        // logo reaches full alpha, and the game returns to scene 0.
        Play.Do("go CreditTrigger", "wait 1");
        Assert.False(GameManager.Instance.firstPersonController.canRun);
        Assert.True(Commands.Find("Credits").transform.localPosition.y > 0);
        Play.Do("wait 14");
        Assert.False(GameManager.Instance.firstPersonController.enabled);
        Play.Do("wait 5");
        Assert.Contains("alpha=1.00", Play.Show("GameLogo"));
        Play.Do("wait 4");
        Assert.Equal(0, Play.Scene);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void WalkingPastTheFadeSetterOrIntoTheEndColliderFadesOut()
    {
        Play.NewGame();
        // The fade setter drives the custom fade to 1 and stops walking. The end collider then
        // fades fully and shows the logo.
        Play.Do("go FadeSetter", "wait 0.5");
        Assert.Equal(1f, FindSettings<CustomColorFadeFX>().fade.value);
        Assert.False(GameManager.Instance.firstPersonController.CanWalk);
        Play.Do("go EndCollider", "wait 4");
        Assert.Contains("alpha=1.00", Play.Show("Fade"));
        Play.Do("wait 7");
        Assert.Contains("alpha=1.00", Play.Show("GameLogo"));
    }

    /// <summary>
    /// Reads one effect type's settings from the first PostProcessVolume found. The result is null
    /// when that profile has no such effect.
    /// </summary>
    static T FindSettings<T>() where T : PostProcessEffectSettings
    {
        Object.FindObjectOfType<PostProcessVolume>().profile.TryGetSettings(out T settings);
        return settings;
    }

    [Fact]
    public void EffectsFollowTheDistanceToTheFaceAndReachTheirRenderers()
    {
        Play.AtTurn(10);
        // Standing at FaceSpot gives a drunk blend near 0.32, a nonzero twirl and an aberration
        // near 0.4.
        Play.Do("go FaceSpot", "wait 1");
        Assert.Equal(0.32f, FindSettings<DrunkFX>().blend.value, 2);
        Assert.NotEqual(0f, FindSettings<TwirlFX>().TwirlStrength.value);
        Assert.Equal(0.4f, FindSettings<ChromaticAberration>().intensity.value, 1);
        var layer = Object.FindObjectOfType<PostProcessLayer>();
        Assert.Equal(5, layer.renderers.Count);
        // The twirl value is read back from the Twirl shader's property sheet in the layer's
        // context. Matching it to the profile value shows the setting reaches the renderer.
        float twirl = layer.context.propertySheets.Get(Shader.Find("Hidden/Custom/Twirl")).properties.GetFloat("_TwirldStrength");
        Assert.Equal(FindSettings<TwirlFX>().TwirlStrength.value, twirl, 2);
    }

    [Fact]
    public void TheMusicLoopFadesOnItsTimersAndTheFinalMusicReplacesIt()
    {
        // A new game starts the music source playing at volume 0 with the loop off.
        Play.NewGame();
        var music = MusicManager.Instance.GetComponent<AudioSource>();
        Assert.False(MusicManager.Instance.m_musicOn);
        Assert.Contains("volume=0.00 playing=True", Play.Show("MusicManager"));
        // At 31 seconds the loop turns on and the volume rises within three seconds. About 21
        // seconds later it is off again.
        Play.Do("wait 31");
        Assert.True(MusicManager.Instance.m_musicOn);
        Play.Do("wait 3");
        Assert.True(music.volume > 0.05f);
        Play.Do("wait 21");
        Assert.False(MusicManager.Instance.m_musicOn);
        // ChangeToFinalMusic swaps the source's clip to finalMusic within a second and a half, and
        // the source keeps playing.
        MusicManager.Instance.ChangeToFinalMusic();
        Play.Do("wait 1.5");
        Assert.Equal(MusicManager.Instance.finalMusic, music.clip);
        Assert.True(MusicManager.Instance.playingFinal);
        Assert.Contains("clip=final_music", Play.Show("MusicManager"));
        Assert.Contains("playing=True", Play.Show("MusicManager"));
    }
}
