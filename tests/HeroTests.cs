/*
 * Drives the hero in scene 1 with keys, touch controls and direct Hurt calls, and checks
 * Hero_Data.State, HP, position and the HUD. Key input goes through Engine.KeyDown and KeyUp or
 * Game.Press, which holds a key for one frame. Game.Facing puts the hero one unit left of a frozen
 * enemy so damage per attack can be read off the enemy's HP. Animation-clip endings are sent with
 * Game.ClipEnds, because nothing else returns the hero model to an idle state.
 */
using UnityEngine;
using UnityEngine.UI;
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
        // After 0.5 s holding D the hero walks in state 1, and the Animator's State parameter
        // matches.
        Assert.InRange(Game.Hero.transform.position.x, 4.8f, 5.1f);
        Engine.KeyUp(KeyCode.D);
        Engine.KeyDown(KeyCode.A);
        Engine.Run(0.3f);
        // Holding A for 0.3 s first turns the hero, which is why the x range is wide. A forward x
        // below −0.99 means the hero faces left.
        Assert.InRange(Game.Hero.transform.position.x, 1.8f, 2.3f);
        Assert.True(Game.Hero.transform.forward.x < -0.99f);
        Engine.KeyUp(KeyCode.A);
        Engine.Frame();
        // Releasing the key returns the hero to state 0 on the very next frame.
        Assert.Equal(0, Game.HeroData.State);
    }

    [Fact]
    public void JumpThenOneDoubleJumpThenLandOnTheFloor()
    {
        Game.Load(1);
        Engine.Run(4 * Engine.FrameTime);
        Game.Press(KeyCode.K);
        Assert.False(GameObject.Find("Audio_Land")); // the frame after the jump has no physics step: the feet still see the floor
        // Reloads so the jump test starts fresh rather than from the state left by the first
        // check.
        Game.Load(1);
        Game.Press(KeyCode.K);
        Assert.Equal(2, Game.HeroData.State);
        Engine.Run(0.3f);
        float first = Game.Hero.transform.position.y;
        // The second press gives the double jump (16) and rises more than 1 above the first jump's
        // height. A third press does not add upward speed.
        Game.Press(KeyCode.K);
        Assert.Equal(16, Game.HeroData.State);
        Engine.Run(0.3f);
        Assert.True(Game.Hero.transform.position.y > first + 1);
        float speed = Game.Hero.GetComponent<Rigidbody>().velocity.y;
        Game.Press(KeyCode.K);
        Assert.True(Game.Hero.GetComponent<Rigidbody>().velocity.y < speed);
        // State 3 is sent as the jump clip's end would send it. After that the hero lands at y 0
        // in state 0, and the landing sound exists.
        Game.ClipEnds("Hero/Model", 3);
        Engine.Run(2);
        Assert.Equal(0, Game.HeroData.State);
        Assert.Equal(0, Game.Hero.transform.position.y, 2);
        Assert.True(GameObject.Find("Audio_Land"));
    }

    [Fact]
    public void RollAvoidsDamageForAWhileAndWaitsBeforeTheNext()
    {
        Game.Load(1);
        // A roll is state 17 with IsRoll set. Damage is avoided only while IsRoll holds, which
        // ends within 0.6 s.
        Game.Press(KeyCode.L);
        Assert.Equal(17, Game.HeroData.State);
        Assert.True(Game.HeroData.IsRoll);
        Engine.Run(0.3f);
        Assert.True(Game.Hero.transform.position.x > 1);
        Engine.Run(0.3f);
        Assert.False(Game.HeroData.IsRoll);
        Game.ClipEnds("Hero/Model");
        // A roll right after the last one is refused (state stays 0). After 0.3 s more it is
        // allowed, but as state 117.
        Game.Press(KeyCode.L);
        Assert.Equal(0, Game.HeroData.State);
        Engine.Run(0.3f);
        Game.Press(KeyCode.L);
        Assert.Equal(117, Game.HeroData.State);
    }

    [Fact]
    public void LightCombosAndTheChargedCutHurtTheEnemyByTheirShare()
    {
        Game.Load(1);
        var enemy = Game.Facing("Infantry");
        // Light combo steps 5–8 bring the enemy to 90, 80, 65 and 50: hits of 10, 10, 15 and 15.
        // Facing runs before each press to restore the one-unit distance.
        float[] hp = { 90, 80, 65, 50 };
        for (int i = 0; i < 4; i++)
        {
            Game.Facing("Infantry");
            Game.Press(KeyCode.J);
            Assert.Equal(5 + i, Game.HeroData.State);
            Engine.Run(0.5f);
            Assert.Equal(hp[i], enemy.HP);
        }
        Engine.Run(0.4f);
        Game.ClipEnds("Hero/Model");
        Game.Facing("Infantry");
        // Holding J charges (19) and then cuts (20). The cut takes 50 → 25, 25 damage, and knocks
        // the enemy into state 4.
        Engine.KeyDown(KeyCode.J);
        Engine.Run(0.3f);
        Assert.Equal(19, Game.HeroData.State);
        Engine.Run(0.6f);
        Assert.Equal(20, Game.HeroData.State);
        Engine.Run(0.4f);
        Assert.Equal(25, enemy.HP);
        Assert.Equal(4, enemy.AniState);
    }

    [Fact]
    public void HeavyCombosAndTheSpinHurtTheEnemyByTheirShare()
    {
        Game.Load(1);
        var enemy = Game.Facing("Infantry");
        // Heavy steps 13–15 give 88, 75 and 55, hits of 12, 13 and 20, compared to three decimals
        // because the shares are not whole.
        float[] hp = { 88, 75, 55 };
        for (int i = 0; i < 3; i++)
        {
            Game.Facing("Infantry");
            Game.Press(KeyCode.U);
            Assert.Equal(13 + i, Game.HeroData.State);
            Engine.Run(0.8f);
            Assert.Equal(hp[i], enemy.HP, 3);
        }
        Assert.Equal(4, enemy.AniState);
        Engine.Run(2.5f);
        Game.ClipEnds("Infantry/Model");
        Game.ClipEnds("Hero/Model");
        Game.Facing("Infantry", 1);
        Engine.KeyDown(KeyCode.U);
        Engine.Run(0.3f);
        Assert.Equal(21, Game.HeroData.State);
        Engine.Run(0.8f);
        Assert.Equal(22, Game.HeroData.State);
        Engine.Run(1);
        // The held-U spin takes 60 from 55, leaving −5. HP is not clamped at zero on this path.
        Assert.Equal(-5, enemy.HP, 3);
    }

    [Fact]
    public void JumpAttackHurtsOneAndAHalfTimes()
    {
        Game.Load(1);
        var enemy = Game.Facing("Infantry");
        Game.Press(KeyCode.K);
        Engine.Run(0.1f);
        Game.Press(KeyCode.J);
        // A J press in the air gives state 4 and takes 15 (100 → 85), one and a half times the
        // light hit of 10.
        Assert.Equal(4, Game.HeroData.State);
        Engine.Run(0.4f);
        Assert.Equal(85, enemy.HP);
    }

    [Fact]
    public void KickHurtsHalfAndWaitsBeforeTheNext()
    {
        Game.Load(1);
        var enemy = Game.Facing("Infantry", 1);
        Game.Press(KeyCode.I);
        // The kick is state 23 and takes 5. A second kick right after ClipEnds is refused.
        Assert.Equal(23, Game.HeroData.State);
        Engine.Run(0.5f);
        Assert.Equal(95, enemy.HP);
        Game.ClipEnds("Hero/Model");
        Game.Press(KeyCode.I);
        Assert.Equal(0, Game.HeroData.State);
    }

    [Fact]
    public void TouchButtonsAndJoystickDriveTheSameMoves()
    {
        Game.Load(1);
        Transform content = Program.Find("UI/操作界面/移动操作/摇杆").GetComponent<Hero_JoyStickControl>().content;
        // Content dragged to x 50 is pulled back to 20 by the joystick, and the hero walks (state
        // 1) past x 4.
        content.localPosition = new Vector3(50, 0, 0);
        Engine.Run(0.5f);
        Assert.Equal(20, content.localPosition.x);
        Assert.Equal(1, Game.HeroData.State);
        Assert.True(Game.Hero.transform.position.x > 4);
        content.localPosition = Vector3.zero;
        Engine.Frame();
        var light = Game.Get<Hero_ButtonControl2>("UI/操作界面/非移动操作/轻攻击按钮");
        // Down and Up in the same frame still give a light attack (state 5). Both flags are
        // cleared after they are read.
        light.Down();
        light.Up();
        Engine.Frame();
        Assert.Equal(5, Game.HeroData.State);
        Assert.False(light.IsDown || light.IsUp);
        Game.ClipEnds("Hero/Model");
        Program.Find("UI/操作界面/非移动操作/跳跃按钮").SendMessage("Down");
        Engine.Frame();
        Assert.Equal(2, Game.HeroData.State);
    }

    [Fact]
    public void EnemyHitsHurtKnockDownAndKillThenTheSceneReloads()
    {
        Game.Load(1);
        // At x 13.5 an enemy hits the hero within 0.6 s: HP 90, state 9.
        Game.Place("Hero", 13.5f);
        Engine.Run(0.6f);
        Assert.Equal(90, Game.HeroData.HP);
        Assert.Equal(9, Game.HeroData.State);
        var control = Game.Hero.GetComponent<Hero_Control>();
        // A plain hit gives 109. A last argument of 1 knocks the hero down (10, IsLie). Getting up
        // is state 12 at 2.1 s, and IsLie clears by 3.3 s.
        control.Hurt(10, 1, 0, 0);
        Assert.Equal(109, Game.HeroData.State);
        control.Hurt(10, 1, 0, 1);
        Assert.Equal(10, Game.HeroData.State);
        Assert.True(Game.HeroData.IsLie);
        Engine.Run(2.1f);
        Assert.Equal(12, Game.HeroData.State);
        Engine.Run(1.2f);
        Assert.False(Game.HeroData.IsLie);
        Game.System.Score = 50;
        Game.System.NewScore = 20;
        // On death the scene reloads: HP is back to 100, and Score drops by the level's NewScore,
        // 50 − 20 = 30. The death window shows and the bar reads 0 after 1.1 s.
        control.Hurt(100, 1, 0, 0);
        Assert.True(Game.HeroData.IsDead);
        Engine.Run(1.1f);
        Assert.True(Program.Find("UI/窗口界面/死亡窗口").activeSelf);
        Assert.Equal(0, Game.Get<Slider>("UI/静态界面/血条").value);
        Engine.Run(3);
        Assert.Equal(100, Game.HeroData.HP);
        Assert.Equal(30, Game.System.Score);
    }

    [Fact]
    public void FallingFarHurtsAndFallingFartherKills()
    {
        Game.Load(1);
        Game.Place("Hero", 229);
        // Walking off at x 229, the fall costs 50 HP and knocks the hero down (state 10). A drop
        // from y 10 at x 240 kills.
        Game.Hold(KeyCode.D, 0.3f);
        Engine.Run(2);
        Assert.Equal(50, Game.HeroData.HP);
        Assert.Equal(10, Game.HeroData.State);
        Engine.Run(3.5f);
        Game.Place("Hero", 240, 10);
        Engine.Run(3);
        Assert.True(Game.HeroData.IsDead);
    }

    [Fact]
    public void HudFollowsHpScoreAndTime()
    {
        Game.Load(1);
        Game.Hero.GetComponent<Hero_Control>().Hurt(50, 1, 0, 0);
        Game.System.Score = 200;
        Engine.Run(0.5f);
        // The HP bar jumps straight to 0.5, while the buffer bar trails at about 0.75 after 0.5 s.
        // The score text counts up to 200 over time and reaches it by 2.5 s.
        Assert.Equal(0.5f, Game.Get<Slider>("UI/静态界面/血条").value);
        Assert.Equal(0.75f, Game.Get<Slider>("UI/静态界面/血条缓冲").value, 1);
        Assert.InRange(int.Parse(Game.Get<Text>("UI/静态界面/分数/分数_Text").text), 100, 150);
        Engine.Run(2);
        Assert.Equal("200", Game.Get<Text>("UI/静态界面/分数/分数_Text").text);
        Assert.Equal(2.5f, Game.System.Time, 1);
    }
}
