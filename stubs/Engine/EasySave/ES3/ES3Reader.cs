// Stand-in for Easy Save 3's ES3Reader: walks the properties of a saved value (stand-in JSON)
// by name and reads each one as the caller asks.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using ES3Internal;
using ES3Types;

public class ES3Reader
{
    readonly JsonNode node;
    JsonNode current;

    internal ES3Reader(JsonNode node) { this.node = node; }

    internal JsonNode Value { get { return node; } }

    // Each step makes that property's value the one the next Read or Skip takes.
    public IEnumerable<string> Properties
    {
        get
        {
            if (!(node is JsonObject properties)) yield break;
            foreach (var property in properties.ToList())
            {
                current = property.Value;
                yield return property.Key;
            }
        }
    }

    public T Read<T>() { return (T)ES3Json.FromNode(current, typeof(T)); }

    public T Read<T>(ES3Type type) { return (T)type.Read<T>(new ES3Reader(current)); }

    // Values are held by name, so passing over one only drops it.
    public void Skip() { current = null; }

    public void SetPrivateField(string name, object value, object objectContainingField)
    {
        ES3Reflection.GetField(objectContainingField.GetType(), name).SetValue(objectContainingField, value);
    }
}
