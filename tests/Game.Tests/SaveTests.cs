/*
 * Plays a turn, saves, then starts the program again on the same save folder and presses Continue,
 * checking that the progress comes back and that the reader passes over a property it does not
 * know.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// G10 and the save parts of M1 to M3: the game's progress in SaveData.es3 through the auto-save.
public class SaveTests
{
    [Fact]
    public void APlayedTurnIsSavedAndALaterStartContinuesFromIt()
    {
        Play.FirstTurn();
        Play.Talk(3);
        Play.ToStars();
        Play.Link("Star1", "Star2", "Star4", "Star4", "Star3", "Star6", "Star9", "Star8", "Star3");
        Play.BackAway();
        Play.Talk(2);
        // These two are set by hand and saved again, since the save at the turn's end ran before
        // them.
        FaceManager.Instance.eventsIndex = 2;
        BoneLauncher.Instance.prophecyIndex = 3;
        SaveLoadManager.Instance.Save();

        Play.Restart();
        Play.Do("click Continue", "wait 3");
        Assert.Equal(1, GameManager.Instance.turnsDone);
        Assert.True(GameManager.Instance.canLookStars);
        Assert.Equal(3, NarrativeManager.Instance.WarriorBonus);
        Assert.Equal("raid_red_EN", NarrativeManager.Instance.currentList.Last().name);
        Assert.True(NarrativeManager.Instance.starsLookedOnce);
        Assert.Contains(StarsManager.Instance.combinationsDiscovered, c => c.combo == COMBOS.ESPADA && c.skyImage != null);
        Assert.True(TutorialManager.Instance.ExitStarsBool);
        Assert.Equal(2, FaceManager.Instance.eventsIndex);
        Assert.Equal(3, BoneLauncher.Instance.prophecyIndex);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void ASavedPropertyThatNoReaderKnowsIsSkipped()
    {
        Play.NewGame();
        GameManager.Instance.turnsDone = 7;
        SaveLoadManager.Instance.Save();
        string save = File.ReadAllText(Play.SavePath);
        // The unknown property holds an array with an object inside, so the reader must skip a
        // whole nested value, not one token, to reach turnsDone.
        File.WriteAllText(Play.SavePath, save.Replace("\"turnsDone\"", "\"retired\": [1, {\"a\": 2}],\n      \"turnsDone\""));

        Play.Restart();
        Play.Do("click Continue", "wait 3");
        Assert.Equal(7, GameManager.Instance.turnsDone);
    }
}
