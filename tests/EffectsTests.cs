/*
 * Checks the effect scripts one at a time on hand-built scenes: screen-edge placement, the smoke
 * path and fade, click effects, the door smoke triggers, the skull reveal, the number dials and
 * the counting boxes. Each test loads a level and adds a camera first, because results differ by
 * loaded level and positions are measured from the camera.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class EffectsTests
{
    /// <summary>
    /// Loads the level and adds a camera named Main Camera ten units back from the origin, which
    /// the expected positions below are measured against.
    /// </summary>
    static Camera MainCamera(string level)
    {
        Scene.Load(level);
        var cam = new GameObject("Main Camera").AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    /// <summary>An object that a scene loads with these settings, so setInScreen places it when it wakes.</summary>
    static GameObject Placed(string name, setInScreen.orientation where, float offsetX = 0, float offsetY = 0)
    {
        var g = Scene.Obj(name, null, "Sprite");
        // The object stays inactive while its settings are filled in, so setInScreen wakes only at
        // SetActive(true) and places the sprite with these values instead of the defaults.
        g.SetActive(false);
        var s = g.AddComponent<setInScreen>();
        s.myOrientation = where;
        s.offsetX = offsetX;
        s.offsetY = offsetY;
        s.posFromLeft = s.posFromBottom = 0.5f;
        s.screenWidth = 10;
        s.screenHeight = 4;
        s.scaleX = 2;
        s.scaleY = 3;
        g.SetActive(true);
        return g;
    }

    [Fact]
    public void SetInScreen_puts_each_orientation_against_its_edge()
    {
        MainCamera("Level_1");
        // The view is 17.78 by 10 units at 1280 x 720 and size 5; the sprite is 1 by 1.
        float w = 10f * Screen.width / Screen.height, left = -w / 2 + 0.5f, right = w / 2 - 0.5f;
        // left and right are the centres that put the 1-unit sprite flush with a side: w is 17.78,
        // so left is -8.89 + 0.5 = -8.39. Offsets are fractions of the view, so left with offsetX
        // 0.1 lands at -8.39 + 1.78. top with offsetY 0.1 lands at 5 - 0.5 - 1 = 3.5. inBetween
        // takes 0.5 of screenWidth 10 and 0.5 of screenHeight 4, giving x = -8.89 + 5 and y = -5 +
        // 2 = -3. Back, msg, Title and Text also get their own depth.
        var cases = new[]
        {
            (Placed("a", setInScreen.orientation.left, 0.1f), new Vector3(left + 0.1f * w, 0, 0)),
            (Placed("a", setInScreen.orientation.right, 0.1f), new Vector3(right - 0.1f * w, 0, 0)),
            (Placed("a", setInScreen.orientation.top, 0, 0.1f), new Vector3(0, 3.5f, 0)),
            (Placed("a", setInScreen.orientation.bottom, 0, 0.1f), new Vector3(0, -3.5f, 0)),
            (Placed("a", setInScreen.orientation.leftTop), new Vector3(left, 4.5f, 0)),
            (Placed("a", setInScreen.orientation.rightTop), new Vector3(right, 4.5f, 0)),
            (Placed("a", setInScreen.orientation.leftBottom), new Vector3(left, -4.5f, 0)),
            (Placed("Back", setInScreen.orientation.leftBottom), new Vector3(left, -4.5f, -1)),
            (Placed("msg", setInScreen.orientation.rightBottom), new Vector3(right, -4.5f, -1)),
            (Placed("Title", setInScreen.orientation.rightBottom), new Vector3(right, -4.5f, -2)),
            (Placed("Text", setInScreen.orientation.rightBottom), new Vector3(right - 0.35f * w, -4.5f, -2)),
            (Placed("a", setInScreen.orientation.center), Vector3.zero),
            (Placed("a", setInScreen.orientation.inBetween), new Vector3(-w / 2 + 5, -3, 0)),
            (Placed("a", setInScreen.orientation.fullScreen), Vector3.zero),
        };
        foreach (var (placed, at) in cases) Assert.True(placed.transform.position == at, placed.name + " at " + placed.transform.position);
        // inBetween takes scaleX and scaleY as its scale, while fullScreen stretches the sprite
        // over the whole 17.78 by 10 view.
        Assert.Equal(new Vector3(2, 3, 1), cases[12].Item1.transform.localScale);
        Assert.True(cases[13].Item1.transform.localScale == new Vector3(w, 10, 1));
        // Turning the object off and on must leave it where it was, so a repeated placement does
        // not add its offset twice.
        cases[0].Item1.SetActive(false);
        cases[0].Item1.SetActive(true);
        Assert.True(cases[0].Item1.transform.position == cases[0].Item2);

        MainCamera("Level_10");
        // In Level_10 placement follows the camera named Camera at x = 100 rather than Main
        // Camera, so the left case shifts by 100.
        new GameObject("Camera").AddComponent<Camera>().transform.position = new Vector3(100, 0, -10);
        Assert.True(Placed("a", setInScreen.orientation.left).transform.position == new Vector3(100 + left, 0, 0));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Smoke_laps_the_rectangle_in_a_second_and_a_quarter_and_fades()
    {
        MainCamera("Level_10");
        var smoke = new GameObject("Smoke").With<ParticleEmitter>().AddComponent<Smoke>();
        var emitter = smoke.GetComponent<ParticleEmitter>();
        Host.Advance(3f);
        // Two laps: a second call to smoke_effect must restart the same path. After 25 frames it
        // reaches (3.2, -0.6) with maxEnergy 2, after 50 (-3.2, -1.8) with 1.5, after 65 (-3.2,
        // 3), and after 90 the emitter has faded to 0.
        for (int lap = 0; lap < 2; lap++)
        {
            smoke.smoke_effect();
            Host.Frames(25);
            Assert.Equal(3.2f, smoke.transform.position.x, 3);
            Assert.Equal(-0.6f, smoke.transform.position.y, 3);
            Assert.Equal(2, emitter.maxEnergy);
            Host.Frames(25);
            Assert.Equal(-3.2f, smoke.transform.position.x, 3);
            Assert.Equal(-1.8f, smoke.transform.position.y, 3);
            Assert.Equal(1.5f, emitter.maxEnergy, 3);
            Host.Frames(15);
            Assert.True(smoke.transform.position == new Vector3(-3.2f, 3, 0));
            Host.Frames(25);
            Assert.Equal(0, emitter.maxEnergy);
        }
    }

    [Fact]
    public void A_click_replays_the_trail_and_pushes_the_player_off_its_parent()
    {
        MainCamera("Level_1");
        var trail = new GameObject("Trail").With<Animation>().With<AnimTrail>().GetComponent<Animation>();
        // The animation is wound forward to 2 so the click can be seen to rewind it to 0.5 and
        // play it again.
        trail["MyAnim"].time = 2;
        var holder = new GameObject("Platform");
        var player = new GameObject("Player").With<Rigidbody2D>().AddComponent<PlayerController>();
        player.Force = 3;
        var still = new GameObject("Still").AddComponent<PlayerController>();
        // Both controllers share a parent. Only the one with a Rigidbody2D must be detached and
        // pushed, while the one without a body keeps its parent.
        player.transform.parent = still.transform.parent = holder.transform;
        Host.Click(null);
        Assert.Equal(0.5f, trail["MyAnim"].time);
        Assert.True(trail.IsPlaying("MyAnim"));
        Assert.Null(player.transform.parent);
        var v = player.GetComponent<Rigidbody2D>().velocity;
        // With Force 3 the push is checked by its y-to-x ratio, 50/26 or about 1.92, not by its
        // speeds.
        Assert.Equal(50f / 26f, v.y / v.x, 4);
        Assert.Equal(holder.transform, still.transform.parent);
        MyDebug.Log(holder);
        Assert.Equal("Platform", Host.Log.Last());
    }

    [Fact]
    public void The_door_smoke_rolls_once_a_cycle_and_first_half_drops_second_reverse()
    {
        MainCamera("Level_10");
        // A fixed seed makes the twelve rolls repeat from run to run.
        Random.seed = 3;
        var animator = new GameObject("Door").With<Animator>().With<AnimationOnDoor>().GetComponent<Animator>();
        Host.Frame();
        int rolled = 0;
        for (int cycle = 0; cycle < 12; cycle++)
        {
            // Each entry to SmokeTrail1 may set at most one of the two triggers. Once they are
            // cleared by hand they must not return in the next three frames, so the roll happens
            // once per cycle.
            animator.Play("SmokeTrail1");
            Host.Frame();
            bool first = animator.GetBool("FirstHalf"), second = animator.GetBool("SecondReverse");
            Assert.False(first && second);
            if (first || second) rolled++;
            animator.ResetTrigger("FirstHalf");
            animator.ResetTrigger("SecondReverse");
            Host.Frames(3);
            Assert.False(animator.GetBool("FirstHalf") || animator.GetBool("SecondReverse"));
            animator.Play("SmokeTrail4");
            Host.Frame();
        }
        // Over 12 cycles at least one roll and at least one skip are expected.
        Assert.InRange(rolled, 1, 11);
        // Entering the FirstHalf state must clear a pending SecondReverse trigger.
        animator.SetTrigger("SecondReverse");
        animator.Play("FirstHalf");
        Host.Frame();
        Assert.False(animator.GetBool("SecondReverse"));
    }

    [Fact]
    public void The_skull_comes_to_the_middle_blinks_its_part_and_flies_up()
    {
        MainCamera("Level_6");
        PlayerPrefs.SetInt("skull1", 1);
        var skull = Scene.Skull();
        // In Level_6 with skull1 already saved, Part2 shows as soon as the effect starts.
        skull.GetComponent<Skull_Script>().Skull_effect();
        Assert.True(skull.Child("Part2"));

        MainCamera("Level_4");
        skull = Scene.Skull();
        Host.Frame();
        skull.GetComponent<Skull_Script>().Skull_effect();
        // After 0.75 s the skull is in the middle with Black and Part2. Over the next 40 frames
        // Part2 must vanish at least once and end shown.
        Host.Advance(0.75f);
        Assert.True(skull.transform.position == Vector3.zero && skull.Child("Black") && skull.Child("Part2"));
        bool hidden = false;
        for (int i = 0; i < 40; i++)
        {
            Host.Frame();
            hidden |= !skull.Child("Part2");
        }
        Assert.True(hidden);
        Assert.True(skull.Child("Part2"));
        // Two more seconds carry the skull up to y = 8 with Black gone and Part2 kept.
        Host.Advance(2f);
        Assert.Equal(8, skull.transform.position.y);
        Assert.True(skull.Child("Part2") && !skull.Child("Black"));
    }

    [Fact]
    public void A_dial_turns_a_digit_a_click_wraps_and_ignores_clicks_while_turning()
    {
        MainCamera("Level_1");
        var dial = Scene.Obj("Dial").With<Rotate_number>();
        Scene.Click(dial);
        // The second click arrives while the dial still turns and is ignored, so the digit is 1,
        // not 2.
        Scene.Click(dial);
        Assert.Equal(1, dial.GetComponent<Rotate_number>().number);
        Host.Advance(0.3f);
        // Each digit is a 36 degree turn about x, a tenth of a circle, with y held at 180.
        Assert.Equal(new Vector3(36, 180, 0), dial.transform.eulerAngles);
        // Nine more clicks, each allowed to finish, take 1 to 10, which wraps to 0 and returns the
        // dial to 0 degrees.
        for (int i = 0; i < 9; i++)
        {
            Scene.Click(dial);
            Host.Advance(0.3f);
        }
        Assert.Equal(0, dial.GetComponent<Rotate_number>().number);
        Assert.Equal(new Vector3(0, 180, 0), dial.transform.eulerAngles);
    }

    [Fact]
    public void Number_boxes_count_up_with_their_level_digits_and_nowhere_else()
    {
        // Level_2 and Level_6 use the Level2 digits, Level_3 its own, and Level_4 none, so a click
        // there leaves the sprite unchanged. In every level, ten clicks end on the 0 sprite.
        foreach (var (level, digits) in new[] { ("Level_2", "Level2"), ("Level_6", "Level2"), ("Level_3", "Level3"), ("Level_4", null) })
        {
            MainCamera(level);
            var box = Scene.Obj("box", null, "Level2/Numbers/0").With<Increment_number>();
            Host.Frame();
            Scene.Click(box);
            Assert.Equal(digits == null ? Scene.Res("Level2/Numbers/0") : Scene.Res(digits + "/Numbers/1"), box.Sprite());
            for (int i = 0; i < 9; i++) Scene.Click(box);
            Assert.Equal(Scene.Res((digits ?? "Level2") + "/Numbers/0"), box.Sprite());
        }
    }
}
