// Stand-in for Easy Save 3's ES3 API: Save/Load a value by key in an .es3 file (stand-in JSON)
// under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using ES3Internal;

public static class ES3
{
    public static void Save<T>(string key, T value, string filePath)
    {
        ES3Json.StoreKey(filePath, key, ES3Json.ToNode(value));
    }

    public static T Load<T>(string key, string filePath)
    {
        JsonObject root = ES3Json.ReadFile(filePath);
        if (root == null) throw new FileNotFoundException("File \"" + ES3Json.FullPath(filePath) + "\" could not be found.");
        if (!root.TryGetPropertyValue(key, out JsonNode value))
            throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + ES3Json.FullPath(filePath) + "\".");
        return (T)ES3Json.FromNode(value, typeof(T));
    }
}
