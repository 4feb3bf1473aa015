// The start: does the Unity host's part on the engine stand-in in stubs/. It builds the menu or the
// game scene from the scripts, runs one frame, then runs the commands read from standard input, one
// a line (see README.md), and saves PlayerPrefs when input ends, as Unity does on quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

var scene = new Scene(args.Length > 0 ? args[0] : "menu");
Console.WriteLine(scene.Describe());
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(scene.Do(line));
}
PlayerPrefs.Save();

/// <summary>
/// A scene built in code: each script on a GameObject of its own name, and a blank placeholder
/// GameObject, named after the field, for each GameObject, Text, Image and AudioSource it holds.
/// </summary>
public class Scene
{
    const float FrameTime = 0.1f;
    // What the scene starts with hidden; the sound and quality buttons start as SoundON and HIGHON leave them.
    static readonly string[] Hidden = ("quitpl levelpnel OPtpl Nocoin Purchased M4cEqui ds1Equi mw3Equi landequi mounequi " +
        "ON OFFc HIGH LOWc MEDIUMc t1 t2 t3 t4 levels PointerImages CompletePanel FailedPanel PausePanel text2time text1Bull").Split(' ');
    readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    readonly List<GameObject> objects = new List<GameObject>();

    public Scene(string name)
    {
        Engine.Reset();
        var manager = Add<GameManager>();
        if (name == "menu")
        {
            Add<GUIManager>().gameObject.AddComponent<Animation>();
            Add<UNLOCKLevel>();
        }
        else if (name == "game")
        {
            manager.levelNum = 0;
            manager.levelTime = 60;
            manager.bottlesNum = 3;
            manager.BulletNum = 10;
            Add<Tutorial>();
            Add<UNLOCKLevel>();
            Add<LevelManager>();
            var player = Make("Player", true);
            player.tag = "Player";
            player.AddComponent<AudioSource>().volume = 0.5f;
            Add<SetPlayerPos>().transform.position = new Vector3(5, 0, 2);
            var target = Add<MoveObject>();
            target.speed = 1;
            target.minDist = 0.05f;
            target.waypoints = new[] { new Vector3(2, 0, 0), new Vector3(2, 0, 2), new Vector3(0, 0, 2) }.Select((p, i) =>
            {
                var waypoint = Make("waypoints" + i, true);
                waypoint.transform.position = p;
                return waypoint;
            }).ToArray();
        }
        else
        {
            throw new ArgumentException("no scene named " + name + ": menu or game");
        }
        foreach (var script in scripts)
        {
            foreach (var field in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
            {
                field.SetValue(script, Blank(field.Name, field.FieldType, !Hidden.Contains(field.Name)));
            }
        }
        Engine.Frame(FrameTime);
    }

    T Add<T>() where T : MonoBehaviour, new()
    {
        var script = Make(typeof(T).Name, true).AddComponent<T>();
        scripts.Add(script);
        return script;
    }

    GameObject Make(string name, bool active)
    {
        var o = new GameObject(name);
        o.SetActive(active);
        objects.Add(o);
        return o;
    }

    object Blank(string name, Type type, bool active)
    {
        if (type.IsArray)
        {
            var array = Array.CreateInstance(type.GetElementType(), 5);
            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(Blank(name + i, type.GetElementType(), active), i);
            }
            return array;
        }
        if (type == typeof(GameObject))
        {
            return Make(name, active);
        }
        if (type == typeof(Text) || type == typeof(Image) || type == typeof(AudioSource))
        {
            return typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(Make(name, active), null);
        }
        return null;
    }

    public GameObject Find(string name)
    {
        return objects.FirstOrDefault(o => o.name == name);
    }

    /// <summary>
    /// Runs one command and gives the line it prints: the scene, a field's value, or what is unknown.
    /// </summary>
    public string Do(string command)
    {
        var words = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "", name = words.Length > 1 ? words[1] : "";
        switch (verb)
        {
            case "click":
                var script = scripts.FirstOrDefault(s => s.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
                if (script == null)
                {
                    return "unknown method " + name;
                }
                script.GetType().GetMethod(name).Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
                break;
            case "show":
            case "hide":
                var o = Find(name);
                if (o == null)
                {
                    return "unknown object " + name;
                }
                o.SetActive(verb == "show");
                break;
            case "key":
                if (!Enum.TryParse(name, out KeyCode key))
                {
                    return "unknown key " + name;
                }
                Engine.Frame(FrameTime, key);
                break;
            case "wait":
                if (!float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    return "unknown time " + name;
                }
                for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
                {
                    Engine.Frame(FrameTime);
                }
                break;
            case "set":
            case "get":
                var parts = name.Split('.');
                var owner = scripts.FirstOrDefault(s => s.GetType().Name == parts[0]);
                var field = parts.Length == 2 ? owner?.GetType().GetField(parts[1]) : null;
                if (field == null)
                {
                    return "unknown field " + name;
                }
                if (verb == "get")
                {
                    return name + " " + field.GetValue(owner);
                }
                field.SetValue(owner, Convert.ChangeType(words.Length > 2 ? words[2] : "", field.FieldType, CultureInfo.InvariantCulture));
                break;
            default:
                return "unknown command " + command;
        }
        return Describe();
    }

    /// <summary>
    /// The active GameObjects, each with its text or fill where it has one and its position where it
    /// isn't at the origin.
    /// </summary>
    public string Describe()
    {
        return string.Join(" ", objects.Where(o => o.activeSelf).Select(o =>
        {
            var text = o.GetComponent<Text>();
            var image = o.GetComponent<Image>();
            var position = o.transform.position;
            return o.name + (text != null ? "=\"" + text.text + "\"" : "") + (image != null ? "=" + image.fillAmount : "")
                + (position.Equals(default(Vector3)) ? "" : "@" + position);
        }));
    }
}
