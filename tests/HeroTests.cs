using UnityEngine;
using Xunit;

public class HeroTests
{
    [Fact]
    public void HoldingDWalksRightAndAWalksLeftAfterTurning()
    {
        Game.Load(1);
        Engine.KeyDown(KeyCode.D);
        Engine.Run(0.5f);
        Assert.Equal(1, Game.HeroData.State);
        Assert.Equal(1, Game.Get<Animator>("Hero/Model").GetInteger("State"));
        Assert.InRange(Game.Hero.transform.position.x, 4.8f, 5.1f);
        Engine.KeyUp(KeyCode.D);
        Engine.KeyDown(KeyCode.A);
        Engine.Run(0.3f);
        Assert.InRange(Game.Hero.transform.position.x, 1.8f, 2.3f);
        Assert.True(Game.Hero.transform.forward.x < -0.99f);
        Engine.KeyUp(KeyCode.A);
        Engine.Frame();
        Assert.Equal(0, Game.HeroData.State);
    }
}
