// The host does the engine's part for the game: it starts the Loading scene, runs frames at a fixed step,
// turns typed commands into the player's input (clicks, drags, keys) and prints what the screen holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Each frame advances 0.02 s, so one simulated second is 50 frames.
    /// </summary>
    public const float Step = 0.02f;

    /// <summary>
    /// Scene builders must be registered before Start can build "Loading" by name.
    /// </summary>
    public static void Boot()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.Start("Loading");
    }

    public static void Wait(float seconds)
    {
        // The frame count is rounded with Math.Round's default to-even rule. One second gives 50
        // frames, while 0.01 s gives 0.5, which rounds to 0 frames. The loop stops early once a
        // quit is requested.
        for (int i = 0; i < Math.Round(seconds / Step) && !Engine.QuitRequested; i++) Engine.Frame(Step);
    }

    /// <summary>The active object of that name; "name#2" is the second of several.</summary>
    public static GameObject Find(string name)
    {
        string[] parts = name.Split('#');
        // The part after '#' must be an integer, or int.Parse throws. A value of 0 or less skips
        // nothing and so returns the first match.
        int nth = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        return Ordered().Where(g => g.name == parts[0]).Skip(nth - 1).FirstOrDefault();
    }

    /// <summary>
    /// Lists each root object, followed by its hierarchy as GetComponentsInChildren returns it.
    /// Find's "#n" counting and the line order of Screen both follow this order.
    /// </summary>
    static IEnumerable<GameObject> Ordered() =>
        Engine.AllObjects.Where(g => g.transform.parent == null).SelectMany(g => g.GetComponentsInChildren<Transform>()).Select(t => t.gameObject);

    static List<GameObject> Chain(GameObject go)
    {
        var list = new List<GameObject>();
        // Walks from the object up to its root, so the object itself comes first. A null object
        // gives an empty list. Screen uses the list's length to set indentation.
        for (Transform t = go?.transform; t != null; t = t.parent) list.Add(t.gameObject);
        return list;
    }

    static void Each<T>(GameObject go, Action<T> act)
    {
        // As Unity's event system does, an exception in a handler is logged and the game goes on.
        foreach (T h in go.GetComponents<T>()) if (h is Behaviour b && b.isActiveAndEnabled)
            try { act(h); } catch (Exception e) { Engine.Fail(e); }
    }

    public static string Click(string name)
    {
        GameObject go = Find(name);
        if (go == null) return "no active object named " + name;
        // The pointer is moved over the object first, so handlers that read the mouse see it
        // there. Pointer handlers run before the three mouse messages, which are sent in Unity's
        // order, and one frame follows so their effects settle.
        SetMouse(go.transform.position);
        var data = new PointerEventData { hovered = Chain(go) };
        Each<IPointerClickHandler>(go, h => h.OnPointerClick(data));
        foreach (string message in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" }) Engine.SendMessage(go, message);
        Engine.Frame(Step);
        return "clicked " + name;
    }

    /// <summary>Drags from one object onto another, or onto a world point "x,y" (how the player aims on the playground).</summary>
    public static string Drag(string from, string to)
    {
        GameObject source = Find(from);
        if (source == null) return "no active object named " + from;
        GameObject target;
        Vector3 point;
        string[] xy = to.Split(',');
        // Any text with exactly one comma is read as a point and parsed with the invariant
        // culture. At that point the target is the first overlapping collider whose object has an
        // IDropHandler. If there is none, the target stays null, no drop is sent, and the reply
        // names the point text.
        if (xy.Length == 2)
        {
            point = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
            target = Physics2D.OverlapCircleAll(point, 0).Select(c => c.gameObject).FirstOrDefault(g => g.GetComponents<IDropHandler>().Length > 0);
        }
        else
        {
            target = Find(to);
            if (target == null) return "no active object named " + to;
            point = target.transform.position;
        }
        // As in Unity, the drag begins, and sends its first OnDrag, while the pointer is still over the source.
        var data = new PointerEventData { hovered = Chain(source) };
        SetMouse(source.transform.position);
        Each<IBeginDragHandler>(source, h => h.OnBeginDrag(data));
        Each<IDragHandler>(source, h => h.OnDrag(data));
        Engine.Frame(Step);
        SetMouse(point);
        data.hovered = Chain(target);
        // Ten drag frames over the target, 0.2 s of game time.
        for (int i = 0; i < 10; i++)
        {
            Each<IDragHandler>(source, h => h.OnDrag(data));
            Engine.Frame(Step);
        }
        // The aim line that the game drew before the drop, as show prints it.
        string aim = string.Concat(Ordered().Where(g => g.activeInHierarchy && g.GetComponent<LineRenderer>() != null).Select(Describe).Where(l => l != null).Select(l => "\n" + l));
        if (target != null) Each<IDropHandler>(target, h => h.OnDrop(data));
        Each<IEndDragHandler>(source, h => h.OnEndDrag(data));
        Engine.Frame(Step);
        return "dragged " + from + " to " + (target != null ? target.name : to) + aim;
    }

    /// <summary>Puts the pointer over a world point.</summary>
    public static void SetMouse(Vector3 world)
    {
        Camera cam = Camera.main;
        if (cam == null) return;
        // World units per pixel for an orthographic camera. With size 8 and a screen 800 px high,
        // that is 0.02, so a point 1 unit right of the camera lands 50 px right of the screen
        // centre. Without a main camera, the pointer is left where it was.
        float unit = cam.orthographicSize * 2 / UnityEngine.Screen.height;
        Vector3 c = cam.transform.position;
        Engine.SetMouse(new Vector3((world.x - c.x) / unit + UnityEngine.Screen.width / 2f, (world.y - c.y) / unit + UnityEngine.Screen.height / 2f, 0));
    }

    public static string Key(string key)
    {
        // The parse ignores case, so "space" gives Space. A numeric string also parses, as that
        // KeyCode value.
        if (!Enum.TryParse(key, true, out KeyCode code)) return "no key " + key;
        Engine.PressKey(code);
        Engine.Frame(Step);
        return "pressed " + code;
    }

    /// <summary>The active objects with their texts, positions and states.</summary>
    public static string Screen()
    {
        var sb = new StringBuilder();
        sb.AppendLine($"== scene {SceneManager.GetActiveScene().name}, {Time.time:0.00} s");
        // Panels that the game hides by moving them off the canvas (backpack, smelter) aren't on the screen.
        foreach (GameObject g in Ordered().Where(g => g.activeInHierarchy && !(g.transform is RectTransform
            && (Math.Abs(g.transform.position.x) >= 1000 || Math.Abs(g.transform.position.y) >= 1200))))
        {
            string line = Describe(g);
            // Indentation is two spaces per level of depth, capped at four levels. A root gets
            // none, and anything five or more levels deep gets eight spaces.
            if (line != null) sb.AppendLine(new string(' ', Math.Min(Chain(g).Count - 1, 4) * 2) + line);
        }
        foreach (string label in Engine.GuiLabels) sb.AppendLine("gui: " + label);
        AudioSource music = SoundManager.instance != null ? SoundManager.instance.Music : null;
        sb.AppendLine("music: " + (music != null && music.isPlaying ? music.clip.name : "none"));
        sb.AppendLine("sounds since the last show: " + string.Join(", ", Engine.Sounds.Where(c => !Content.Music.Contains(c)).Select(c => c.name)));
        // Clearing the list here means each show reports only the sounds played since the previous
        // one.
        Engine.Sounds.Clear();
        if (Backpack.main) sb.AppendLine("backpack " + (Backpack.isHidden ? "closed" : "open") + (Backpack.isFixed ? ", fixed" : ""));
        return sb.ToString().TrimEnd();
    }

    static string Rgb(Color c) => string.Format(CultureInfo.InvariantCulture, "colour ({0:0.##}, {1:0.##}, {2:0.##})", c.r, c.g, c.b);

    static string At(GameObject g) => string.Format(CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##})", g.transform.position.x, g.transform.position.y);

    static string Describe(GameObject g)
    {
        // Each recognised component adds a part. Returning null when nothing matched tells the
        // callers to skip the object.
        var parts = new List<string>();
        // Rich-text tags such as <b> are stripped, and empty texts are skipped.
        if (g.GetComponent<Text>() is Text t && t.text != "") parts.Add("\"" + Regex.Replace(t.text, "<[^>]*>", "") + "\"");
        if (g.GetComponent<Button>() is Button b) parts.Add(b.IsInteractable() ? "button" : "button (disabled)");
        if (g.GetComponent<Toggle>() is Toggle tg) parts.Add((tg.isOn ? "toggle on" : "toggle off") + (tg.IsInteractable() ? "" : " (locked)"));
        if (g.GetComponent<HPBar>() is HPBar hp) parts.Add(string.Format(CultureInfo.InvariantCulture, "width {0:0.#}", hp.sprite.rectTransform.sizeDelta.x));
        if (g.GetComponent<Image>() is Image im && im.color != Color.white) parts.Add(Rgb(im.color));
        if (Roulette.instance != null && g.transform == Roulette.instance.arrow)
        {
            Vector3 up = g.transform.rotation * Vector3.up;
            // Gives the arrow's heading in degrees, counter-clockwise from straight up and kept
            // within 0 to 360. Pointing left gives 90, and pointing right gives atan2(-1, 0) =
            // -90, which becomes 270.
            parts.Add(string.Format(CultureInfo.InvariantCulture, "angle {0:0}", (Math.Atan2(-up.x, up.y) * 180 / Math.PI + 360) % 360));
        }
        if (g.GetComponent<TurretPlatform>() is TurretPlatform tp)
            parts.Add("protection " + tp.protections.Count(p => p != null && p.gameObject.activeInHierarchy && !p.isDestroying) + " left");
        if (g.GetComponent<Scrollbar>() is Scrollbar sc) parts.Add(string.Format(CultureInfo.InvariantCulture, "bar {0:0.00}", sc.size));
        if (g.GetComponent<ItemMB>() is ItemMB item && item.dropD != null) parts.Add(item.dropD.title + " x" + item.count);
        if (g.GetComponent<Turret>() is Turret tu) parts.Add(tu.turretState + At(g));
        // Plain SolidThings such as the walls are skipped, but breakable ones are listed. For
        // breakables, the enabled crack overlays are named in the order 75, 50, 25.
        if (g.GetComponent<ThingMB>() is ThingMB th && !(th is SolidThing && !(th is SolidThingBreakable)))
            parts.Add((th is BlockMB bm && bm.blockD != null ? bm.blockD.title : th.GetType().Name) + " hp " + th.hp + At(g)
                + (th is SolidThingBreakable sb ? string.Concat(new[] { sb.cracks75, sb.cracks50, sb.cracks25 }.Where(c => c.enabled).Select(c => ", " + c.name)) : ""));
        if (g.GetComponent<BulletBall>() is BulletBall ball) parts.Add("ball" + At(g));
        if (g.GetComponent<Drop>() is Drop d) parts.Add("drop " + d.dropD?.title + At(g));
        if (g.GetComponent<LineRenderer>() is LineRenderer lr && lr.enabled && lr.positionCount > 1)
            parts.Add("aim " + string.Join(" ", Enumerable.Range(0, lr.positionCount).Select(i => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", lr.GetPosition(i).x, lr.GetPosition(i).y))));
        // Text meshes on an object that itself carries a SolidThingBreakable are left out.
        if (g.GetComponent<TextMesh>() is TextMesh tm && tm.text != "" && g.GetComponent<SolidThingBreakable>() == null) parts.Add("\"" + tm.text + "\"" + At(g));
        return parts.Count == 0 ? null : g.name + ": " + string.Join(", ", parts);
    }
}
