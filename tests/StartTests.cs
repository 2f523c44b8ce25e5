using StandIn;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void Choosing_a_level_loads_its_scene()
    {
        Scene.Load("Level_selection");
        for (int i = 1; i <= 10; i++) Scene.Listening("Level" + i);
        new GameObject("Level_selection").AddComponent<Level_selection>();
        Host.Frame();
        // Clicking object "Level3" is expected to load scene "Level_3".
        Scene.Click("Level3");
        Assert.Equal("Level_3", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Restart_puts_the_stage_counters_and_the_arrow_back()
    {
        Scene.Load("Level_Screen");
        // Non-zero starting values make a reset to 0 visible.
        GamePlay.current = 7;
        Gameplay_2.current = 9;
        Main_3.current = 4;
        Main_6.current = 12;
        Key.can_open = true;
        Layer16.zoom = true;
        Arrow_Script.x = Arrow_Script.y = 1;
        Scene.Click(Scene.Obj("Restart").With<Restart>());
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { GamePlay.current, Gameplay_2.current, Main_3.current, Main_6.current });
        Assert.False(Key.can_open || Layer16.zoom);
        // Only x and y are compared, because z is 0 on both sides.
        Assert.Equal(new Vector3(5.87f, 0.47f, 0), new Vector3(Arrow_Script.x, Arrow_Script.y, 0));
        Assert.Equal("Level_selection", Application.loadedLevelName);
    }
}
