/*
 * Turns a [column, row] grid into semicolon-separated text, the same layout CSVReader reads, and
 * writes it over an existing CSV under Assets/Resources/csv.
 */
using UnityEngine;
using System.IO;

public static class CSVWriter
{
    private static char separator = ';';

    static TextAsset textAsset;

    public static void WriteCsv(string fileName, string[,] lineData)
    {
        string data = "";

        // Separators go only between cells and newlines only between rows, so a grid with rows a,b
        // and c,d becomes "a;b\nc;d" with no trailing newline.
        for (int y = 0; y < lineData.GetLength(1); y++)
        {
            for (int x = 0; x < lineData.GetLength(0); x++)
            {
                data += lineData[x, y];
                if (x < lineData.GetLength(0) - 1)
                {
                    data += separator.ToString();
                }
            }

            if (y < lineData.GetLength(1) - 1)
            {
                data += "\n";
            }
        }

        // The file is written only when a Resources asset of that name already exists, and the
        // path is relative to the working directory.
        textAsset = (TextAsset)Resources.Load("csv/" + fileName, typeof(TextAsset));

        if (textAsset != null)
        {
            StreamWriter sw = new StreamWriter("Assets/Resources/csv/" + fileName + ".csv");
            sw.Write(data);
            sw.Close();

        }
    }
}
