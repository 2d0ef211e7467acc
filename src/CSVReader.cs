/*
 * Loads a semicolon-separated table by name and returns it as a grid indexed [column, row]. While
 * debugMode is true, the persistent-data copy is skipped and the text comes from a TextAsset under
 * Resources/csv. A missing or empty source logs an error and returns null.
 */
using UnityEngine;
using System.IO;

public static class CSVReader
{
    private static char separator = ';';
    static TextAsset textAsset;

    static bool debugMode = true;

    /// <summary>
    /// The first row sets the column count. Extra cells in later rows are dropped, and short rows
    /// leave null cells: for "a;b\nc" the result is 2x2 with [0,1]="c" and [1,1]=null.
    /// </summary>
    public static string[,] ReadCsv(string fileName)
    {
        string[,] output;
        string data = "";

        if (File.Exists(Application.persistentDataPath + '/' + fileName) && !debugMode)
        {
            var sr = new StreamReader(Application.persistentDataPath + '/' + fileName);
            data = sr.ReadToEnd();
            sr.Close();            
        }
        else
        {
            textAsset = (TextAsset)Resources.Load("csv/" + fileName, typeof(TextAsset));

            if (textAsset != null)
            {
                data = textAsset.text;
                data.Replace(";", " ; ");
            }
            else
            {
                Debug.LogError("File doesn´t found in resources: " + fileName);
            }
        }
       
        if (data != "")
        {
            // Split CSV into rows
            string[] rows = data.Split('\n');
            // Amount of columns in first row
            string[] firstRowColumns = rows[0].Split(separator);
            // Size of our "spreadsheet"/table
            output = new string[firstRowColumns.Length, rows.Length];
            for (int y = 0; y < rows.Length; y++)
            {
                string[] columns = rows[y].Split(separator);
                for (int x = 0; x < columns.Length && x < firstRowColumns.Length; x++)
                {
                    output[x, y] = columns[x];
                }              
            }

            return output;
        }
        else
        {
            Debug.LogError("This CSV path doesn´t exist: " + fileName);
        }
        return null;
    }
}
