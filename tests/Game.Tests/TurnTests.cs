/*
 * Plays the game through Play's command helpers from a fresh start and checks each phase by the
 * managers' state and by named objects in the scene. Timing follows the rest and torchlight
 * lengths: after New Game, 70 seconds of rest, then 10 of torchlight before the character arrives.
 * Constellations are made by linking star names in order, and several tests set manager fields
 * directly to reach a case without playing up to it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// G1 to G6, G9 and G12: the start, the turn, the conversation, the stars, the answer, the final
// event and the language in game.
public class TurnTests
{
    /// <summary>
    /// A painting counts as lit when its second child is active; First throws if no painting has
    /// the constellation.
    /// </summary>
    static bool PaintingLit(COMBOS combo) { return Object.FindObjectsOfType<LibraryPainting>().First(p => p.constellation == combo).transform.GetChild(1).gameObject.activeSelf; }

    [Fact]
    public void StartLoadsTheRestWithTheMovementTutorialAndTwoPaintings()
    {
        Play.NewGame();
        Assert.True(GameManager.Instance.turnsFsm.IsInState(GameManager.Instance.StTRest));
        Assert.Contains("Move with WASD", Play.Show("TutorialMessage"));
        Assert.True(PaintingLit(COMBOS.ESPADA) && PaintingLit(COMBOS.MADRE));
        Assert.False(PaintingLit(COMBOS.LIRIO));
        Assert.Equal(0, Debug.ErrorCount);

        // A second fresh start checks that language 1 with a joystick gives the joystick wording
        // of the tutorial.
        Play.Start();
        Play.Do("choose Language 1", "device joystick", "press Back UI", "click New Game", "wait 3");
        Assert.Contains("stick izquierdo", Play.Show("TutorialMessage"));
    }

    [Fact]
    public void ATurnBringsTheCharacterAndItsEndSendsItAwayAndSaves()
    {
        Play.NewGame();
        // A leftover child under the pivot checks that the spawned graphics, and not what was
        // already there, become the character's transform.
        var old = new GameObject("Old");
        old.AddComponent<MeshRenderer>();
        old.transform.SetParent(CharacterSpawnPoint.Instance.characterObject.graphicsPivot);
        // GameObject.Find returns only active objects, so a null means the pivot is hidden; 69
        // seconds is one short of the rest's end, and 71 crosses it.
        Play.Do("wait 69");
        Assert.Null(GameObject.Find("GraphicsPivot"));
        Play.Do("wait 2");
        Assert.True(GameManager.Instance.turnsFsm.IsInState(GameManager.Instance.StTTurn));
        Assert.True(Commands.Find("Torchlight").GetComponent<Animator>().GetBool("RUN"));
        // Ten seconds of torchlight bring the lit bonfire, its sound at full volume and the
        // warrior's graphics.
        Play.Do("wait 10");
        Assert.True(Commands.Find("Bonfire").GetComponent<Animator>().GetBool("LIT"));
        Assert.Contains("volume=1.00 playing=True", Play.Show("BonfireLoop"));
        Assert.NotNull(GameObject.Find("Graphics_WARRIOR(Clone)"));
        Assert.Equal("Graphics_WARRIOR(Clone)", CharacterSpawnPoint.Instance.characterObject.characterTransform.name);
        Assert.True(CharacterSpawnPoint.Instance.conversationCollider.enabled);

        GameManager.Instance.DoEndTurnPhase();
        Play.Do("wait 1");
        Assert.False(Commands.Find("Bonfire").GetComponent<Animator>().GetBool("LIT"));
        Assert.Null(GameObject.Find("GraphicsPivot"));
        Assert.True(File.Exists(Play.SavePath));
        Assert.Equal(1, GameManager.Instance.turnsDone);
    }

    [Fact]
    public void TheConversationTypesEachLineThenTheCharacterWaitsUnderTheRays()
    {
        Play.FirstTurn();
        Play.Do("go TalkSpot", "look Character", "press Interaction", "wait 0.3");
        string typing = Play.Show("ConversationText");
        // After 0.3 seconds the line is still typing, so the characters not yet shown carry a
        // transparent alpha tag.
        Assert.Contains("<alpha=#00>", typing);
        // A press while typing shows the whole line at once instead of moving to the next.
        Play.Do("press Interaction");
        Assert.Contains("text=\"Star-reader. The herds have come down from the cold valleys. \"", Play.Show("ConversationText"));
        Play.Do("press Interaction", "wait 5", "press Interaction", "wait 5");
        Assert.Contains("Tell me what the sky wants", Play.Show("ConversationText"));
        Play.Do("press Interaction", "wait 2.5");
        Assert.True(NarrativeManager.Instance.CharacterWaiting);
        Assert.True(GameManager.Instance.canLookStars);
        Assert.False(GameManager.Instance.conversationMode);
        // The rays' opacity is compared to three decimal places, so it must be full after 2.5
        // seconds.
        Assert.Equal(1f, Commands.Find("GodRays/Rays").GetComponent<MeshRenderer>().material.GetFloat("_Opacity"), 3);
    }

    [Fact]
    public void TheSkyZoomsInOnInteractionAndWalkingBacksAwayOnceAllowed()
    {
        Play.FirstTurn();
        Play.Talk(3);
        Play.Do("go SkySpot", "look Sky");
        Assert.True(GrottoFunctions.MouseCursor.Instance.overlaps.HasFlag(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.SKY));
        Play.Do("press Interaction", "wait 2");
        Assert.True(GameManager.Instance.inputFsm.IsInState(GameManager.Instance.stStars));
        Assert.True(PlayerView.Instance.CanUseStars);
        // Backing away leaves the stars only once the tutorial's ExitStarsBool is set; before that
        // the input stays in stStars.
        Play.BackAway();
        Assert.True(GameManager.Instance.inputFsm.IsInState(GameManager.Instance.stStars));

        TutorialManager.Instance.ExitStarsBool = true;
        Play.BackAway();
        Assert.True(GameManager.Instance.inputFsm.IsInState(GameManager.Instance.stFps));
        Assert.False(PlayerView.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void LinkedStarsMakeAConstellationThatIsShownDiscoveredAndEquipped()
    {
        Play.FirstTurn();
        Play.Talk(3);
        Play.ToStars();
        // Star1-Star2-Star4-Star1 closes the one size-3 cycle counted below; one such cycle alone
        // matches no rule, as FindCombination(1, 0, ...) returning -1 in the rules test shows.
        Play.Link("Star1", "Star2", "Star4", "Star1", "Star1", "Star3", "Star6");
        Assert.Equal(1, StarsManager.Instance.cycleSize3Count);
        Assert.False(StarsManager.Instance.isComboEquiped);
        // Star9 completes a second shape, giving the one-of-each pair that the rules map to ERIZO.
        Play.Link("Star9");
        Assert.Equal(COMBOS.ERIZO, StarsManager.Instance.currentCombo.combo);
        Assert.True(StarsManager.Instance.isComboEquiped);
        Assert.True(PaintingLit(COMBOS.ERIZO));
        Assert.Contains(StarsManager.Instance.combinationsDiscovered, c => c.combo == COMBOS.ERIZO);
        Assert.Equal("Hedgehog", StarsManager.Instance.currentCombo.constellationName);
        Assert.NotNull(StarsManager.Instance.EquipedCombo.sprite);

        // The distinct stars linked so far are 1, 2, 4, 3, 6 and 9; Back takes off the last,
        // leaving 5.
        Play.Do("key Back");
        Assert.Equal(5, StarsManager.Instance.GetNodeCount());
        Play.Do("press Clear stars");
        Assert.Equal(0, StarsManager.Instance.GetNodeCount());
        Assert.Empty(Object.FindObjectsOfType<Edge>());
        Play.Link("Star1", "Star2");
        // The DeleteStars target in the sky clears the nodes the same way as the Clear stars
        // input.
        Play.Do("look DeleteStars", "press Interaction");
        Assert.Equal(0, StarsManager.Instance.GetNodeCount());

        Play.Link("Star1", "Star2", "Star3", "Star6", "Star5", "Star4", "Star1", "Star7", "Star8", "Star9", "Star10");
        Assert.Equal(COMBOS.SANGRE, StarsManager.Instance.currentCombo.combo);
    }

    [Fact]
    public void TheAnswerGivesTheBonusUnlocksEventsAndEndsTheTurn()
    {
        Play.FirstTurn();
        Play.Talk(3);
        Play.ToStars();
        Play.Link("Star1", "Star2", "Star4", "Star4", "Star3", "Star6", "Star9", "Star8", "Star3");
        Assert.Equal(COMBOS.ESPADA, StarsManager.Instance.currentCombo.combo);
        Play.BackAway();
        // Leaving the stars puts the equipped constellation's sprite on the mouse cursor.
        Assert.Equal(StarsManager.Instance.EquipedCombo.sprite, GrottoFunctions.MouseCursor.Instance.cursorImage.sprite);
        int before = NarrativeManager.Instance.currentList.Count;
        // Two presses finish the conversation and give the answer: the warrior bonus, one event
        // appended to the list and the turn ended.
        Play.Talk(2);
        Assert.Equal(3, NarrativeManager.Instance.WarriorBonus);
        Assert.Equal(before + 1, NarrativeManager.Instance.currentList.Count);
        Assert.Equal("raid_red_EN", NarrativeManager.Instance.currentList.Last().name);
        Assert.Equal(1, GameManager.Instance.turnsDone);
        Assert.True(GameManager.Instance.turnsFsm.IsInState(GameManager.Instance.StTRest));
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void RulesMatchTwoOfAShapeOrOneEachOfTwoShapes()
    {
        var rules = Resources.Load<ScriptableStarRules>("StarRules/star_rules");
        // The rule asset lists 24 distinct constellations; FindCombination returns an index above
        // -1 on a match and -1 otherwise, with the matched rule in its out parameter.
        Assert.Equal(24, rules.comboRules.Select(r => r.combo).Distinct().Count());
        Assert.True(rules.FindCombination(2, 0, 0, 0, 0, 0, 0, out CombinationRule two) > -1);
        Assert.Equal(COMBOS.MADRE, two.combo);
        Assert.True(rules.FindCombination(1, 0, 0, 0, 1, 0, 0, out CombinationRule pair) > -1);
        Assert.Equal(COMBOS.ERIZO, pair.combo);
        // A single count in the first slot, or none at all, matches nothing.
        Assert.Equal(-1, rules.FindCombination(1, 0, 0, 0, 0, 0, 0, out _));
        Assert.Equal(-1, rules.FindCombination(0, 0, 0, 0, 0, 0, 0, out _));
    }

    [Fact]
    public void ANexusWaitsAnswersByTheHighestBonusAndEndsItsTurnAndTheFinalEventFollowsTheLastOne()
    {
        Play.NewGame();
        NarrativeManager narrative = NarrativeManager.Instance;
        // The first event is replaced by a nexus event, and the private bonuses are set through
        // FieldSetter so that the town, at 5, is highest.
        narrative.currentList[0] = Resources.Load<ScriptableEvent>("Events/EN/council/council_blue_EN");
        narrative.Set("m_townBonus", 5).Set("m_chiefBonus", 2);
        Play.Do("wait 82");
        Play.Talk(3);
        Assert.True(narrative.CharacterWaiting);
        Play.ToStars();
        Play.Link("Star1", "Star2", "Star4", "Star1", "Star1", "Star3", "Star6", "Star9", "Star3");
        Play.BackAway();
        Play.Do("go TalkSpot", "look Character", "press Interaction", "wait 5");
        // With the town's bonus highest, the answer shows the event's townNexus text.
        Assert.Contains(narrative.currentEvent.townNexus, Play.Show("ConversationText"));
        Play.Do("press Interaction", "wait 1");
        Assert.Equal(1, GameManager.Instance.turnsDone);
        Assert.False(GameManager.Instance.conversationMode);
        Assert.Equal(0, Debug.ErrorCount);
        // Raising the chief's bonus to 9 switches the interpretation to chiefNexus, so the highest
        // bonus picks the text.
        narrative.Set("m_chiefBonus", 9);
        Assert.Equal(narrative.currentEvent.chiefNexus, narrative.GetTextFromInterpretation());

        // Keeping only the first two events makes the next turn the last, so ending its rest and
        // then its turn triggers the final event, which follows the chief at 9.
        narrative.currentList.RemoveRange(2, narrative.currentList.Count - 2);
        GameManager.Instance.DoEndRestPhase();
        Play.Do("wait 11");
        GameManager.Instance.DoEndTurnPhase();
        Play.Do("wait 1");
        Assert.True(GameManager.Instance.finalEventTriggered);
        Assert.Equal("final_chief_EN", narrative.currentList.Last().name);
        GameManager.Instance.DoEndRestPhase();
        Play.Do("wait 11");
        Assert.Equal(EVENT_CHARACTERS.CHIEF, GameManager.Instance.currentEvent.character);
        Assert.True(GameManager.Instance.currentEvent.isFinal);
    }

    // The README's answers: ESPADA for the hunt and the raid, MADRE for every other event.
    [Fact]
    public void TheReadmeAnswersLeadOneGameThroughElevenEventsInBothLanguages()
    {
        foreach (string language in new[] { "0", "1" })
        {
            Play.Start();
            Play.Do("choose Language " + language, "click New Game", "wait 3");
            NarrativeManager narrative = NarrativeManager.Instance;
            // The bound is read on each pass, so any event that an answer appends is answered as
            // well.
            for (int turn = 0; turn < narrative.currentList.Count; turn++)
            {
                // Each event is made current in turn and answered directly, without playing, to
                // check that every interpretation runs in both languages.
                narrative.currentEvent = narrative.currentList[turn];
                COMBOS combo = narrative.currentEvent.number == 1 || narrative.currentEvent.number == 7 ? COMBOS.ESPADA : COMBOS.MADRE;
                StarsManager.Instance.currentCombo = StarsManager.Instance.starRules.comboRules.Find(r => r.combo == combo);
                narrative.GetTextFromInterpretation();
            }
            Assert.Equal(11, narrative.currentList.Count);
        }
    }

    [Fact]
    public void TheGameFollowsTheLanguage()
    {
        Play.Start();
        Play.Do("choose Language 1", "click New Game", "wait 3");
        // Language 1 loads the events with the _ES suffix and sets ES on the prophecies, the face
        // events and the UI text.
        Assert.All(NarrativeManager.Instance.currentList, e => Assert.EndsWith("_ES", e.name));
        Assert.Equal(LANGUAGES.ES, BoneLauncher.Instance.prophecies.m_language);
        Assert.Equal(LANGUAGES.ES, FaceManager.Instance.eventsList.m_language);
        Assert.Contains("Muévete", Play.Show("TutorialMessage"));
        Play.Do("press Pause");
        Assert.Contains("\"Continuar\"", Play.Show("Resume/Text"));
    }
}
