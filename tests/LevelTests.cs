using StandIn;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void LapTimerShowsTheTimeSinceItStarted()
    {
        Scenes.Level level = Scenes.LevelScene(cars, 1);
        Host.Frame(30.5f);
        Host.Frame(30.75f);
        Assert.Equal("01:01:250", level.timer.timer.text);
    }
}
