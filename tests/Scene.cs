// What a scene file would hold, built by hand: objects with the names the scripts look up and the
// components they read. Tests then play them through StandIn.Host as a player would.
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    /// <summary>A new world with the named level loaded and nothing in it yet.</summary>
    public static void Load(string level)
    {
        Host.NewWorld();
        Host.LoadScene(level);
        // What a fresh start of the game holds in the statics that no level's Start resets.
        Home.level_clear = false;
        Home.curr_level = 0;
        Key.can_open = false;
        Layer16.zoom = false;
    }

    /// <summary>Sets a field as the scene's inspector would.</summary>
    public static void Inspect(object target, string field, object value) { target.GetType().GetField(field).SetValue(target, value); }

    /// <summary>Views made with the script on each and handed to the controller's fields of the same name.</summary>
    public static GameObject[] Views<T>(object controller, params string[] names) where T : Component, new()
    {
        return names.Select(n =>
        {
            var v = Obj(n).With<T>();
            Inspect(controller, n, v);
            return v;
        }).ToArray();
    }

    /// <summary>Asserts that of all the views only the one at index is shown.</summary>
    public static void Shows(GameObject[] views, int index)
    {
        Assert.Equal(new[] { views[index].name }, views.Where(v => v.activeSelf).Select(v => v.name));
    }

    /// <summary>A sprite object with a 2D collider, as the views, items and buttons are.</summary>
    public static GameObject Obj(string name, GameObject parent = null, string sprite = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.AddComponent<SpriteRenderer>().sprite = sprite == null ? null : Resources.Load<Sprite>(sprite);
        g.AddComponent<BoxCollider2D>();
        return g;
    }

    public static GameObject With<T>(this GameObject g) where T : Component, new()
    {
        g.AddComponent<T>();
        return g;
    }

    public static GameObject Listening(string name, GameObject parent = null) { return Obj(name, parent).With<Object_Listener>(); }

    /// <summary>The main camera carrying the level's controller.</summary>
    public static T Camera<T>() where T : MonoBehaviour, new()
    {
        var cam = new GameObject("Main Camera");
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        new GameObject("Sound_bg").AddComponent<AudioSource>().mute = true;
        return cam.AddComponent<T>();
    }

    /// <summary>The inventory slots Circle1 … CircleN with the slot script.</summary>
    public static GameObject[] Slots<T>(int count = 5) where T : Component, new()
    {
        return Enumerable.Range(1, count).Select(i =>
        {
            var slot = Obj("Circle" + i, null, "Circle").With<T>();
            slot.transform.position = new Vector3(-6 + i, -4, 0);
            return slot;
        }).ToArray();
    }

    /// <summary>The back button: a sprite, its collider and the ray sprite as child 0.</summary>
    public static GameObject Back<T>() where T : Component, new()
    {
        var back = Obj("Back");
        Obj("ray", back, "Back_ray");
        return back.With<T>();
    }

    /// <summary>A sprite prefab kept out of the scene.</summary>
    public static GameObject Prefab(string name)
    {
        var p = Host.Prefab(name);
        p.AddComponent<SpriteRenderer>();
        p.AddComponent<BoxCollider2D>();
        return p;
    }

    public static GameObject Prefab<T>(string name) where T : Component, new() { return Prefab(name).With<T>(); }

    /// <summary>The skull board: Black and the five parts, hidden.</summary>
    public static GameObject Skull()
    {
        var skull = Obj("Skull_bg");
        skull.transform.position = new Vector3(0, -8, 0);
        foreach (var part in new[] { "Black", "Part1", "Part2", "Part3", "Part4", "Part5" }) Obj(part, skull).SetActive(false);
        return skull.With<Skull_Script>();
    }

    public static Sprite Sprite(this GameObject g) { return g.GetComponent<SpriteRenderer>().sprite; }
    public static bool Shown(this GameObject g) { return g.GetComponent<SpriteRenderer>().enabled; }
    public static bool Child(this GameObject g, string name) { return g.transform.Find(name).gameObject.activeSelf; }
    public static Sprite Res(string path) { return Resources.Load<Sprite>(path); }

    /// <summary>The item held in a slot, or null.</summary>
    public static string Held(this GameObject slot) { return slot.transform.childCount == 0 ? null : slot.transform.GetChild(0).name; }

    public static void Click(GameObject g) { Host.Click(g); }
    public static void Click(string name) { Host.Click(GameObject.Find(name)); }

    public static void Escape() { Host.Press(KeyCode.Escape); }

    /// <summary>Once the items have flown in, clicks the slot holding the one whose name starts so.</summary>
    public static void Select(GameObject[] slots, string item)
    {
        Host.Advance(1f);
        Host.Click(slots.First(s => s.Held() != null && s.Held().StartsWith(item)));
    }

    /// <summary>Turns the dials (the Box prefab's copies) to the digits, letting each turn end.</summary>
    public static void Dial(params int[] digits)
    {
        var dials = Host.FindAll("Box(Clone)");
        for (int i = 0; i < digits.Length; i++)
            for (int n = 0; n < digits[i]; n++)
            {
                Host.Click(dials[i]);
                Host.Advance(0.3f);
            }
        Host.Frames(2);
    }

    /// <summary>Clicks each of the number boxes of that name up to its digit.</summary>
    public static void Enter(string boxes, params int[] digits)
    {
        var found = Host.FindAll(boxes);
        for (int i = 0; i < digits.Length; i++)
            for (int n = 0; n < digits[i]; n++) Host.Click(found[i]);
        Host.Frames(2);
    }

    /// <summary>Clicks the object, then lets a second of frames pass.</summary>
    public static void Tap(GameObject g)
    {
        Host.Click(g);
        Host.Advance(1f);
    }

    /// <summary>The clear that every level ends with: saved progress, analytics and the level screen.</summary>
    public static void AssertCleared(int level, int maxLevel)
    {
        Host.Advance(2.1f);
        Assert.Equal("Level_Screen", Application.loadedLevelName);
        Assert.Equal(level + 1, PlayerPrefs.GetInt("curr_level"));
        Assert.Equal(level + 1, Home.curr_level);
        Assert.True(Home.level_clear);
        Assert.Equal(maxLevel, PlayerPrefs.GetInt("max_level"));
        Assert.Equal(new[] { "Level_" + level + "_Time", "Level_" + level + "_Clear" }, GA.API.Design.Events.Select(e => e.Key));
        Assert.Empty(Host.Errors);
    }
}
