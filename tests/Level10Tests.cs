/*
 * Plays the end of Level_10 on a hand-built scene: the first-person walk to the door, the switch
 * to the top camera, placing the skull from the inventory, and the timed wall opening that ends on
 * the story scene. Every step is checked after fixed waits, so the timings inside Main_10 are part
 * of what is tested.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Level10Tests
{
    [Fact]
    public void Walks_to_the_door_places_the_skull_and_opens_the_walls()
    {
        Scene.Load("Level_10");
        var fps = new GameObject("First Person Camera");
        fps.AddComponent<Camera>();
        fps.transform.position = new Vector3(0, 1, -12);
        var top = new GameObject("top_camera");
        top.AddComponent<Camera>();
        top.transform.position = new Vector3(0, 10, 20);
        top.SetActive(false);
        new GameObject("Sound_bg").AddComponent<AudioSource>().mute = true;
        var main = new GameObject("Level").AddComponent<Main_10>();
        main.top_camera = top;
        main.fps_camera = fps;
        main.mobile = new GameObject("mobile");
        var hint = new GameObject("hint").With<GUIText>();
        var pad = new GameObject("pad").With<GUITexture>();
        hint.transform.parent = pad.transform.parent = main.mobile.transform;
        main.Inventory = new GameObject("Inventory");
        var slot = Scene.Listening("Circle1", main.Inventory);
        Scene.Obj("skull", slot);
        main.Inventory.SetActive(false);
        foreach (var name in new[] { "wall1", "wall2", "Skull", "plane", "OutWall1", "OutWall2" }) Scene.Inspect(main, name, Scene.Obj(name));
        main.Skull.SetActive(false);
        main.particle = Scene.Obj("particle").With<ParticleSystem>();
        Scene.Obj("sparks", main.particle);
        foreach (var name in new[] { "Sound", "Pause", "Smoke" }) Scene.Obj(name);
        var group = new GameObject("group").With<BoxCollider>();
        group.transform.position = new Vector3(0, 1, 28);
        group.GetComponent<BoxCollider>().size = new Vector3(4, 4, 1);
        // The smoke is fully transparent after the first frame and must be opaque once the player
        // clicks close to the door.
        var smoke = GameObject.Find("Smoke").GetComponent<Renderer>().material;
        Host.Frame();
        Assert.Equal(0, smoke.color.a);

        fps.transform.position = new Vector3(0, 1, 21);
        Host.Click(null);
        Assert.True(fps.activeSelf);
        // The hint shows after 4.7 s and, with the pad, is gone 0.4 s later.
        Host.Advance(4.7f);
        Assert.True(hint.GetComponent<GUIText>().enabled);
        Host.Advance(0.4f);
        Assert.False(hint.GetComponent<GUIText>().enabled || pad.GetComponent<GUITexture>().enabled);
        fps.transform.position = new Vector3(0, 1, 22.5f);
        // With the pane between the player and the group at z = 28, a click leaves the
        // first-person camera on. Once the pane is off, a press switches to the top camera and
        // hides the mobile controls.
        var pane = new GameObject("pane").With<BoxCollider>();
        pane.transform.position = new Vector3(0, 1, 25);
        Host.Click(null);
        Assert.True(fps.activeSelf);
        Assert.Equal(1, smoke.color.a, 1);
        pane.SetActive(false);
        Host.MouseDown(null);
        Assert.False(fps.activeSelf || main.mobile.activeSelf);
        Assert.True(top.activeSelf);
        Host.MouseUp(null);
        Host.Advance(3f);
        Assert.True(main.Inventory.activeSelf);
        Host.Advance(1.5f);
        Assert.True(main.Inventory.transform.position == new Vector3(1000, 0, 0));
        // Clicking the inventory slot puts the skull in place and removes the held skull.
        Scene.Click(slot);
        Assert.True(main.Skull.activeSelf);
        Assert.False(GameObject.Find("skull"));
        // After the skull, 3 s pass before Level10 is saved and the outer walls hide. After 2.5 s
        // more the inner walls reach x = -10 and 10 with Sound and Pause off and Pause faded.
        // After 1.5 s more the two design events are recorded and the story scene is loaded.
        Host.Advance(3f);
        Assert.Equal(1, PlayerPrefs.GetInt("Level10"));
        Assert.False(main.OutWall1.activeSelf || main.OutWall2.activeSelf);
        Host.Advance(2.5f);
        Assert.True(main.wall1.transform.localPosition == new Vector3(-10, 0, 5) && main.wall2.transform.localPosition == new Vector3(10, 0, 5));
        Assert.False(GameObject.Find("Sound").GetComponent<BoxCollider2D>().enabled || GameObject.Find("Pause").GetComponent<BoxCollider2D>().enabled);
        Assert.True(GameObject.Find("Pause").GetComponent<SpriteRenderer>().color.a <= 0);
        Host.Advance(1.5f);
        Assert.Equal(new[] { "Level_10_Time", "Level_10_Clear" }, GA.API.Design.Events.Select(e => e.Key));
        Assert.Equal("Photo_Story_End", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }
}
