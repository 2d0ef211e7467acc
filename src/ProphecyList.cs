/*
 * Asset holding the prophecy lines for one language, read from the CSV at
 * "<language>/prophecies_<language>". FillList skips row 0 and adds column 1 of each row. It stops
 * at the first row whose column-0 key contains "last", and that row's text becomes lastProphecy.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Prophecy List", menuName = "Create new prophecy list")]
public class ProphecyList : ScriptableObject
{
    public LANGUAGES m_language;
    public List<string> prophecies;

    public string lastProphecy;


    public void FillList()
    {
        string[,] dataStrings = CSVReader.ReadCsv(m_language.ToString() + "/prophecies_" + m_language.ToString());

        prophecies = new List<string>();

        for (int i = 1; i < dataStrings.GetLength(1); i++)
        {
            if (!dataStrings[0, i].Contains("last"))
            {
                string prophecyText = dataStrings[1, i];
                prophecies.Add(prophecyText);
            }
            else
            {
                // If no such row exists, lastProphecy keeps its previous value.
                lastProphecy = dataStrings[1, i];
                break;
            }
        }

    }
}
