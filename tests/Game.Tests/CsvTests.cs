/*
 * Checks the CSV layer against the shipped resources. ReadCsv turns a named resource into a
 * row-by-column grid, or gives null. WriteCsv writes a grid back under the source tree, but only
 * where that file already exists. The event, prophecy and face assets fill themselves from those
 * grids. Each test starts with TestEngine.Reset, so error counts and resource roots do not carry
 * over from the test before.
 */
using System.IO;
using UnityEngine;
using Xunit;

// T1 and T2: the CSV reader and writer, and the importers that fill the event, prophecy and face
// assets from the shipped CSVs.
public class CsvTests
{
    [Fact]
    public void ReadCsvGivesAGridAndWriteCsvWritesItBackWhenTheResourceExists()
    {
        TestEngine.Reset();
        // face_EN reads as two rows. Row zero starts with key, and its cell at column GetLength(1)
        // - 1 contains last, so the width comes from the widest row.
        string[,] grid = CSVReader.ReadCsv("EN/face_EN");
        Assert.Equal(2, grid.GetLength(0));
        Assert.Equal("key", grid[0, 0]);
        Assert.Contains("last", grid[0, grid.GetLength(1) - 1]);

        // From the repository's root, whose Assets link leads to src, as the README runs it.
        string cwd = Directory.GetCurrentDirectory(), root = System.AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root);
        // The climb from the build output stops at the folder holding Game.sln. The file's text is
        // kept so the rewrite can be compared with it exactly.
        string file = Path.Combine(root, "src/Resources/csv/EN/face_EN.csv"), text = File.ReadAllText(file);
        // The write time is backdated so a later year proves WriteCsv really rewrote the file,
        // even though the text it writes is the same.
        File.SetLastWriteTimeUtc(file, new System.DateTime(2000, 1, 1));
        try
        {
            // WriteCsv resolves its path from the current directory. The finally block restores
            // that directory even if a write throws.
            Directory.SetCurrentDirectory(root);
            CSVWriter.WriteCsv("EN/face_EN", grid);
            // A name with no existing file must not create one, which the File.Exists check after
            // the block confirms.
            CSVWriter.WriteCsv("EN/missing", new[,] { { "x" } });
        }
        finally { Directory.SetCurrentDirectory(cwd); }
        // Writing back the grid just read gives identical text, so the writer inverts the reader
        // for this file.
        Assert.Equal(text, File.ReadAllText(file));
        Assert.True(File.GetLastWriteTimeUtc(file).Year > 2000);
        Assert.False(File.Exists(Path.Combine(root, "src/Resources/csv/EN/missing.csv")));

        // Reset returns a scratch directory. Pointing Resources.Root at it lets ReadCsv load a
        // hand-made file, and finally puts the old root back.
        string dir = TestEngine.Reset(), resources = Resources.Root;
        Directory.CreateDirectory(Path.Combine(dir, "csv"));
        // The file is ragged: row zero splits on semicolons into two cells and row one into three.
        File.WriteAllText(Path.Combine(dir, "csv/wide.csv"), "a;b\nc;d;e");
        Resources.Root = dir;
        try { grid = CSVReader.ReadCsv("wide"); }
        finally { Resources.Root = resources; }
        // grid[1,1] is d, so the second row keeps its own cells even though the first row is
        // shorter.
        Assert.Equal("d", grid[1, 1]);
    }

    [Fact]
    public void AMissingCsvLogsAnErrorAndGivesNull()
    {
        TestEngine.Reset();
        // A resource that does not exist gives null rather than an exception, and it raises
        // Debug.ErrorCount above zero.
        Assert.Null(CSVReader.ReadCsv("EN/nothing_here"));
        Assert.True(Debug.ErrorCount > 0);
    }

    /// <summary>
    /// Builds a fresh ScriptableEvent, sets the type, number, language and flags that FillEvent
    /// reads, and fills it. Ordinary events pass neither nexus nor final.
    /// </summary>
    static ScriptableEvent Fill(string type, int number, LANGUAGES language, bool nexus = false, bool final = false)
    {
        var e = ScriptableObject.CreateInstance<ScriptableEvent>();
        e.eventType = type; e.number = number; e.m_language = language; e.isNexus = nexus; e.isFinal = final;
        e.FillEvent();
        return e;
    }

    [Fact]
    public void FillEventReadsANormalEventWithItsTwentyFourAnswers()
    {
        TestEngine.Reset();
        // The first English hunt event gives the warrior, three text lines and a reminder
        // question. It also gives 24 answers, and the HashSet count shows every combo appears
        // once.
        ScriptableEvent hunt = Fill("hunt", 1, LANGUAGES.EN);
        Assert.Equal(EVENT_CHARACTERS.WARRIOR, hunt.character);
        Assert.Equal(3, hunt.text.Count);
        Assert.StartsWith("Star-reader", hunt.text[0]);
        Assert.Equal("What do the stars say about the hunt?", hunt.m_questionReminder);
        Assert.Equal(24, hunt.m_eventAnswers.Count);
        // The ESPADA answer has two response lines, a warrior bonus of 3 and exactly one unlocked
        // event.
        EventAnswer espada = hunt.m_eventAnswers.Find(a => a.combo == COMBOS.ESPADA);
        Assert.Equal(2, espada.response.Length);
        Assert.Equal(BONUS.WARRIOR, espada.bonus.type);
        Assert.Equal(3, espada.bonus.quantity);
        Assert.Single(espada.unlockedEvents);
        Assert.Equal(24, new System.Collections.Generic.HashSet<COMBOS>(hunt.m_eventAnswers.ConvertAll(a => a.combo)).Count);

        // The Spanish version keeps the character but reads a different first line. Language picks
        // the text, while type and number pick the event.
        ScriptableEvent caza = Fill("hunt", 1, LANGUAGES.ES);
        Assert.Equal(EVENT_CHARACTERS.WARRIOR, caza.character);
        Assert.NotEqual(hunt.text[0], caza.text[0]);
    }

    [Fact]
    public void FillEventReadsNexusLinesAndFinalText()
    {
        TestEngine.Reset();
        // A nexus event fills three nexus lines that differ as compared, and it has no answers.
        ScriptableEvent council = Fill("council", 9, LANGUAGES.EN, nexus: true);
        Assert.Equal(EVENT_CHARACTERS.CHIEF, council.character);
        Assert.False(string.IsNullOrEmpty(council.chiefNexus));
        Assert.NotEqual(council.chiefNexus, council.townNexus);
        Assert.NotEqual(council.townNexus, council.warriorNexus);
        Assert.Empty(council.m_eventAnswers);

        // A final event reads four text lines and leaves the reminder empty.
        ScriptableEvent final = Fill("final_town", 12, LANGUAGES.EN, final: true);
        Assert.Equal(EVENT_CHARACTERS.FARMER, final.character);
        Assert.Equal(4, final.text.Count);
        Assert.Equal("", final.m_questionReminder);
    }

    [Fact]
    public void ProphecyAndFaceListsStopAtTheLastRow()
    {
        TestEngine.Reset();
        // Each language must give eight prophecies and seven face events. The last row is held in
        // lastProphecy or lastFaceEvent, and for prophecies it is shown not to be in the list.
        foreach (LANGUAGES language in new[] { LANGUAGES.EN, LANGUAGES.ES })
        {
            var prophecies = ScriptableObject.CreateInstance<ProphecyList>();
            prophecies.m_language = language;
            prophecies.FillList();
            Assert.Equal(8, prophecies.prophecies.Count);
            Assert.False(string.IsNullOrEmpty(prophecies.lastProphecy));
            Assert.DoesNotContain(prophecies.lastProphecy, prophecies.prophecies);

            var face = ScriptableObject.CreateInstance<FaceEventsList>();
            face.m_language = language;
            face.FillList();
            Assert.Equal(7, face.faceEvents.Count);
            Assert.Contains("%", face.faceEvents[0]);
            Assert.False(string.IsNullOrEmpty(face.lastFaceEvent));
        }
    }
}
