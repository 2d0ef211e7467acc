// Stand-in for Easy Save 3's ES3Writer: collects a value or named properties as the stand-in's JSON.
using System.Text.Json.Nodes;
using ES3Internal;
using ES3Types;

public class ES3Writer
{
    JsonNode node;

    internal JsonNode Result { get { return node; } }

    JsonObject Properties { get { return node as JsonObject ?? (JsonObject)(node = new JsonObject()); } }

    public void WriteProperty(string name, object value) { Properties[name] = ES3Json.ToNode(value); }

    public void WriteProperty(string name, object value, ES3Type type) { Properties[name] = Nested(value, type); }

    public void WritePrivateField(string name, object objectContainingField)
    {
        Properties[name] = ES3Json.ToNode(ES3Reflection.GetField(objectContainingField.GetType(), name).GetValue(objectContainingField));
    }

    internal void WriteValue(JsonNode value) { node = value; }

    // What the given handler writes for the value, on a writer of its own.
    internal static JsonNode Nested(object value, ES3Type type)
    {
        var writer = new ES3Writer();
        type.Write(value, writer);
        return writer.node;
    }
}
