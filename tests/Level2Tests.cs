/*
 * Plays Level_2 on a built scene. Build makes one view per layer, the slots and back button, the
 * room objects that Object_Manager_Level2 refers to, the lamppost, the number and the item
 * prefabs. At checks Gameplay_2.current and that the layer mapped to that view is the only active
 * one. The tests cover the full play, the back button's branches, the number's delay and the
 * Layer16 code boxes.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Level2Tests
{
    /// <summary>
    /// The views that Build creates; ViewLayer maps view numbers onto them, so views 0, 3 and 7 all
    /// show Layer1.
    /// </summary>
    static readonly string[] Layers = { "Layer1", "Layer2", "Layer3", "Layer4", "Layer5", "Layer6", "Layer7", "Layer8", "Layer9", "Layer10", "Layer11",
        "Layer12", "Layer13", "Layer14", "Layer15", "Layer16", "Layer17", "Layer18", "Layer19", "Layer21", "Layer22", "Layer16_1" };
    // The layer that SetSprite shows for each view.
    static readonly string[] ViewLayer = { "Layer1", "Layer2", "Layer3", "Layer1", "Layer4", "Layer5", "Layer6", "Layer1", "Layer7", "Layer8", "Layer9",
        "Layer10", "Layer11", "Layer12", "Layer13", "Layer14", "Layer15", "Layer16", "Layer17", "Layer18", "Layer19", "Layer21", "Layer22", "Layer16_1" };

    Main_2 main;
    GameObject[] views, slots;
    GameObject back, number, lamppost, roomChange;

    void Build()
    {
        Scene.Load("Level_2");
        main = Scene.Camera<Main_2>();
        slots = Scene.Slots<Circle_Script_2>();
        back = Scene.Back<Back_level2>();
        views = Scene.Views<Object_Listener>(main, Layers);
        // A child of the first view named 1, off at first; it must be on once view 9 is left for
        // view 0.
        roomChange = Scene.Obj("1", views[0]);
        roomChange.SetActive(false);
        var manager = new GameObject("Objects").AddComponent<Object_Manager_Level2>();
        foreach (var name in new[] { "Bed", "box", "Candle", "Door", "image", "shelf" }) Scene.Inspect(manager, name, Scene.Listening(name, views[0]));
        manager.stick = Scene.Listening("stick", View("Layer2"));
        foreach (var name in new[] { "Layer4", "Layer5", "Layer7", "Layer8", "Layer9", "Layer10", "Layer12", "Layer13", "Layer16", "Layer17", "Layer19", "Layer22" })
            Scene.Inspect(manager, name, View(name));
        lamppost = Scene.Obj("Lamppost", View("Layer4")).With<Lamppost>();
        number = Scene.Obj("Number", View("Layer15")).With<Number>();
        main.Stick = Host.Prefab("stick");
        main.Candle = Host.Prefab("candle");
        main.lighted = Host.Prefab("lighted");
        main.key = Host.Prefab("key");
        main.torn = Host.Prefab("torn");
        main.Gold = Host.Prefab("gold");
        main.Box = Scene.Prefab<Increment_number>("Box");
        main.Box.GetComponent<SpriteRenderer>().sprite = Scene.Res("Level2/Numbers/0");
        Host.Frame();
    }

    GameObject View(string name) { return views.First(v => v.name == name); }

    void At(int view)
    {
        Assert.Equal(view, Gameplay_2.current);
        // Exactly one view may be active, the one mapped from the current view number.
        Assert.Equal(new[] { ViewLayer[view] }, views.Where(v => v.activeSelf).Select(v => v.name));
    }

    [Theory]
    [InlineData(2, 3)]
    [InlineData(7, 7)]
    public void Plays_from_the_shelf_to_the_door(int maxLevel, int maxAfter)
    {
        Build();
        // max_level goes from 2 to 3 but stays at 7.
        PlayerPrefs.SetInt("max_level", maxLevel);
        At(0);
        Scene.Click("shelf");
        At(1);
        Scene.Click("stick");
        At(2);
        Scene.Escape();
        At(3);
        Scene.Click("Bed");
        At(4);
        Scene.Click("Layer4");
        Scene.Click("Layer5");
        At(6);
        Scene.Select(slots, "candle");
        Scene.Escape();
        At(4);
        // With the candle selected, the lamppost replaces it with the lit candle after a second.
        Scene.Click(lamppost);
        Host.Advance(1f);
        Assert.Contains(slots, s => s.Held() == "lighted(Clone)");
        Assert.DoesNotContain(slots, s => s.Held() == "candle(Clone)");
        Scene.Escape();
        Scene.Click("Candle");
        At(8);
        Scene.Select(slots, "lighted");
        Scene.Click("Layer7");
        At(9);
        Scene.Escape();
        At(0);
        Assert.True(roomChange.activeSelf);
        Scene.Click("image");
        At(10);
        Scene.Select(slots, "stick");
        Scene.Click("Layer9");
        At(11);
        Scene.Click("Layer10");
        At(12);
        Scene.Escape();
        Scene.Click("box");
        At(13);
        Scene.Select(slots, "key");
        Scene.Click("Layer12");
        At(14);
        Scene.Click("Layer13");
        At(15);
        Scene.Escape();
        Scene.Click("Candle");
        At(9);
        Scene.Select(slots, "torn");
        Scene.Click("Layer8");
        At(16);
        Assert.True(main.number_got);
        Scene.Click(number);
        At(17);
        Scene.Click("Layer16");
        At(23);
        // The wrong code 1-1-2-8-4 keeps view 23. Back returns to 17 and removes the boxes, and
        // the right code 1-1-2-8-5 opens view 18 and removes them too.
        Scene.Enter("Box(Clone)", 1, 1, 2, 8, 4);
        At(23);
        Scene.Click(back);
        At(17);
        Host.Frame();
        Assert.Empty(Host.FindAll("Box(Clone)"));
        Scene.Click("Layer16");
        Scene.Enter("Box(Clone)", 1, 1, 2, 8, 5);
        At(18);
        Assert.Empty(Host.FindAll("Box(Clone)"));
        Scene.Click("Layer17");
        At(19);
        Scene.Escape();
        Scene.Click("Door");
        At(22);
        Scene.Select(slots, "gold");
        Scene.Click("Layer22");
        At(21);
        // Using the gold at the door empties every slot.
        Assert.All(slots, s => Assert.Null(s.Held()));
        Scene.AssertCleared(2, maxAfter);
    }

    [Fact]
    public void Back_follows_the_stick_and_the_lamppost_needs_the_candle_selected()
    {
        Build();
        // Escape from view 17 goes to view 1 while the stick is still there and to view 2 once it
        // is taken. Without the candle selected, the lamppost gives no lit candle.
        Gameplay_2.current = 17;
        Scene.Escape();
        At(1);
        Scene.Escape();
        Scene.Click("Bed");
        Scene.Escape();
        At(0);
        Scene.Click("shelf");
        Scene.Click("stick");
        Scene.Escape();
        At(3);
        Scene.Click("Bed");
        Scene.Click("Layer4");
        Scene.Click("Layer5");
        At(6);
        Scene.Escape();
        At(4);
        Scene.Click(lamppost);
        Host.Advance(1f);
        Assert.DoesNotContain(slots, s => s.Held() == "lighted(Clone)");
        Scene.Escape();
        At(3);
        Gameplay_2.current = 17;
        Scene.Escape();
        At(2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Number_waits_its_first_seconds_then_leads_to_the_lock_or_after_the_gold_to_it()
    {
        Build();
        // The number ignores clicks during its first 0.7 s. Once gold_instantiated is set, it
        // leads to view 19 instead of 17.
        main.change_sprite_layer1 = main.number_got = true;
        Scene.Click("Candle");
        At(16);
        Scene.Click(number);
        At(16);
        Host.Advance(0.7f);
        Scene.Click(number);
        At(17);
        Scene.Escape();
        Scene.Escape();
        main.gold_instantiated = true;
        Scene.Click("Candle");
        Scene.Click(number);
        At(19);
    }

    [Fact]
    public void Layer16_lays_its_own_boxes_that_open_once_the_code_is_known()
    {
        Build();
        var code = new GameObject("Code").AddComponent<Layer16>();
        code.Box = main.Box;
        code.Instantiate();
        Assert.Equal(5, Host.FindAll("Box(Clone)").Length);
        // A second Instantiate adds nothing beyond the first five boxes.
        code.Instantiate();
        Assert.Equal(5, Host.FindAll("Box(Clone)").Length);
        // The right code does nothing while number_got is false. Once it is set, view 18 opens
        // within 0.5 s and the boxes are removed.
        Scene.Enter("Box(Clone)", 1, 1, 2, 8, 5);
        Host.Advance(0.5f);
        Assert.Equal(0, Gameplay_2.current);
        main.number_got = true;
        Host.Advance(0.5f);
        At(18);
        Assert.Empty(Host.FindAll("Box(Clone)"));
    }
}
