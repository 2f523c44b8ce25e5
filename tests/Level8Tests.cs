/*
 * Plays Level_8 from the page through the magnet, chest and skull to the two points of the image.
 * Build shares one Magnet_3d object between Main_8 and Back_level8. It also gives the magnet the
 * key at (2, -1, 0) and the Key_inventory item, and gives the skull the particle object, which
 * starts inactive. Selecting magnet_inventory in view 10 shows the magnet and hides back. Dragging
 * it near the key catches the key. Four seconds later the magnet is destroyed, the key is in the
 * first slot, and back shows again.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Level8Tests
{
    Main_8 main;
    GameObject[] views, slots;
    GameObject back, skull, magnet, key, quad, particle;

    void Build()
    {
        Scene.Load("Level_8");
        main = Scene.Camera<Main_8>();
        slots = Scene.Slots<Circle_Script_8>();
        back = Scene.Back<Back_level8>();
        skull = Scene.Skull();
        views = Enumerable.Range(1, 13).Select(i => Scene.Listening("Layer" + i)).ToArray();
        foreach (var name in new[] { "Page", "Magnet", "Sack", "Image", "Chest" }) Scene.Listening(name, views[0]);
        foreach (var name in new[] { "Point1", "Point2" }) Scene.Listening(name, views[11]);
        foreach (var item in new[] { "magnet_inventory", "crowbar_inventory", "Key_inventory" }) Scene.Obj(item).GetComponent<SpriteRenderer>().enabled = false;
        key = Scene.Obj("key_fbx", views[10]);
        key.transform.position = new Vector3(2, -1, 0);
        magnet = Scene.Obj("Magnet_3d");
        var pull = magnet.AddComponent<Magnet>();
        pull.key_fbx = key;
        pull.key_inventory = GameObject.Find("Key_inventory");
        // Main_8 and the back button hold the same magnet, so either can show or remove it.
        main.Magnet_3d = back.GetComponent<Back_level8>().Magnet_3d = magnet;
        main.Skull_bg = skull;
        main.Layer13 = Scene.Res("Level8/Layer13");
        main.Layer14 = Scene.Res("Level8/Layer14");
        quad = Scene.Obj("Quad").With<NewBehaviourScript>();
        Scene.Obj("Layer_7");
        particle = Scene.Obj("particle").With<ParticleSystem>().With<Particle>();
        particle.SetActive(false);
        skull.GetComponent<Skull_Script>().particle = particle;
        Host.Frame();
    }

    void At(int view)
    {
        Assert.Equal(view, Main_8.current);
        Scene.Shows(views, view);
    }

    void View(int view) { Scene.Click(views[view]); }

    [Theory]
    [InlineData(8, 9)]
    [InlineData(10, 10)]
    public void Plays_from_the_page_to_the_two_points(int maxLevel, int maxAfter)
    {
        Build();
        PlayerPrefs.SetInt("max_level", maxLevel);
        At(0);
        Scene.Click("Page");
        At(1);
        Scene.Escape();
        Scene.Click("Magnet");
        At(2);
        View(2);
        At(3);
        Scene.Escape();
        Scene.Click("Sack");
        At(8);
        View(8);
        View(9);
        At(10);
        Assert.True(back.Shown());
        Scene.Select(slots, "magnet_inventory");
        Assert.True(magnet.activeSelf);
        Assert.False(back.Shown());
        // Two mouse moves of (72, -36) bring the magnet within 0.5 of the key; once it has caught
        // the key, a drag to the left no longer moves it.
        Host.Drag(magnet, new Vector2(72, -36), new Vector2(72, -36));
        Assert.True(Vector3.Distance(magnet.transform.position, new Vector3(2, -1, 0)) < 0.5f);
        var caught = magnet.transform.position;
        Host.Drag(magnet, new Vector2(-300, 0));
        Assert.Equal(caught, magnet.transform.position);
        Host.Advance(4f);
        Assert.False(magnet);
        Assert.Equal("Key_inventory", slots[0].Held());
        Assert.True(back.Shown());
        Scene.Escape();
        Scene.Click("Chest");
        At(4);
        // The chest needs the key selected to go from 4 to 5. On the next visit it opens straight
        // at 5, and a click leads to 6.
        Scene.Select(slots, "Key_inventory");
        View(4);
        At(5);
        Scene.Escape();
        Scene.Click("Chest");
        At(5);
        View(5);
        At(6);
        // Opening view 6 saves skull4. Two seconds later the particles play and back is hidden.
        // After six more seconds back returns, the skull has Part5, Layer_7 sits at z -1 and the
        // quad has faded to alpha 0.
        Assert.Equal(1, PlayerPrefs.GetInt("skull4"));
        Host.Advance(2f);
        Assert.False(back.Shown());
        Assert.True(particle.activeSelf && particle.GetComponent<ParticleSystem>().isPlaying);
        Host.Advance(6f);
        Assert.True(back.Shown());
        Assert.True(skull.Child("Part5"));
        Assert.Equal(-1, GameObject.Find("Layer_7").transform.position.z);
        Assert.Equal(0, quad.GetComponent<Renderer>().material.color.a);
        View(6);
        At(7);
        Scene.Escape();
        Scene.Click("Image");
        At(11);
        Scene.Click("Point1");
        // Point1 does nothing without the crowbar. With it selected, views[11] gets Layer13 and
        // the view stays 11 until Point2 is clicked.
        Assert.Null(views[11].Sprite());
        Scene.Select(slots, "crowbar_inventory");
        Scene.Click("Point1");
        Assert.Equal(main.Layer13, views[11].Sprite());
        At(11);
        Scene.Click("Point2");
        At(12);
        // A saved max_level of 8 rises to 9, while 10 stays 10.
        Scene.AssertCleared(8, maxAfter);
    }
}
