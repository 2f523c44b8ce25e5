/*
 * Checks Level_4's back button, the toggling of inventory slots and the rotating puzzle pieces,
 * without playing the level through. Build creates twenty-four views named Layer1 to Layer24 and
 * runs one frame. The tests then set the static Main_4.current directly to put the game in a view,
 * and press escape or click back from there.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Level4Tests
{
    GameObject[] views, slots;
    GameObject back;

    void Build()
    {
        Scene.Load("Level_4");
        Scene.Camera<Main_4>();
        slots = Scene.Slots<CircleScript4>();
        back = Scene.Back<Back_level4>();
        views = Enumerable.Range(1, 24).Select(i => Scene.Obj("Layer" + i)).ToArray();
        Host.Frame();
    }

    [Fact]
    public void Back_shows_where_it_may_and_goes_back_by_click_and_escape()
    {
        Build();
        Assert.Equal(0, Main_4.current);
        Scene.Shows(views, 0);
        Assert.False(back.Shown());
        // In views 2, 12 and 23 the back button stays hidden and escape leaves the view unchanged.
        foreach (var hidden in new[] { 2, 12, 23 })
        {
            Main_4.current = hidden;
            Scene.Escape();
            Assert.False(back.Shown());
            Assert.Equal(hidden, Main_4.current);
        }
        // From view 5, back returns to 0. From 16, escape shows views[15]. From 7, escape keeps
        // views[7] shown.
        Main_4.current = 5;
        Host.Frame();
        Assert.True(back.Shown());
        Scene.Click(back);
        Assert.Equal(0, Main_4.current);
        Main_4.current = 16;
        Scene.Escape();
        Scene.Shows(views, 15);
        Main_4.current = 7;
        Scene.Escape();
        Scene.Shows(views, 7);
        // While the quad fades, back is hidden and escape is ignored. After 5 seconds the fade
        // ends at alpha 0 and back shows again.
        var quad = Scene.Obj("Quad").With<NewBehaviourScript>();
        quad.GetComponent<NewBehaviourScript>().start_lerp();
        Host.Frame();
        Assert.False(back.Shown());
        Scene.Escape();
        Assert.Equal(7, Main_4.current);
        Host.Advance(5f);
        Assert.True(back.Shown());
        Assert.Equal(0, quad.GetComponent<Renderer>().material.color.a);
        // Restart pressed during a fade: the fade goes with its scene, and the next level's back shows.
        quad.GetComponent<NewBehaviourScript>().start_lerp();
        Host.Frame();
        // Restart pressed in mid-fade is followed by a fresh Build, and back must still show at
        // view 5, so the unfinished fade must not keep it hidden.
        Scene.Click(Scene.Obj("Restart").With<Restart>());
        Build();
        Main_4.current = 5;
        Host.Frame();
        Assert.True(back.Shown());
    }

    [Fact]
    public void A_slot_with_an_item_toggles_and_an_empty_one_does_nothing()
    {
        Build();
        // Only a slot holding a child toggles between Circle and Circle_active; an empty slot
        // stays on Circle.
        Scene.Obj("item", slots[1]);
        Scene.Click(slots[1]);
        Assert.Equal(Scene.Res("Circle_active"), slots[1].Sprite());
        Scene.Click(slots[1]);
        Assert.Equal(Scene.Res("Circle"), slots[1].Sprite());
        Scene.Click(slots[0]);
        Assert.Equal(Scene.Res("Circle"), slots[0].Sprite());
    }

    /// <summary>
    /// A puzzle piece with a hidden wrong child, which the flash test watches.
    /// </summary>
    static GameObject Piece(GameObject parent)
    {
        var piece = Scene.Obj("piece", parent).With<DoubleClickRotateObject>().With<Puzzle>();
        var wrong = Scene.Obj("wrong", piece).With<Wrong_effect>();
        wrong.GetComponent<SpriteRenderer>().enabled = false;
        return piece;
    }

    [Fact]
    public void A_clicked_piece_under_basic_turns_and_flashes_when_wrong()
    {
        Build();
        var piece = Piece(Scene.Obj("basic"));
        var wrong = piece.transform.GetChild(0).gameObject;
        Scene.Click(piece);
        // Each click turns a piece under basic back by 90 degrees: 0 becomes 270, then 180, 90 and
        // 0 again.
        Assert.Equal(270, piece.transform.eulerAngles.z);
        // At a wrong angle the child blinks in 0.1 second steps: shown at 0.1, hidden at 0.2,
        // shown at 0.3, and hidden by 0.6.
        Host.Advance(0.1f);
        Assert.True(wrong.Shown());
        Host.Advance(0.1f);
        Assert.False(wrong.Shown());
        Host.Advance(0.1f);
        Assert.True(wrong.Shown());
        Host.Advance(0.3f);
        Assert.False(wrong.Shown());
        foreach (var z in new[] { 180, 90, 0 })
        {
            Scene.Click(piece);
            Assert.Equal(z, piece.transform.eulerAngles.z);
        }
        // At 0 degrees the piece is right, so no flash follows.
        Host.Advance(0.15f);
        Assert.False(wrong.Shown());
        // A press and release that moves the piece counts as a drag and does not turn it. A piece
        // under tray does not turn when clicked either, so both stay at 0.
        Host.MouseDown(piece);
        piece.transform.position = new Vector3(1, 1, 0);
        Host.MouseUp(piece);
        var loose = Piece(Scene.Obj("tray"));
        Scene.Click(loose);
        Assert.Equal(new[] { 0f, 0f }, new[] { piece, loose }.Select(p => p.transform.eulerAngles.z));
    }
}
