/*
 * Plays Level_7 from the drum to the door, and separately checks the chest lock and the two-ring
 * key puzzle. Build makes the room's listening objects, hidden inventory items and the page. In
 * both views 17 and 18 it places two Rotator rings, named 1 and 2, and a fixed part named 3, with
 * the gold key in view 18. OpenTheKeyView walks to the key puzzle, where view 18 must start with
 * the same ring angles view 17 showed. Solve then clicks one ring until it reads 0. The gold key
 * appears only after both rings have stayed at 0 for about two seconds.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Level7Tests
{
    Main_7 main;
    GameObject[] views, slots;
    GameObject skull, page, keyGold;

    void Build()
    {
        Scene.Load("Level_7");
        main = Scene.Camera<Main_7>();
        slots = Scene.Slots<Circle_Script_7>();
        Scene.Back<Back_level7>();
        skull = Scene.Skull();
        views = Enumerable.Range(1, 21).Select(i => Scene.Listening("Layer" + i)).ToArray();
        foreach (var name in new[] { "Drum", "Sari", "Chest", "Key", "Door", "Bucket" }) Scene.Listening(name, views[0]);
        foreach (var item in new[] { "page1_inventory", "page2_inventory", "key1_inventory", "key2_inventory" })
            Scene.Obj(item).GetComponent<SpriteRenderer>().enabled = false;
        page = Scene.Listening("page");
        foreach (var view in new[] { views[17], views[18] })
        {
            Scene.Obj("1", view).With<Rotator>();
            Scene.Obj("2", view).With<Rotator>();
            Scene.Obj("3", view);
        }
        keyGold = Scene.Listening("key_gold", views[18]);
        Scene.Listening("half", views[13]);
        main.Skull_bg = skull;
        main.Box = Scene.Prefab<Rotate_number>("Box");
        Host.Frame();
    }

    void At(int view)
    {
        Assert.Equal(view, Main_7.current);
        Scene.Shows(views, view);
    }

    void View(int view) { Scene.Click(views[view]); }

    /// <summary>
    /// Rings are found by child name under the given view, so the same name reaches either view's
    /// copy.
    /// </summary>
    Transform Ring(int view, string ring) { return views[view].transform.Find(ring); }

    /// <summary>Turns a ring of the key view in 60 degree steps until it reads 0.</summary>
    void Solve(string ring)
    {
        while (Ring(18, ring).eulerAngles.z != 0) Scene.Click(Ring(18, ring).gameObject);
    }

    void OpenTheKeyView()
    {
        Scene.Click("Key");
        At(16);
        View(16);
        At(17);
        var shown = new[] { Ring(17, "1").eulerAngles.z, Ring(17, "2").eulerAngles.z };
        // Neither ring starts at 0, so Solve always needs at least one click.
        Assert.DoesNotContain(0f, shown);
        View(17);
        At(18);
        Assert.Equal(shown, new[] { Ring(18, "1").eulerAngles.z, Ring(18, "2").eulerAngles.z });
    }

    [Theory]
    [InlineData(7, 8)]
    [InlineData(9, 9)]
    public void Plays_from_the_drum_to_the_door(int maxLevel, int maxAfter)
    {
        Build();
        PlayerPrefs.SetInt("max_level", maxLevel);
        At(0);
        Scene.Click("Drum");
        // Clicks views 1 through 6 in order to reach view 7.
        for (int view = 1; view < 7; view++) View(view);
        At(7);
        Scene.Escape();
        Scene.Click("Bucket");
        At(8);
        View(8);
        At(9);
        // The two halves combine into page0 and show the page object. Escape keeps view 9,
        // clicking the page hides it, and escape then leads to 16.
        Scene.Select(slots, "page1_inventory");
        Scene.Select(slots, "page2_inventory");
        Scene.Select(slots, "page0");
        Assert.True(page.activeSelf);
        Assert.Equal(Scene.Res("Level7/page0"), GameObject.Find("page0").Sprite());
        Scene.Escape();
        At(9);
        Scene.Click(page);
        Assert.False(page.activeSelf);
        Scene.Escape();
        At(16);
        Scene.Escape();
        At(0);
        OpenTheKeyView();
        Solve("1");
        Solve("2");
        // At 1.9 seconds after solving the gold key is still hidden; by 2.1 seconds it shows.
        Host.Advance(1.9f);
        Assert.False(keyGold.activeSelf);
        Host.Advance(0.2f);
        Assert.True(keyGold.activeSelf);
        Scene.Tap(keyGold);
        Assert.Contains(slots, s => s.Held() == "key1_inventory");
        Scene.Escape();
        Scene.Escape();
        Scene.Click("Chest");
        At(10);
        View(10);
        At(11);
        // With both page halves used, 1 4 6 2 7 opens the chest at once and its dials are removed.
        Scene.Dial(1, 4, 6, 2, 7);
        At(12);
        Assert.Empty(Host.FindAll("Box(Clone)"));
        View(12);
        At(13);
        // Opening saves skull3, and a second later the skull has Part4. Tapping the first child of
        // views[13] leads to view 14.
        Assert.Equal(1, PlayerPrefs.GetInt("skull3"));
        Host.Advance(1f);
        Assert.True(skull.Child("Part4"));
        Scene.Tap(views[13].transform.GetChild(0).gameObject);
        At(14);
        Scene.Select(slots, "key1_inventory");
        Scene.Select(slots, "key2_inventory");
        // Both key halves combine into key0, drawn with the Gold_key sprite.
        Assert.Equal(Scene.Res("Gold_key"), GameObject.Find("key0").Sprite());
        Scene.Escape();
        Scene.Click("Door");
        At(19);
        Scene.Select(slots, "key0");
        View(19);
        At(20);
        Scene.AssertCleared(7, maxAfter);
    }

    [Fact]
    public void The_lock_stays_shut_before_both_page_halves_and_back_removes_its_dials()
    {
        Build();
        Scene.Click("Chest");
        View(10);
        Scene.Dial(1, 4, 6, 2, 7);
        At(11);
        Scene.Escape();
        At(10);
        Host.Frame();
        Assert.Empty(Host.FindAll("Box(Clone)"));
    }

    [Fact]
    public void A_ring_turned_away_in_the_wait_keeps_the_key_hidden_until_solved_again()
    {
        Build();
        OpenTheKeyView();
        Solve("1");
        Solve("2");
        Host.Advance(1f);
        // Turning ring 1 away after 1 second cancels the wait: 1.5 seconds later the key is still
        // hidden, and it shows only within 2.1 seconds after solving again.
        Scene.Click(Ring(18, "1").gameObject);
        Host.Advance(1.5f);
        Assert.False(keyGold.activeSelf);
        Solve("1");
        Host.Advance(2.1f);
        Assert.True(keyGold.activeSelf);
        // Escape from the key puzzle leads to 16, and so does escape from view 9 once the puzzle
        // is done.
        Scene.Escape();
        At(16);
        Scene.Escape();
        Scene.Click("Bucket");
        View(8);
        Scene.Escape();
        At(16);
    }
}
