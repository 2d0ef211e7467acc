/*
 * Holds one dialogue event as an asset and can fill itself from a per-language CSV table that
 * CSVReader.ReadCsv returns indexed as [column, row]. FillEvent finds the header row whose column
 * 0 contains eventType and whose column 1 equals number, then reads the character, the text lines
 * and either the question reminder or the nexus texts, and for ordinary events 24 answers at fixed
 * row offsets. Unlocked events are loaded from Resources as other ScriptableEvent assets.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class will be used to store the information about each event that will be used in the project:
///     The number of the question that the event refers to.
///     Which character interacts with the player.
///     The text that says the character.
///     The possible answers to give.
///     Whether the event is a nexus or a final event.
/// </summary>
[CreateAssetMenu(fileName = "New Binary Event", menuName = "Create new binary event")]
public class ScriptableEvent : ScriptableObject
{
    public string eventType;
    public int number;
    public LANGUAGES m_language;
    public bool isNexus;

    public bool isFinal;

    public EVENT_CHARACTERS character;

    public List<string> text;

    [Space(15)]
    public string m_questionReminder;

    [Space(15)]
    public List<EventAnswer> m_eventAnswers;

    public string chiefNexus;
    public string warriorNexus;
    public string townNexus;


    public void FillEvent()
    {
        string[,] events = CSVReader.ReadCsv(m_language.ToString()+"/events_"+m_language.ToString());

        for (int i = 0; i < events.GetLength(1); i++)
        {
            int count = 0;

            if (events[0, i].Contains(eventType) && events[1, i] == number.ToString())
            {
                // The character name sits in column 2 of the row below the header.
                character = (EVENT_CHARACTERS)System.Enum.Parse(typeof(EVENT_CHARACTERS), events[2, i + 1]);

                for (int k = i; k < events.GetLength(1); k++)
                {
                    // Scans down to the first row with a non-empty column 5; that row anchors the
                    // other offsets: reminder at k-1, nexus texts at k+1, k+3 and k+5, and the
                    // line count in column 6 of k-2.
                    if (events[5,k] != "")
                    {
                        if (!isNexus && !isFinal)
                        {
                            
                            m_questionReminder = events[7, k - 1];
                        }

                        if (isNexus)
                        {
                            chiefNexus = events[7, k + 1];
                            townNexus = events[7, k + 3];
                            warriorNexus = events[7, k + 5];
                        }
                        

                        count = int.Parse(events[6, k - 2]);

                        text = new List<string>();

                        // Takes the count rows that end just before k-1: with k=20 and count=3 it
                        // reads rows 16, 17 and 18.
                        for (int j = k -count -1; j < k - 1; j++)
                        {
                            text.Add(events[7, j]);
                        }

                        break;
                    }
                }
                
                if (!isNexus && !isFinal)
                {
                    m_eventAnswers = new List<EventAnswer>();
                    // Answers start count+5 rows below the header: with i=10 and count=3 it reads
                    // rows 18 to 41.
                    for (int l = i+2 +count+3; l < i + 2 +count+3 + 24; l++)
                    {
                        EventAnswer answer;

                        answer = new EventAnswer(); 

                        answer.response = events[7, l].Split('%');

                        // Column 12 holds "type_quantity"; the type is parsed from the upper-cased
                        // part before '_', and the quantity from the part after it.
                        if (events[12, l].Contains("warrior") || events[12, l].Contains("chief") || events[12, l].Contains("town"))
                        {
                            string[] bonus = events[12, l].Split('_');
                            answer.bonus.type = (BONUS)System.Enum.Parse(typeof(BONUS), bonus[0].ToUpper());
                            answer.bonus.quantity = int.Parse(bonus[1]);
                        }

                        answer.combo = (COMBOS)System.Enum.Parse(typeof(COMBOS), events[10, l]);

                        // Column 11 lists ids separated by '/'; ids with no '_' are skipped, and
                        // the rest load from "Events/<language>/<text before first
                        // '_'>/<id>_<language>".
                        string[] unlockedEvents = events[11, l].Split('/');
                        answer.unlockedEvents = new List<ScriptableEvent>();

                        for (int j = 0; j < unlockedEvents.Length; j++)
                        {
                            if (unlockedEvents[j] != "")
                            {
                                int indexOfUnderscore = unlockedEvents[j].IndexOf('_');
                                if (indexOfUnderscore != -1)
                                {
                                    string substring = unlockedEvents[j].Substring(0, indexOfUnderscore);
                                    ScriptableEvent ev = Resources.Load<ScriptableEvent>("Events/"+m_language.ToString()+"/" + substring + "/" + unlockedEvents[j] + "_" + m_language.ToString());
                                    answer.unlockedEvents.Add(ev);
                                }
                            }
                        }

                        m_eventAnswers.Add(answer);
                    }

                    // Only ordinary events return here; for nexus and final events the loop keeps
                    // scanning later rows.
                    return;
                }
            }
        }
    }

    
}
