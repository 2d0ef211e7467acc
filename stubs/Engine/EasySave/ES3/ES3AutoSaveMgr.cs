// Stand-in for Easy Save 3's ES3AutoSaveMgr: saves to / loads from SaveData.es3 every component of
// the scene whose type has an ES3 type handler, through that handler's WriteComponent/ReadComponent.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using ES3Internal;
using ES3Types;
using UnityEngine;

public class ES3AutoSaveMgr : MonoBehaviour
{
    const string SaveFile = "SaveData.es3";
    const string SaveKey = "AutoSave";

    public void Save()
    {
        var saved = new JsonObject();
        foreach (ES3ComponentType es3Type in ES3TypeMgr.ComponentTypes)
            foreach (var (id, component) in SceneComponents(es3Type.type))
            {
                var writer = new ES3Writer();
                es3Type.Write(component, writer);
                saved[id] = writer.Result ?? new JsonObject();
            }
        ES3Json.StoreKey(SaveFile, SaveKey, saved);
    }

    public void Load()
    {
        JsonObject root = ES3Json.ReadFile(SaveFile);
        if (root == null || !(root[SaveKey] is JsonObject saved)) return;
        foreach (ES3ComponentType es3Type in ES3TypeMgr.ComponentTypes)
            foreach (var (id, component) in SceneComponents(es3Type.type))
                if (saved[id] is JsonObject properties)
                    es3Type.ReadInto<Component>(new ES3Reader(properties), component);
    }

    // Each component is known by its object's path in the scene, its type and its place among
    // components of that path and type, which stay the same when the scene is built again.
    static List<(string, Component)> SceneComponents(Type type)
    {
        var found = new List<(string, Component)>();
        var seen = new Dictionary<string, int>();
        foreach (Component component in FindObjectsOfType(type))
        {
            string id = PathOf(component.transform) + "|" + type.FullName;
            seen.TryGetValue(id, out int n);
            seen[id] = n + 1;
            found.Add((id + "#" + n, component));
        }
        return found;
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
    }
}
