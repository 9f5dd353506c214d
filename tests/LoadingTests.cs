/*
 * Checks that Loading.Load opens the Loading scene on the next frame. The Percent text and Fill
 * anchor reach about half by 60 frames and stay under 100 through 118, and Menu opens three frames
 * later.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : GameTest
{
    [Fact]
    public void TheBarFillsInTwoSecondsThenOpensTheStoredTarget()
    {
        Loading.Load(LoadingScene.Menu);
        host.Frames(1);
        Assert.Equal("Loading", Engine.SceneName);
        host.Frames(60);
        Assert.InRange(int.Parse(Text("Percent").TrimEnd('%')), 45, 55);
        Assert.InRange(Find<RectTransform>("Fill").anchorMax.x, 0.45f, 0.55f);
        host.Frames(58);
        Assert.Equal("Loading", Engine.SceneName);
        Assert.InRange(int.Parse(Text("Percent").TrimEnd('%')), 95, 99);
        host.Frames(3);
        Assert.Equal("Menu", Engine.SceneName);
    }
}
