/*
 * Plays Level_1 through its stage machine on a built scene. Build lays out the camera, two slots,
 * arrow, back button, skull, texts, one view per stage and the prefabs. At checks GamePlay.current
 * together with the view shown. The full play and the shorter tests cover the chest code, the
 * skull reveal and the key halves.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Level1Tests
{
    // Level_array's order: the view shown at each stage.
    static readonly string[] Stages = { "Layer1", "Layer2", "Layer2_1", "Layer3", "Layer4", "Layer4_1", "Layer5", "Layer6", "Layer7", "Layer7_1", "Layer8",
        "Layer9", "Layer10", "Layer10_1", "Layer11", "Layer12", "Layer13", "Layer13_1", "Layer14", "Layer14_1", "Layer11_0", "Layer15" };

    GameObject[] views, slots;
    GameObject arrow, back, skull, title, text;

    void Build()
    {
        Scene.Load("Level_1");
        var main = Scene.Camera<Main>();
        slots = Scene.Slots<Circle1>(2);
        arrow = Scene.Obj("Arrow").With<Arrow_Script>();
        back = Scene.Back<Back>();
        skull = Scene.Skull();
        title = new GameObject("Title").With<TextMesh>();
        text = new GameObject("Text").With<TextMesh>();
        views = Scene.Views<GamePlay>(main, Stages);
        main.Title = title;
        main.Text = text;
        main.Skull_bg = skull;
        main.Hammer_mouth = Scene.Prefab("hammer_mouth");
        main.Handle = Scene.Prefab("handle");
        main.goldkey = Scene.Prefab("goldkey");
        main.Box = Scene.Prefab<Rotate_number>("Box");
        Host.Frame();
    }

    void At(int stage)
    {
        Assert.Equal(stage, GamePlay.current);
        Scene.Shows(views, stage);
    }

    /// <summary>
    /// The chest dials are the Box clones: four exist while the chest is shown, none after it
    /// opens.
    /// </summary>
    static GameObject[] Dials() { return Host.FindAll("Box(Clone)"); }

    void View(int stage) { Scene.Click(views[stage]); }

    /// <summary>Stages 0 to 14: the door, the clock, the hammer, the paper and the chest.</summary>
    void PlayToTheChest()
    {
        View(0);
        At(1);
        // Back does nothing at stage 1 until 1.3 s have passed; after that Escape moves on to
        // stage 2.
        Scene.Click(back);
        At(1);
        Host.Advance(1.3f);
        Scene.Escape();
        At(2);
        View(2); View(3);
        At(4);
        // Stages 4 and 8 each hand over a piece after a second: the hammer head to slot 0, the
        // handle to slot 1.
        Host.Advance(1f);
        Assert.Equal("hammer_mouth(Clone)", slots[0].Held());
        Scene.Click(back);
        At(5);
        View(5); View(6); View(7);
        At(8);
        Host.Advance(1f);
        Assert.Equal("handle(Clone)", slots[1].Held());
        Scene.Click(back);
        View(9);
        At(10);
        // Selecting both pieces joins them into the hammer in slot 0, empties slot 1 and sets the
        // hint text.
        Scene.Click(slots[0]);
        Scene.Click(slots[1]);
        Host.Frame();
        Assert.Equal(Scene.Res("Level1/Hammer"), slots[0].transform.GetChild(0).gameObject.Sprite());
        Assert.Null(slots[1].Held());
        Assert.Equal("Select the hammer \nand use it to \nbreak the pot!", text.GetComponent<TextMesh>().text);
        Scene.Click(slots[0]);
        View(10);
        At(11);
        View(11);
        At(12);
        Scene.Click(back);
        // Stage 13 leads to view 20, Layer11_0, and from there to the chest at stage 14 with its
        // four dials.
        View(13);
        At(20);
        View(20);
        At(14);
        Assert.Equal(4, Dials().Length);
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(4, 4)]
    public void Plays_from_the_door_to_the_clear(int maxLevel, int maxAfter)
    {
        Build();
        // max_level goes from 1 to 2 but stays at 4, so clearing only ever raises it.
        PlayerPrefs.SetInt("max_level", maxLevel);
        At(0);
        Assert.Equal("Hello,", title.GetComponent<TextMesh>().text);
        PlayToTheChest();
        Assert.Equal("Confused??", title.GetComponent<TextMesh>().text);
        // The code 1268 opens the chest, moves to stage 21 and removes the dials.
        Scene.Dial(1, 2, 6, 8);
        At(21);
        Assert.Empty(Dials());
        View(21);
        At(15);
        // Opening the chest saves skull0. Within a second the skull reaches the middle with Black,
        // and three seconds later it is up at y = 8 with Part1 and without Black.
        Assert.Equal(1, PlayerPrefs.GetInt("skull0"));
        Host.Advance(1f);
        Assert.True(skull.transform.position == Vector3.zero);
        Assert.True(skull.Child("Black"));
        Host.Advance(3f);
        Assert.Equal(8, skull.transform.position.y);
        Assert.True(skull.Child("Part1") && !skull.Child("Black"));
        View(15);
        At(16);
        Host.Advance(1f);
        Assert.Equal("goldkey(Clone)", slots[0].Held());
        Scene.Click(back);
        At(17);
        Host.Frame();
        // At stage 17 the arrow sits at (3.12, 0.54), turned 180 degrees.
        Assert.True(arrow.transform.position == new Vector3(3.12f, 0.54f, 0));
        Assert.Equal(180, arrow.transform.eulerAngles.z);
        View(17);
        Scene.Click(slots[0]);
        View(18);
        At(19);
        Host.Frame();
        Assert.Null(slots[0].Held());
        Scene.AssertCleared(1, maxAfter);
    }

    [Fact]
    public void The_chest_opens_only_on_1268_at_rest_and_keeps_its_digits()
    {
        Build();
        // With skull0 already saved and 1267 dialled, the chest stays shut. Its four dials keep
        // both their objects and their digits when the view is left and reopened.
        PlayerPrefs.SetInt("skull0", 1);
        GamePlay.current = 20;
        View(0);
        View(20);
        Scene.Dial(1, 2, 6, 7);
        var dials = Dials();
        At(14);
        View(14);
        Assert.Equal(dials, Dials());
        Assert.Equal(new[] { 1, 2, 6, 7 }, dials.Select(d => d.GetComponent<Rotate_number>().number));
        // Turning the last dial from 7 to 8 opens the chest only once the 0.3 s turn ends. Because
        // skull0 was already saved, the skull then stays at y = -8 and does not show.
        Scene.Click(dials[3]);
        At(14);
        Host.Advance(0.3f);
        At(15);
        Host.Advance(2f);
        Assert.False(skull.Child("Black") || skull.Child("Part1"));
        Assert.Equal(-8, skull.transform.position.y);
    }

    [Fact]
    public void Two_key_halves_merge_and_show_the_dual_key_on_stages_10_to_12()
    {
        Build();
        // Clicking a half lights its slot, and clicking it again clears it. With one half
        // selected, clicking the other sets can_open and empties slot 1.
        var key = Scene.Prefab<Key>("Key");
        var halves = slots.Select(s => (GameObject)Object.Instantiate(key)).ToArray();
        halves[1].transform.parent = slots[1].transform;
        Host.Frame();
        Scene.Click(halves[1]);
        Assert.Equal(Scene.Res("Circle_active"), slots[1].Sprite());
        Scene.Click(halves[1]);
        halves[0].transform.parent = slots[0].transform;
        Host.Frame();
        Scene.Click(halves[0]);
        Assert.False(Key.can_open);
        Assert.Equal(Scene.Res("Circle_active"), slots[0].Sprite());
        Scene.Click(halves[1]);
        Assert.True(Key.can_open);
        Assert.Null(slots[1].Held());
        // The dual key sprite is not shown at stage 0 and appears after a frame at stage 11.
        Assert.NotEqual(Scene.Res("Dual_key"), halves[0].Sprite());
        GamePlay.current = 11;
        Host.Frame();
        Assert.Equal(Scene.Res("Dual_key"), halves[0].Sprite());
    }
}
