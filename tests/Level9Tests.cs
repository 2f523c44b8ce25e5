/*
 * Plays Level_9 from the painting to the last door, and separately checks the sliding blocks and
 * the letter table. Build seeds Random and creates the sixteen painting tiles, ten letters with
 * seven target objects, seven physics blocks, and a four by four grid of boxes in view 12.
 * PlayToTheBlocks is the shared route from the painting to block view 9: it turns every tile to 0,
 * uses the key on the door and places seven letters. Progress is tracked by the static
 * Main_9.current and the saved puzzle value, which is 2 before the blocks, 3 after them and 4
 * after the boxes.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Level9Tests
{
    GameObject[] views, slots, tiles, letters, blocks;
    GameObject[,] boxes = new GameObject[4, 4];

    void Build()
    {
        Scene.Load("Level_9");
        // A fixed seed makes every run start from the same random state.
        Random.seed = 9;
        Scene.Camera<Main_9>();
        slots = Scene.Slots<Circle_Script_9>();
        Scene.Back<Back_level9>();
        views = Enumerable.Range(1, 15).Select(i => Scene.Listening("Layer" + i)).ToArray();
        Scene.Listening("image_box", views[0]);
        // The painting: the glass and sixteen tiles make the seventeen pieces that its check counts.
        var painting = new GameObject("Paintings_parent");
        tiles = Enumerable.Range(1, 16).Select(i => Scene.Obj("tile" + i, painting).With<Rotate>()).ToArray();
        Scene.Obj("glass", painting);
        Scene.Obj("key", views[2]);
        Scene.Listening("Door", views[2]);
        Scene.Listening("Table", views[6]);
        // The tenth letter is named X. Letters sit one unit apart at y 2, from x -5 to 4, and
        // targets 1_obj to 7_obj sit at y -1, from x -3 to 3.
        letters = Enumerable.Range(1, 10).Select(i => Scene.Listening(i == 10 ? "X" : "" + i, views[5]).With<Alphabets>()).ToArray();
        for (int i = 0; i < letters.Length; i++) letters[i].transform.position = new Vector3(i - 5, 2, 0);
        for (int i = 1; i <= 7; i++) Scene.Obj(i + "_obj", views[5]).transform.position = new Vector3(i - 4, -1, 0);
        // Starting x of block1 to block7; a drag of 10 damps their sliding.
        float[] x = { -3, 1, 2, -1, -1, -1, 0 };
        blocks = x.Select((bx, i) =>
        {
            var block = Scene.Obj("block" + (i + 1), views[9]).With<Rigidbody2D>().With<Force>();
            block.transform.position = new Vector3(bx, -1, 0);
            block.GetComponent<Rigidbody2D>().drag = 10;
            return block;
        }).ToArray();
        // Two crosses to flip back: around (1, 1) and the corner (3, 3).
        for (int i = 0; i < 4; i++)
            for (int j = 0; j < 4; j++)
            {
                // A box starts flipped when its Manhattan distance to (1, 1) or to (3, 3) is at
                // most 1. That gives five boxes around (1, 1) and three at the corner, (3, 3), (2,
                // 3) and (3, 2), eight in all.
                bool flipped = System.Math.Abs(i - 1) + System.Math.Abs(j - 1) <= 1 || System.Math.Abs(i - 3) + System.Math.Abs(j - 3) <= 1;
                boxes[i, j] = Scene.Listening("" + i + j, views[12]);
                boxes[i, j].GetComponent<SpriteRenderer>().sprite = Scene.Res(flipped ? "Level9/box0" : "Level9/box1");
            }
        Scene.Obj("golden", views[13]);
        Scene.Listening("Door_4", views[13]);
        Host.Frame();
    }

    void At(int view)
    {
        Assert.Equal(view, Main_9.current);
        Scene.Shows(views, view);
    }

    void View(int view) { Scene.Click(views[view]); }

    /// <summary>Pushes a block to the right with the mouse, then holds it until it stops.</summary>
    static void Slide(GameObject block)
    {
        // Five mouse moves of 10 units to the right, then forty still moves that hold the block
        // while its drag stops it.
        Host.Drag(block, Enumerable.Repeat(new Vector2(10, 0), 5).Concat(Enumerable.Repeat(Vector2.zero, 40)).ToArray());
    }

    /// <summary>
    /// Counts boxes still showing box0, the sprite the flipped boxes start with.
    /// </summary>
    int Flipped() { return boxes.Cast<GameObject>().Count(b => b.Sprite() == Scene.Res("Level9/box0")); }

    void PlayToTheBlocks()
    {
        Scene.Click("image_box");
        At(1);
        foreach (var tile in tiles)
            while (tile.transform.localEulerAngles.z != 0) Scene.Click(tile);
        Host.Advance(1f);
        At(2);
        View(2);
        Scene.Select(slots, "key");
        Scene.Click("Door");
        At(3);
        View(3);
        At(4);
        View(4);
        At(6);
        Scene.Click("Table");
        At(5);
        // Clicking the first seven letters fills the targets in order, so the first letter lands
        // on 1_obj.
        foreach (var letter in letters.Take(7)) Scene.Click(letter);
        Assert.Equal("1_obj", letters[0].transform.parent.name);
        Host.Advance(1f);
        At(7);
        View(7);
        View(8);
        At(9);
    }

    [Theory]
    [InlineData(9, 10)]
    [InlineData(10, 10)]
    public void Plays_from_the_painting_to_the_last_door(int maxLevel, int maxAfter)
    {
        Build();
        PlayerPrefs.SetInt("max_level", maxLevel);
        At(0);
        // At the start at least one tile is turned and every tile is at a multiple of 90; clicking
        // a tile from view 0 does not turn it.
        Assert.Contains(tiles, t => t.transform.localEulerAngles.z != 0);
        Assert.All(tiles, t => Assert.Equal(0, t.transform.localEulerAngles.z % 90));
        var before = tiles.Select(t => t.transform.localEulerAngles.z).ToArray();
        Scene.Click(tiles.First(t => t.transform.localEulerAngles.z != 0));
        Assert.Equal(before, tiles.Select(t => t.transform.localEulerAngles.z));
        PlayToTheBlocks();
        // Only blocks 4 to 7 are slid, and each must end right of x 0.29. Five seconds later view
        // 10 shows and puzzle is 3.
        foreach (var block in blocks.Skip(3)) Slide(block);
        Assert.All(blocks.Skip(3), b => Assert.True(b.transform.position.x > 0.29f));
        Host.Advance(5f);
        At(10);
        Assert.Equal(3, PlayerPrefs.GetInt("puzzle"));
        View(10);
        View(11);
        At(12);
        // Clicking (1, 1) flips its cross of five back, leaving the three at the corner. Clicking
        // (3, 3) flips those, and a second later view 13 shows with puzzle at 4.
        Scene.Click(boxes[1, 1]);
        Assert.Equal(3, Flipped());
        Scene.Click(boxes[3, 3]);
        Assert.Equal(0, Flipped());
        Host.Advance(1f);
        At(13);
        Assert.Equal(4, PlayerPrefs.GetInt("puzzle"));
        View(13);
        Scene.Select(slots, "golden");
        Scene.Click("Door_4");
        At(14);
        Scene.AssertCleared(9, maxAfter);
    }

    [Fact]
    public void The_blocks_pass_only_clear_and_while_their_view_stays()
    {
        Build();
        PlayToTheBlocks();
        // With only blocks 4 to 6 slid, view 9 and puzzle 2 remain after five seconds. Block 7
        // slid just before escape does not finish the puzzle once view 8 is shown.
        foreach (var block in blocks.Skip(3).Take(3)) Slide(block);
        Host.Advance(5f);
        At(9);
        Assert.Equal(2, PlayerPrefs.GetInt("puzzle"));
        Slide(blocks[6]);
        Scene.Escape();
        At(8);
        Host.Advance(5f);
        At(8);
        Assert.Equal(2, PlayerPrefs.GetInt("puzzle"));
    }

    [Fact]
    public void A_letter_in_a_slot_goes_back_and_back_maps_each_view()
    {
        Build();
        Main_9.current = 5;
        Scene.Escape();
        At(4);
        View(4);
        Scene.Click("Table");
        At(5);
        var start = letters[8].transform.position;
        // Letter 9 goes onto the first empty target, 1_obj; a second click returns it to views[5]
        // at its starting position.
        Scene.Click(letters[8]);
        Assert.Equal("1_obj", letters[8].transform.parent.name);
        Scene.Click(letters[8]);
        Assert.Equal(views[5].transform, letters[8].transform.parent);
        Assert.True(start == letters[8].transform.position);
        // Each pair is the view before escape and the view expected after it.
        foreach (var pair in new[] { (1, 0), (2, 0), (6, 4), (9, 8), (12, 11), (13, 11), (3, 3), (11, 11) })
        {
            Main_9.current = pair.Item1;
            Scene.Escape();
            Assert.Equal(pair.Item2, Main_9.current);
        }
    }
}
