using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One run of the game as a player drives it: the registered scenes and prefabs, the frame loop,
/// the commands and the screen. The console program and the tests both go through here.
/// </summary>
public class Session
{
    /// <summary>Frames a drag takes to move from its start to its end.</summary>
    private const int DragFrames = 10;

    public Session(string dataPath, string scene = "Logo", TextWriter log = null)
    {
        // Host is global state. It is reset first, so every Session starts from the given data
        // folder.
        Host.Reset(dataPath);
        Host.Log = log ?? Console.Out;
        Prefabs.Register();
        Scenes.Register();
        Host.LoadScene(scene);
    }

    public string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    /// <summary>Runs one command line and returns what it prints.</summary>
    public string Run(string line)
    {
        // Null separators split on any whitespace; runs of it produce no empty words.
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing, so command scripts can hold notes.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return "";
        }
        try
        {
            switch (words[0])
            {
                case "wait":
                    Wait(Number(words, 1));
                    return "";
                case "click":
                    return Click(Rest(words, 1));
                case "tap":
                    return Hold(new Vector2(Number(words, 1), Number(words, 2)), 0);
                case "hold":
                    return Hold(new Vector2(Number(words, 1), Number(words, 2)), Number(words, 3));
                case "drag":
                    // Words after the start are joined with commas. "drag Slot 3.5 -2" gives the
                    // point "3.5,-2"; a target name of several words would also be comma-joined.
                    return words.Length < 3 ? "usage: drag <from> <to>" : Drag(words[1], string.Join(",", words.Skip(2)));
                case "offline":
                    Host.Offline = true;
                    return "";
                case "online":
                    Host.Offline = false;
                    return "";
                case "background":
                    Host.ApplicationPause(true);
                    return "";
                case "foreground":
                    Host.ApplicationPause(false);
                    return "";
                case "show":
                    return Show(words.Length > 1 ? Rest(words, 1) : null);
                case "quit":
                    Host.Quit();
                    return "";
                default:
                    return "unknown command: " + words[0] + " (wait, click, tap, hold, drag, offline, online, background, foreground, show, quit)";
            }
        }
        catch (FormatException)
        {
            return "bad number in: " + line;
        }
        catch (IndexOutOfRangeException)
        {
            return "missing argument in: " + line;
        }
    }

    /// <summary>
    /// Invariant culture, so "1.5" parses the same under any locale.
    /// </summary>
    private static float Number(string[] words, int i) { return float.Parse(words[i], CultureInfo.InvariantCulture); }
    private static string Rest(string[] words, int i) { return string.Join(" ", words.Skip(i)); }

    public void Wait(float seconds) { Host.Run(seconds); }

    private static void Frame(Vector2 screen, bool held)
    {
        // The pointer is set before the frame runs, so scripts in that frame see it.
        Input.SetPointer(screen, held);
        Host.Frame();
    }

    /// <summary>
    /// An active object by name: "Name", "Parent/Name", or "Name#2" for the second of that name;
    /// UI objects come before world objects.
    /// </summary>
    public static GameObject Find(string name)
    {
        // "#n" counts from 1. It is only split off when # is not the first character.
        int index = 1;
        int hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index))
        {
            name = name.Substring(0, hash);
        }
        string[] path = name.Split('/');
        List<GameObject> found = Host.AllSceneObjects()
            .Where(g => g.activeInHierarchy && Fits(g.transform, path))
            .OrderBy(g => g.transform is RectTransform ? 0 : 1)
            .ToList();
        return index >= 1 && index <= found.Count ? found[index - 1] : null;
    }

    private static bool Fits(Transform t, string[] path)
    {
        // Matches from the last path part upward. "A/B" finds any B whose parent is A, at any
        // depth.
        for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
        {
            if (t == null || t.name != path[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>Where an object is on the screen, in pixels.</summary>
    private static Vector2 ScreenPoint(GameObject go)
    {
        if (go.transform is RectTransform rt)
        {
            return rt.position;
        }
        Camera cam = Camera.main;
        // Without a main camera, world coordinates are taken as pixels.
        return cam == null ? (Vector2)go.transform.position : (Vector2)cam.WorldToScreenPoint(go.transform.position);
    }

    private static Vector2 WorldToScreen(Vector2 world)
    {
        Camera cam = Camera.main;
        return cam == null ? world : (Vector2)cam.WorldToScreenPoint(world);
    }

    /// <summary>Presses and releases the pointer on a named object, as a finger would.</summary>
    public string Click(string name)
    {
        GameObject go = Find(name);
        if (go == null)
        {
            return "no visible object named " + name;
        }
        Vector2 at = ScreenPoint(go);
        string covered = Covered(go, at);
        if (covered != null)
        {
            return covered;
        }
        // Press and release fall on two separate frames; the target is cleared afterward.
        EventSystem.Target(go, null);
        Frame(at, true);
        Frame(at, false);
        EventSystem.Target(null, null);
        return "";
    }

    /// <summary>A UI object whose rectangle lies wholly outside the screen can be neither seen nor reached.</summary>
    private static bool OffScreen(GameObject go)
    {
        if (!(go.transform is RectTransform rt))
        {
            return false;
        }
        Rect r = rt.ScreenRect();
        // A rectangle that only touches the screen edge counts as off the screen.
        return r.x + r.width <= 0 || r.x >= Screen.width || r.y + r.height <= 0 || r.y >= Screen.height;
    }

    /// <summary>A UI object off the screen or under another raycast target cannot be reached by a finger.</summary>
    private static string Covered(GameObject go, Vector2 at)
    {
        if (!(go.transform is RectTransform))
        {
            return null;
        }
        if (OffScreen(go))
        {
            return go.name + " is off the screen";
        }
        GameObject top = EventSystem.RaycastUI(at);
        // Hitting nothing, or the object or one of its children (a button's label), counts as
        // reachable.
        if (top == null || top.transform.IsChildOf(go.transform))
        {
            return null;
        }
        return go.name + " is covered by " + top.name;
    }

    /// <summary>Presses at a world point, keeps the pointer there for some seconds, then releases.</summary>
    public string Hold(Vector2 world, float seconds)
    {
        Vector2 at = WorldToScreen(world);
        // At least one held frame, so "tap" (0 seconds) still presses once. If FrameRate were 60,
        // 0.5 seconds would hold 30 frames, then release on one more.
        int frames = Math.Max(1, (int)Math.Round(seconds * Host.FrameRate));
        for (int i = 0; i < frames; i++)
        {
            Frame(at, true);
        }
        Frame(at, false);
        return "";
    }

    /// <summary>Presses on a UI object and moves to another object, or to a world point "x,y", then lets go.</summary>
    public string Drag(string from, string to)
    {
        GameObject start = Find(from);
        if (start == null)
        {
            return "no visible object named " + from;
        }
        GameObject target = null;
        Vector2 end;
        string[] xy = to.Split(',');
        float x, y;
        // "x,y" is tried as a world point first, so an object named like "1,2" can never be a
        // target.
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
        {
            end = WorldToScreen(new Vector2(x, y));
        }
        else
        {
            target = Find(to);
            if (target == null)
            {
                return "no visible object named " + to;
            }
            end = ScreenPoint(target);
        }
        Vector2 begin = ScreenPoint(start);
        // Only the start is checked for covering; the target is not.
        string covered = Covered(start, begin);
        if (covered != null)
        {
            return covered;
        }
        EventSystem.Target(start, target);
        Frame(begin, true);
        // The first move is a few pixels, past the drag threshold, while the pointer is still on the start.
        Vector2 step = (end - begin).normalized * 5;
        Frame(begin + step, true);
        for (int i = 1; i <= DragFrames; i++)
        {
            Frame(begin + step + (end - begin - step) * ((float)i / DragFrames), true);
        }
        Frame(end, false);
        EventSystem.Target(null, null);
        return "";
    }

    /// <summary>The screen as text: every visible text, button and picture, the world's objects, and what was heard and shown.</summary>
    public string Show(string under = null)
    {
        StringBuilder s = new StringBuilder();
        // Gold is read from MoneyAndMainFenceManager.gold in every scene.
        s.Append("scene ").Append(Scene).Append("   gold ").Append(MoneyAndMainFenceManager.gold);
        if (Scene == "Main" && GameManager.Instance != null)
        {
            s.Append("   state ").Append(GameManager.Instance.state);
        }
        if (Time.timeScale == 0)
        {
            s.Append("   (time stopped)");
        }
        // Any playing looped clip is reported as music.
        foreach (AudioSource music in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.loop && a.isPlaying && a.clip != null))
        {
            s.Append("   playing ").Append(music.clip.name);
        }
        s.AppendLine();
        IEnumerable<GameObject> roots = Host.AllSceneObjects().Where(g => g.transform.parent == null);
        // An unknown name returns only the error; the heard lists are kept for the next show.
        if (under != null)
        {
            GameObject top = Find(under);
            if (top == null)
            {
                return "no visible object named " + under;
            }
            roots = new[] { top };
        }
        foreach (GameObject root in roots.ToList())
        {
            Describe(root, s, 0);
        }
        Heard(s, "sounds", Host.Sounds);
        Heard(s, "ads", Host.Ads);
        Heard(s, "opened", Host.Urls);
        return s.ToString();
    }

    private static void Heard(StringBuilder s, string what, List<string> list)
    {
        if (list.Count > 0)
        {
            s.Append(what).Append(": ").AppendLine(string.Join(", ", list));
            // Cleared, so each show reports only what happened since the previous one.
            list.Clear();
        }
    }

    private static void Describe(GameObject go, StringBuilder s, int depth)
    {
        if (!go.activeInHierarchy)
        {
            return;
        }
        // An off-screen or unlisted object adds no line and no indent, but its children are still
        // walked.
        string line = OffScreen(go) ? null : Line(go);
        if (line != null)
        {
            s.Append(new string(' ', depth * 2)).AppendLine(line);
            depth++;
        }
        // A zombie and a level scale are each summed up in one line; their children are not
        // listed.
        if (go.GetComponent<Zombie>() != null || go.GetComponent<LevelScale>() != null)
        {
            return;
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Describe(go.transform.GetChild(i).gameObject, s, depth);
        }
    }

    private static string Line(GameObject go)
    {
        Zombie z = go.GetComponent<Zombie>();
        if (z != null)
        {
            // One word per Debuff child. Any kind other than fired or freezed reads "poisoned".
            string debuffs = string.Concat(go.GetComponentsInChildren<Debuff>().Select(d => d is FiredDebuff ? " burning" : d is FreezedDebuff ? " frozen" : " poisoned"));
            return "zombie " + go.name + " at " + At(go) + " health " + z.GetHealth().ToString("0.##", CultureInfo.InvariantCulture) + " " + z.GetZombieState() + debuffs;
        }
        TwoDLaserPack.LineBasedLaser line = go.GetComponent<TwoDLaserPack.LineBasedLaser>();
        TwoDLaserPack.SpriteBasedLaser beam = go.GetComponent<TwoDLaserPack.SpriteBasedLaser>();
        if (line != null || beam != null)
        {
            return "laser " + go.name + ((line != null ? line.laserActive : beam.laserActive) ? " on" : " off");
        }
        Obstacle o = go.GetComponent<Obstacle>();
        if (o != null)
        {
            return "obstacle " + go.name + " at " + At(go) + " durability " + o.GetDurability().ToString("0.#", CultureInfo.InvariantCulture);
        }
        Button b = go.GetComponent<Button>();
        Text label = go.GetComponentInChildren<Text>();
        if (b != null)
        {
            string state = b.enabled && b.interactable ? "" : " (disabled)";
            return "button " + go.name + (label != null && label.enabled && label.text != "" ? " \"" + label.text + "\"" : "") + state;
        }
        Text t = go.GetComponent<Text>();
        if (t != null && t.enabled && t.text != "" && t.color.a > 0.05f)
        {
            // A text inside a button already appears in the button's line.
            if (go.transform.parent != null && go.transform.parent.GetComponent<Button>() != null)
            {
                return null;
            }
            return "text " + go.name + ": " + t.text.Replace("\n", " / ");
        }
        LevelScale scale = go.GetComponent<LevelScale>();
        if (scale != null)
        {
            // A part counts as filled if it is pure green or its sprite name starts with "green".
            return "level " + go.name + ": " + string.Concat(scale.scaleParts.Select(p => p.color == Color.green || p.sprite != null && p.sprite.name.StartsWith("green") ? "#" : "-"));
        }
        Image image = go.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null && image.color.a > 0.05f)
        {
            // A picture a script has set shows its sprite; an unchanged panel with contents is left out.
            // A tint other than white (a blocked slot's red) is named.
            Color c = image.color;
            string tint = (c.r < 1 || c.g < 1 || c.b < 1 ? " (" + new Color(c.r, c.g, c.b, 1) + ")" : "")
                + (c.a < 0.95f ? string.Format(CultureInfo.InvariantCulture, " (alpha {0:0.##})", c.a) : "");
            // A sprite named as its object (ignoring "(Clone)") is the default picture and is not
            // named.
            if (image.sprite.name != go.name.Replace("(Clone)", ""))
            {
                return "image " + go.name + ": " + image.sprite.name + tint;
            }
            if (go.transform.childCount == 0)
            {
                return "image " + go.name + tint;
            }
        }
        // A scene object with a script, drawn by itself or by its first child (as the bonuses are).
        SpriteRenderer drawn = go.GetComponent<SpriteRenderer>()
            ?? (go.transform.childCount > 0 ? go.transform.GetChild(0).GetComponent<SpriteRenderer>() : null);
        // Only root world objects with at least one MonoBehaviour are listed.
        if (!(go.transform is RectTransform) && go.transform.parent == null && drawn != null && go.GetComponents<MonoBehaviour>().Length > 0)
        {
            Sprite picture = drawn.sprite;
            return "object " + go.name + " at " + At(go) + (picture != null && picture.name != go.name.Replace("(Clone)", "") ? ": " + picture.name : "");
        }
        return null;
    }

    private static string At(GameObject go)
    {
        Vector3 p = go.transform.position;
        return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", p.x, p.y);
    }
}
