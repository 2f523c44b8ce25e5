/*
 * Plays Level_5 from the web to the steps, and separately checks the chest's dial lock. Build
 * creates twenty-one listening views and the room's clickable objects. It also makes hidden broom,
 * screw, woods and hammer items, handing each to Main_5, and gives it the Box prefab that the lock
 * copies into dials. At checks the static Main_5.current together with the shown view. Dials finds
 * the Box clones that are currently present.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Level5Tests
{
    Main_5 main;
    GameObject[] views, slots;
    GameObject back;

    void Build()
    {
        Scene.Load("Level_5");
        main = Scene.Camera<Main_5>();
        slots = Scene.Slots<Circle_Script_5>();
        back = Scene.Back<Back_level5>();
        views = Enumerable.Range(1, 21).Select(i => Scene.Listening("Layer" + i)).ToArray();
        Scene.Obj("Layer_1", views[0]);
        foreach (var name in new[] { "Web", "oil", "Woods", "Chest", "Steps" }) Scene.Listening(name, views[0]);
        foreach (var name in new[] { "Web_2", "broom" }) Scene.Listening(name, views[1]);
        Scene.Listening("broom_4", views[3]);
        Scene.Listening("Screw", views[3]);
        foreach (var item in new[] { "broom", "Screw", "Woods", "Hammer" })
        {
            var held = Scene.Obj(item + "_inventory").With<SelectObjects>();
            held.GetComponent<SpriteRenderer>().enabled = false;
            Scene.Inspect(main, item + "_inventory", held);
        }
        main.Box = Scene.Prefab<Rotate_number>("Box");
        Host.Frame();
    }

    void At(int view)
    {
        Assert.Equal(view, Main_5.current);
        Scene.Shows(views, view);
    }

    void View(int view) { Scene.Click(views[view]); }

    /// <summary>
    /// The lock's dials are found by their clone name, so the list is empty whenever the lock has
    /// removed them.
    /// </summary>
    static GameObject[] Dials() { return Host.FindAll("Box(Clone)"); }

    [Theory]
    [InlineData(5, 6)]
    [InlineData(8, 8)]
    public void Plays_from_the_web_to_the_steps(int maxLevel, int maxAfter)
    {
        Build();
        PlayerPrefs.SetInt("max_level", maxLevel);
        At(0);
        Assert.False(back.Shown());
        Scene.Click("Web");
        At(1);
        Scene.Click("broom");
        At(2);
        View(2);
        At(4);
        // Layer_1 no longer exists once view 4 is reached.
        Assert.False(GameObject.Find("Layer_1"));
        View(4);
        At(6);
        Scene.Escape();
        Scene.Click("oil");
        At(7);
        Scene.Select(slots, "broom");
        View(7);
        At(8);
        Scene.Escape();
        Scene.Click("Woods");
        View(9);
        View(10);
        View(11);
        At(12);
        Scene.Escape();
        Scene.Click("Chest");
        At(14);
        View(14);
        At(15);
        Scene.Dial(8, 2, 3, 9, 5);
        // Two frames after the right code, with the oil rubbed in by using the broom on view 7,
        // view 16 shows, the dials are gone and back stays hidden.
        Host.Frames(2);
        At(16);
        Assert.Empty(Dials());
        Assert.False(back.Shown());
        View(16);
        At(17);
        // After selecting woods and screw, three items are held, the hammer being the third.
        // Combining the hammer with the screw gives ham_scre.
        Scene.Select(slots, "Woods");
        Scene.Select(slots, "Screw");
        Assert.Equal(3, slots.Count(s => s.Held() != null));
        Scene.Select(slots, "Hammer");
        Host.Frame();
        Assert.Contains(slots, s => s.Held() == "ham_scre");
        Scene.Select(slots, "Woods");
        Scene.Select(slots, "ham_scre");
        Host.Frame();
        // Woods with ham_scre leaves one held item, woo_scre_ham, drawn with its own sprite.
        Assert.Equal(new[] { "woo_scre_ham" }, slots.Select(s => s.Held()).Where(h => h != null));
        Assert.Equal(Scene.Res("Level5/woo_scre_ham"), GameObject.Find("woo_scre_ham").Sprite());
        Scene.Escape();
        Scene.Click("Steps");
        At(18);
        Scene.Select(slots, "woo_scre_ham");
        View(18);
        At(19);
        Assert.False(back.Shown());
        Scene.AssertCleared(5, maxAfter);
    }

    [Fact]
    public void The_lock_needs_the_code_at_rest_and_the_oil_and_makes_new_dials_on_return()
    {
        Build();
        Scene.Click("Chest");
        View(14);
        // Without the oil, the right code keeps view 15. Escape returns to 0, and a frame later
        // the dials are removed.
        Scene.Dial(8, 2, 3, 9, 5);
        At(15);
        Scene.Escape();
        At(0);
        Host.Frame();
        Assert.Empty(Dials());
        Scene.Click("Chest");
        View(14);
        // Reopening the lock makes new dials, all reading 0 again.
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, Dials().Select(d => d.GetComponent<Rotate_number>().number));
        main.oil_rubbed = true;
        // With the oil, 8 2 3 9 4 is one short; one more click on the fifth dial turns it to 5,
        // and 0.3 seconds later view 16 shows.
        Scene.Dial(8, 2, 3, 9, 4);
        At(15);
        Scene.Click(Dials()[4]);
        At(15);
        Host.Advance(0.3f);
        At(16);
    }
}
