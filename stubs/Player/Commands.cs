// The player's typed commands, one a line: they feed the input stand-ins and run frames.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public static class Commands
{
    public const float FrameTime = 1f / 30f;

    static void Frame() { EngineHost.Step(FrameTime); }
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    static string N(float v) { return v.ToString("0.00", CultureInfo.InvariantCulture); }

    // Runs one command; false ends the player.
    public static bool Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string arg = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words[0])
            {
                case "quit": return false;
                case "wait": EngineHost.Run(Number(arg), FrameTime); break;
                case "press": InputFeed.Press(arg); Frame(); Frame(); break;
                case "hold": InputFeed.Hold(arg); Frame(); break;
                case "release": InputFeed.Release(arg); Frame(); break;
                case "axis": { int i = arg.LastIndexOf(' '); InputFeed.SetAxis(arg.Substring(0, i), Number(arg.Substring(i + 1))); Frame(); break; }
                case "key": InputFeed.PressButton(arg); Frame(); Frame(); break;
                case "device": InputFeed.Device(arg); break;
                case "go": Go(Find(arg)); break;
                case "look": Look(Find(arg)); break;
                case "click": Click(Find(arg)); break;
                case "slide": { int i = arg.LastIndexOf(' '); Find(arg.Substring(0, i)).GetComponent<Slider>().value = Number(arg.Substring(i + 1)); Frame(); break; }
                case "choose": { int i = arg.LastIndexOf(' '); Find(arg.Substring(0, i)).GetComponent<TMP_Dropdown>().value = (int)Number(arg.Substring(i + 1)); Frame(); break; }
                case "show": Print(Show(Find(arg))); break;
                default: Print("Unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is NullReferenceException)
        {
            Print("Can't do '" + line.Trim() + "': " + e.Message);
        }
        return !EngineHost.QuitRequested;
    }

    static void Print(string line)
    {
        // Unity's Debug class has no Output member; this one is flushed first so that log text
        // already buffered is written out before the printed line.
        Debug.Output.Flush();
        Console.WriteLine(line);
    }

    public static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name) ?? UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => Path(g).EndsWith("/" + name));
        if (!go) throw new ArgumentException("no active object named " + name);
        return go;
    }

    static string Path(GameObject go) { return (go.transform.parent ? Path(go.transform.parent.gameObject) : "") + "/" + go.name; }

    static Transform Body() { return UnityEngine.Object.FindObjectOfType<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().transform; }

    static void Go(GameObject target)
    {
        Body().position = target.transform.position;
        Frame();
    }

    // The camera the player sees through: the active one drawn last.
    public static Camera View()
    {
        return UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled).OrderByDescending(c => c.depth).FirstOrDefault();
    }

    // Moves the mouse, frame by frame, until the centre of the view is on the target.
    static void Look(GameObject target)
    {
        float gainX = 2, gainY = 2;
        for (int i = 0; i < 120; i++)
        {
            Camera cam = View();
            Vector3 local = Quaternion.Inverse(cam.transform.rotation) * (target.transform.position - cam.transform.position);
            float yaw = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;
            float pitch = Mathf.Atan2(local.y, new Vector2(local.x, local.z).magnitude) * Mathf.Rad2Deg;
            if (Mathf.Abs(yaw) < 0.2f && Mathf.Abs(pitch) < 0.2f) break;
            float mx = Mathf.Clamp(yaw / gainX, -20, 20), my = Mathf.Clamp(pitch / gainY, -20, 20);
            InputFeed.SetInputAxis("Mouse X", mx);
            InputFeed.SetInputAxis("Mouse Y", my);
            Frame();
            Vector3 after = Quaternion.Inverse(cam.transform.rotation) * (target.transform.position - cam.transform.position);
            float turnedX = yaw - Mathf.Atan2(after.x, after.z) * Mathf.Rad2Deg;
            float turnedY = pitch - Mathf.Atan2(after.y, new Vector2(after.x, after.z).magnitude) * Mathf.Rad2Deg;
            if (Mathf.Abs(mx) > 0.01f && turnedX / mx > 0.05f) gainX = turnedX / mx;
            if (Mathf.Abs(my) > 0.01f && turnedY / my > 0.05f) gainY = turnedY / my;
        }
        InputFeed.SetInputAxis("Mouse X", 0);
        InputFeed.SetInputAxis("Mouse Y", 0);
        Frame();
    }

    static void Click(GameObject target)
    {
        Button button = target.GetComponent<Button>();
        if (!button) throw new ArgumentException(target.name + " is not a button");
        button.OnPointerClick(new PointerEventData(EventSystem.current));
        Frame();
    }

    public static string Show(GameObject go)
    {
        string s = go.name + ": active=" + go.activeInHierarchy;
        Graphic g = go.GetComponent<Graphic>();
        if (g) s += " enabled=" + g.enabled + " alpha=" + N(g.color.a);
        CanvasGroup cg = go.GetComponent<CanvasGroup>();
        if (cg) s += " alpha=" + N(cg.alpha);
        TMP_Text tmp = go.GetComponent<TMP_Text>();
        if (tmp) s += " text=\"" + tmp.text + "\"";
        Text text = go.GetComponent<Text>();
        if (text) s += " text=\"" + text.text + "\"";
        Selectable sel = go.GetComponent<Selectable>();
        if (sel) s += " interactable=" + sel.interactable;
        Slider slider = go.GetComponent<Slider>();
        if (slider) s += " value=" + N(slider.value);
        TMP_Dropdown dd = go.GetComponent<TMP_Dropdown>();
        if (dd) s += " value=" + dd.value + " (" + dd.options[dd.value].text + ")";
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio) s += " clip=" + (audio.clip ? audio.clip.name : "None") + " volume=" + N(audio.volume) + " playing=" + audio.isPlaying;
        PostProcessVolume volume = go.GetComponent<PostProcessVolume>();
        if (volume)
            foreach (PostProcessEffectSettings effect in volume.profile.settings)
                foreach (FieldInfo field in effect.GetType().GetFields())
                    if (field.GetValue(effect) is FloatParameter parameter) s += " " + effect.GetType().Name + "." + field.Name + "=" + N(parameter.value);
        PostProcessLayer layer = go.GetComponent<PostProcessLayer>();
        if (layer)
            foreach (PropertySheet sheet in layer.context.command.blits.Select(b => b.sheet).Distinct())
                foreach (var property in sheet.properties.m_props.floats) s += " " + sheet.shader + "." + Shader.PropertyName(property.Key) + "=" + N(property.Value);
        if (go.transform is RectTransform rect) s += " pos=(" + N(rect.anchoredPosition.x) + ", " + N(rect.anchoredPosition.y) + ")";
        return s;
    }
}
