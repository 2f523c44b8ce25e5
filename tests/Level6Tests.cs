/*
 * Plays Level_6 from the barrels to the window. Separately, it checks that the code needs the
 * chest step, and what a chest opened with skull2 already saved shows. Build gives Main_6 the
 * skull background, the two sprites for views[0] and views[13], and the Number_box prefab starting
 * on digit 0. SeeTheClues visits both barrels, the box and the cupboard with escapes between them.
 * TakeTheKeyAndOpenTheChest takes the key from the sack and uses it on the chest. Both helpers
 * start and end in the room.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Level6Tests
{
    Main_6 main;
    GameObject[] views, slots;
    GameObject skull;

    void Build()
    {
        Scene.Load("Level_6");
        main = Scene.Camera<Main_6>();
        slots = Scene.Slots<Circle_Script_6>();
        Scene.Back<Back_level6>();
        skull = Scene.Skull();
        views = Enumerable.Range(1, 17).Select(i => Scene.Listening("Layer" + i)).ToArray();
        foreach (var name in new[] { "Barrel1", "Barrel2", "Sack", "Cupboard", "Box", "Chest", "Window" }) Scene.Inspect(main, name, Scene.Listening(name, views[0]));
        Scene.Obj("Key", views[10]).GetComponent<SpriteRenderer>().enabled = false;
        main.Skull_bg = skull;
        // By the time view 10 shows, views[0] carries Layer18; views[13] switches to Layer19 once
        // the chest's contents are taken.
        main.Layer18 = Scene.Res("Level6/Layer18");
        main.Layer19 = Scene.Res("Level6/Layer19");
        main.Number_box = Scene.Prefab<Increment_number>("Number_box");
        main.Number_box.GetComponent<SpriteRenderer>().sprite = Scene.Res("Level2/Numbers/0");
        Host.Frame();
    }

    void At(int view)
    {
        Assert.Equal(view, Main_6.current);
        Scene.Shows(views, view);
    }

    void View(int view) { Scene.Click(views[view]); }

    /// <summary>Both numbers, the box and the vessel, with back on the way.</summary>
    void SeeTheClues()
    {
        Scene.Click("Barrel1");
        View(1);
        At(2);
        Scene.Escape();
        At(1);
        Scene.Escape();
        Scene.Click("Barrel2");
        View(5);
        At(6);
        Scene.Escape();
        At(5);
        Scene.Escape();
        Scene.Click("Box");
        View(3);
        At(4);
        Scene.Escape();
        Scene.Click("Cupboard");
        View(7);
        At(8);
        Scene.Escape();
        At(0);
    }

    void TakeTheKeyAndOpenTheChest()
    {
        Scene.Click("Sack");
        View(9);
        At(10);
        Assert.Equal(main.Layer18, views[0].Sprite());
        View(10);
        At(11);
        // The key reaches the first slot one second after view 11 shows.
        Host.Advance(1f);
        Assert.Equal("Key", slots[0].Held());
        Scene.Escape();
        Scene.Click("Chest");
        At(12);
        // The key is selected first; a frame after the chest opens, its slot is empty.
        Scene.Click(slots[0]);
        View(12);
        At(13);
        Host.Frame();
        Assert.Null(slots[0].Held());
    }

    [Theory]
    [InlineData(6, 7)]
    [InlineData(10, 10)]
    public void Plays_from_the_barrels_to_the_window(int maxLevel, int maxAfter)
    {
        Build();
        PlayerPrefs.SetInt("max_level", maxLevel);
        At(0);
        SeeTheClues();
        TakeTheKeyAndOpenTheChest();
        Assert.NotEqual(main.Layer19, views[13].Sprite());
        View(13);
        // Opening view 13 saves skull2 as 1 and swaps in Layer19. A second later the skull is at
        // the origin with Part3. After three more seconds it has risen to y 8, and another click
        // does not bring it back.
        Assert.Equal(1, PlayerPrefs.GetInt("skull2"));
        Assert.Equal(main.Layer19, views[13].Sprite());
        Host.Advance(1f);
        Assert.True(skull.transform.position == Vector3.zero && skull.Child("Part3"));
        Host.Advance(3f);
        Assert.Equal(8, skull.transform.position.y);
        View(13);
        Host.Advance(1f);
        Assert.Equal(8, skull.transform.position.y);
        Scene.Escape();
        Scene.Click("Window");
        View(14);
        At(15);
        // Main_6.current becomes 16 as soon as 1 4 5 8 9 is entered, but the view and the removal
        // of the boxes are checked after 0.1 seconds.
        Scene.Enter("Number_box(Clone)", 1, 4, 5, 8, 9);
        Assert.Equal(16, Main_6.current);
        Host.Advance(0.1f);
        At(16);
        Assert.Empty(Host.FindAll("Number_box(Clone)"));
        // A saved max_level of 6 rises to 7, while 10 stays 10.
        Scene.AssertCleared(6, maxAfter);
    }

    [Fact]
    public void The_code_needs_every_clue_and_back_to_the_room_removes_the_boxes()
    {
        Build();
        SeeTheClues();
        Scene.Click("Window");
        View(14);
        // Seeing the four clues without opening the chest is not enough: the right code keeps view
        // 15, and escape removes the boxes after a frame.
        Scene.Enter("Number_box(Clone)", 1, 4, 5, 8, 9);
        At(15);
        Scene.Escape();
        At(0);
        Host.Frame();
        Assert.Empty(Host.FindAll("Number_box(Clone)"));
    }

    [Fact]
    public void A_chest_opened_with_the_idol_already_saved_shows_it_taken_and_no_skull()
    {
        Build();
        // With skull2 already 1, the sprite is Layer19 before view 13 is clicked, and the skull
        // ends at y -8 instead of rising.
        PlayerPrefs.SetInt("skull2", 1);
        TakeTheKeyAndOpenTheChest();
        Assert.Equal(main.Layer19, views[13].Sprite());
        View(13);
        Host.Advance(1f);
        Assert.Equal(-8, skull.transform.position.y);
    }
}
