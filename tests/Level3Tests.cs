/*
 * Drives Level_3 through its whole route, from the bed and the three shapes through the pot,
 * bucket, fire, shield and drawer to the five-digit code. A second test checks the code view when
 * it is reached without the key. Build loads the scene, takes the Main_3 controller from the
 * camera, the inventory slots, the back button and twenty-five clickable views, then adds what
 * each view needs before one Host.Frame. Every step goes through View, which clicks a view by
 * index, and At, which checks both the static Main_3.current and the view that is shown, so each
 * test starts with Build.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Level3Tests
{
    Main_3 main;
    GameObject[] views, slots, shapes;
    GameObject back, pentagon, key;
    RenderTexture mask;

    void Build()
    {
        Scene.Load("Level_3");
        main = Scene.Camera<Main_3>();
        slots = Scene.Slots<Circle_Script_3>();
        back = Scene.Back<Back_Level3>();
        // views[i] is named Layer(i+1), so views[0] is Layer1 and views[20] is Layer21; every
        // object below is parented by that index.
        views = Scene.Views<OnMouseUpEvent>(main, Enumerable.Range(1, 25).Select(i => "Layer" + i).ToArray());
        foreach (var name in new[] { "Bed", "Barel_tabel", "Pot", "Fire", "Bucket" }) Scene.Obj(name, views[0]).With<OnMouseUpEvent>();
        foreach (var name in new[] { "Shield", "Drawer", "Fire" }) Scene.Obj(name, views[20]).With<OnMouseUpEvent>();
        Scene.Obj("Bucket_water", views[21]).With<OnMouseUpEvent>();
        Scene.Obj("WholeBucket", views[13]).With<OnMouseUpEvent>();
        shapes = new[] { "Shapes_Square", "Shapes_Circle", "Shapes_Triangle" }.Select(n => Scene.Obj(n, views[0]).With<SelectObjects>()).ToArray();
        key = Scene.Obj("Key", views[17]).With<SelectObjects>();
        // The key starts with its sprite renderer disabled and is only tapped once view 17 is
        // shown.
        key.GetComponent<SpriteRenderer>().enabled = false;
        // The pot: the mask to paint over, the pentagon under it and the holes the shapes go into.
        var camera = new GameObject("MaskCamera").AddComponent<Camera>();
        camera.targetTexture = mask = new RenderTexture(Screen.width, Screen.height, 24);
        var paint = new GameObject("Mask");
        paint.transform.parent = views[9].transform;
        paint.AddComponent<MeshRenderer>();
        var check = paint.AddComponent<ColorCheck>();
        check.MaskCamera = camera;
        // With the threshold at 80, the test expects a half-painted mask to leave the pentagon
        // hidden and a 90 percent one to show it.
        check.ColorPercentage = 80;
        pentagon = Scene.Obj("Shapes_Pentagon", views[9]).With<OnMouseUpEvent>();
        pentagon.SetActive(false);
        var holes = Scene.Obj("Layer_10", views[9]);
        foreach (var shape in shapes) Scene.Obj(shape.name, holes);
        foreach (var item in new[] { "Bucket", "BucketHandle", "BucketWithWater" }) Host.Register("Level3/" + item, Scene.Prefab<SelectObjects>(item));
        // The code view starts inactive and is only expected to show once the game reaches view
        // 24.
        views[24].SetActive(false);
        var box = Scene.Prefab<Increment_number>("Box");
        Scene.Obj("Code", views[24]).AddComponent<CodeVerification>().Box = box;
        Host.Frame();
    }

    void At(int view)
    {
        Assert.Equal(view, Main_3.current);
        Scene.Shows(views, view);
    }

    void View(int view) { Scene.Click(views[view]); }

    /// <summary>What drawing on the mask leaves in its camera's texture, then the mouse let go.</summary>
    void Paint(float share)
    {
        // Fills the first part of the pixels with white: with share 0.9 and 100 pixels the loop
        // runs while i < 90, so pixels 0 to 89 are set. The bound is a float, so 0.5 of 101 pixels
        // sets pixels 0 to 50.
        for (int i = 0; i < mask.pixels.Length * share; i++) mask.pixels[i] = new Color(1, 1, 1, 1);
        Host.Click(null);
    }

    /// <summary>
    /// AssertCleared(3, maxAfter) expects a saved max_level of 3 to become 4 after clearing, while
    /// 9 stays 9 and is never lowered.
    /// </summary>
    [Theory]
    [InlineData(3, 4)]
    [InlineData(9, 9)]
    public void Plays_from_the_book_to_the_code(int maxLevel, int maxAfter)
    {
        Build();
        PlayerPrefs.SetInt("max_level", maxLevel);
        At(0);
        Scene.Click("Bed");
        View(2);
        View(3);
        At(4);
        Scene.Escape();
        At(3);
        Scene.Escape();
        At(0);
        // Tapping the three shapes in order fills the first three slots in that same order.
        foreach (var shape in shapes) Scene.Tap(shape);
        Assert.Equal(new[] { "Shapes_Square", "Shapes_Circle", "Shapes_Triangle" }, slots.Take(3).Select(s => s.Held()));
        Scene.Click("Pot");
        At(9);
        Paint(0.5f);
        // At 50 percent the mask is below the 80 threshold.
        Assert.False(pentagon.activeSelf);
        Paint(0.9f);
        Assert.True(pentagon.activeSelf);
        Scene.Click(pentagon);
        // Clicking the pentagon with no shape selected places nothing, so all three slots stay
        // full.
        Assert.Equal(3, slots.Count(s => s.Held() != null));
        foreach (var shape in shapes)
        {
            Scene.Select(slots, shape.name);
            Scene.Click(pentagon);
            // A placed shape is parented under the hole of the same name, whose parent is
            // Layer_10.
            Assert.Equal("Layer_10", shape.transform.parent.parent.name);
        }
        Assert.True(main.potCompleted);
        Scene.Escape();
        At(9);
        // Once the pot is complete, 0.8 seconds are enough for the game to move from view 9 to
        // view 10 by itself.
        Host.Advance(0.8f);
        At(10);
        View(10);
        At(11);
        Scene.Escape();
        At(0);
        Scene.Click("Bucket");
        At(12);
        Scene.Select(slots, "BucketHandle");
        View(12);
        At(13);
        Scene.Click("WholeBucket");
        At(0);
        Scene.Click("Barel_tabel");
        At(21);
        Scene.Click("Bucket_water");
        At(14);
        Scene.Select(slots, "Bucket");
        View(14);
        Scene.Select(slots, "BucketWithWater");
        Scene.Escape();
        At(0);
        Scene.Click("Fire");
        At(1);
        View(1);
        At(15);
        Scene.Escape();
        // Escape from the fire close-up leads to view 20, not back to the room.
        At(20);
        Scene.Click("Shield");
        At(16);
        View(16);
        At(17);
        Scene.Tap(key);
        Assert.Contains(slots, s => s.Held() == "Key");
        Scene.Escape();
        Scene.Click("Drawer");
        At(18);
        Scene.Select(slots, "Key");
        View(18);
        At(19);
        Scene.Escape();
        Scene.Click("Fire");
        At(15);
        View(15);
        At(24);
        // With the key used in the drawer, entering 5 3 9 1 2 leads to view 23 after 0.2 seconds
        // and removes every box clone.
        Scene.Enter("box", 5, 3, 9, 1, 2);
        Host.Advance(0.2f);
        At(23);
        Assert.Empty(Host.FindAll("box"));
        Scene.AssertCleared(3, maxAfter);
    }

    [Fact]
    public void The_code_waits_for_the_key_and_back_from_it_removes_the_boxes()
    {
        Build();
        // Setting fireExtinguished skips the earlier steps; without the key, the right code keeps
        // the view at 24.
        main.fireExtinguished = true;
        Scene.Click("Fire");
        View(15);
        At(24);
        Scene.Enter("box", 5, 3, 9, 1, 2);
        At(24);
        // Back from the code goes to 15, the boxes are gone a frame later, and
        // CodeVerification.zoom is cleared, so escape then leads to 20.
        Scene.Click(back);
        At(15);
        Host.Frame();
        Assert.Empty(Host.FindAll("box"));
        Assert.False(CodeVerification.zoom);
        Scene.Escape();
        At(20);
    }
}
