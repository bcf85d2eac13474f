/*
 * Plays scene 1 through Game helpers and checks each enemy kind's behaviour by its Enemy_Data
 * fields. Each test calls Game.Load, which resets the Engine and seeds Random with 1, so every run
 * starts the same. Tests move the hero with Game.Place, advance time with Engine.Run or
 * Game.Until, and compare AniState as raw numbers. Game.ClipEnds stands in for animation-clip
 * events, which never fire by themselves, to put a model back to state 0 before the next step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void InfantryFindsTheHeroChasesOverTheWallAndStrikes()
    {
        Game.Load(1);
        var enemy = Game.Get<Enemy_Data>("Infantry2");
        // At x 29 Infantry2 has not noticed the hero; at x 31 it has. Its detection edge lies
        // between the two.
        Game.Place("Hero", 29);
        Engine.Run(0.5f);
        Assert.False(enemy.HasFindHero);
        Game.Place("Hero", 31);
        Engine.Run(0.5f);
        Assert.True(enemy.HasFindHero);
        Assert.Equal(1, enemy.AniState);
        float top = 0;
        // Runs at most 180 frames while AniState is below 6, keeping the highest y reached. A top
        // above 0.8 shows the enemy jumped over the wall on its way.
        for (int i = 0; i < 180 && enemy.AniState < 6; i++)
        {
            Engine.Frame();
            top = System.Math.Max(top, enemy.transform.position.y);
        }
        Assert.True(top > 0.8f);
        Assert.Contains(enemy.AniState, new[] { 6, 7 });
        Engine.Run(0.55f);
        // The hero starts at 100 HP, so 90 means one strike of 10 landed within the 0.55 s.
        Assert.Equal(90, Game.HeroData.HP);
    }

    [Fact]
    public void InfantryIsHurtKnockedDownProtectedAndKilled()
    {
        Game.Load(1);
        var enemy = Game.Get<Enemy_Data>("Infantry");
        var basic = enemy.GetComponent<Enemy_Basic>();
        // Two plain hits give 3, then 103. A hit whose last argument is 1 gives 4. The fourth hit
        // lands while the enemy is down and is ignored: three counted hits of 10 leave 100 − 30 =
        // 70, not 60.
        basic.Hurt(10, 1, 0, 0);
        Assert.Equal(3, enemy.AniState);
        basic.Hurt(10, 1, 0, 0);
        Assert.Equal(103, enemy.AniState);
        basic.Hurt(10, 1, 0, 1);
        Assert.Equal(4, enemy.AniState);
        basic.Hurt(10, 1, 0, 0);
        Assert.Equal(70, enemy.HP);
        // Getting up reaches state 5 by 2.1 s, and protection ends by 2.4 s.
        Engine.Run(2.1f);
        Assert.Equal(5, enemy.AniState);
        Engine.Run(0.3f);
        Assert.False(enemy.IsProtected);
        // A killing hit puts the enemy on layer 11 and adds 10 to both Score and NewScore.
        // Assert.False(enemy) relies on Unity's destroyed-object check once 3.1 s have passed.
        basic.Hurt(100, 1, 0, 0);
        Assert.True(enemy.IsDead);
        Assert.Equal(11, enemy.gameObject.layer);
        Assert.Equal(10, Game.System.Score);
        Assert.Equal(10, Game.System.NewScore);
        Engine.Run(3.1f);
        Assert.False(enemy);
    }

    [Fact]
    public void ShieldBearerTakesHalfFromTheFrontAndFullFromBehind()
    {
        Game.Load(1);
        var enemy = Game.Facing("Dunbing");
        Game.Press(KeyCode.J);
        Engine.Run(0.4f);
        // A light first hit does 10, as HeroTests shows, but from the front the shield bearer
        // loses only 5 (100 → 95) and stays in state 0. The wood sound is one of two randomly
        // picked roots.
        Assert.Equal(95, enemy.HP);
        Assert.Equal(0, enemy.AniState);
        Assert.True(Engine.Root("Audio_HitWood1") || Engine.Root("Audio_HitWood2"));
        // A direction of −1 counts as a hit from behind: the full 10 (95 → 85) and a hurt state of
        // 3.
        enemy.GetComponent<Enemy_Dunbing>().Hurt(10, -1, 0, 0);
        Assert.Equal(85, enemy.HP);
        Assert.Equal(3, enemy.AniState);
    }

    [Fact]
    public void AxeJumperLeapsAtTheHeroFromAfar()
    {
        Game.Load(1);
        var enemy = Game.Get<Enemy_Data>("Fubing");
        Game.Place("Hero", 61);
        Engine.Run(0.3f);
        // From x 61 the axe jumper is in state 8 within 0.3 s, already above y 0.5 and with x
        // below 64.
        Assert.Equal(8, enemy.AniState);
        Assert.True(enemy.transform.position.y > 0.5f);
        Assert.True(enemy.transform.position.x < 64);
    }

    [Fact]
    public void ArcherShootsAnArrowThatHurtsTheHeroAndCloseUpStrikes()
    {
        Game.Load(1);
        var enemy = Game.Get<Enemy_Data>("Gongbing");
        Game.Place("Hero", 76.5f);
        // Waits for state 7, the draw. 0.55 s later the thrown arrow is a root object and the held
        // one is hidden. After 0.6 s more the arrow has hit (100 → 90) and is gone. By 1.5 s later
        // the held arrow shows again.
        Game.Until(() => enemy.AniState == 7);
        Engine.Run(0.55f);
        Assert.True(Engine.Root("Arrow"));
        Assert.False(Program.Find("Gongbing/Model/Arrow").activeSelf);
        Engine.Run(0.6f);
        Assert.Equal(90, Game.HeroData.HP);
        Assert.False(Engine.Root("Arrow"));
        Engine.Run(1.5f);
        Assert.True(Program.Find("Gongbing/Model/Arrow").activeSelf);
        // Both models go back to 0 by hand, so the archer can pick its close strike (6) once the
        // hero stands at 79.
        Game.ClipEnds("Gongbing/Model");
        Game.ClipEnds("Hero/Model");
        Game.Place("Hero", 79);
        Engine.Run(1.5f);
        Assert.Equal(6, enemy.AniState);
    }

    [Fact]
    public void EliteArcherShootsThreeArrowsInAFan()
    {
        Game.Load(1);
        var enemy = Game.Get<Enemy_Data>("EliteGongbing");
        Game.Place("Hero", 91.5f);
        Game.Until(() => enemy.AniState == 7);
        Engine.Run(0.55f);
        var arrows = Object.FindObjectsOfType<Arrow_Enemy>();
        Assert.Equal(3, arrows.Length);
        // FindObjectsOfType returns the arrows in the order 0, 10, −10 degrees of OffsetAngle. The
        // second arrow's forward y is lower than the first's, so the fan opens downward as well as
        // up.
        Assert.Equal(new[] { 0f, 10, -10 }, System.Array.ConvertAll(arrows, a => a.OffsetAngle));
        Assert.True(arrows[1].transform.forward.y < arrows[0].transform.forward.y);
    }

    [Fact]
    public void StoneThrowerThrowsASpinningStoneThatHurtsThenLiesToBeKicked()
    {
        Game.Load(1);
        var enemy = Game.Get<Enemy_Data>("Toushibing");
        Game.Place("Hero", 106.5f);
        Game.Until(() => enemy.AniState == 7);
        // The stone leaves the hand 0.82 s after state 7. It hits within 1 s for 15 (100 → 85),
        // then carries the ActiveStone tag and stops spinning.
        Engine.Run(0.82f);
        GameObject stone = Engine.Root("Stone");
        Assert.True(stone.GetComponent<Stone_Enemy>());
        Assert.False(Program.Find("Toushibing/Model/Stone").activeSelf);
        Game.Until(() => Game.HeroData.HP < 100, 1);
        Assert.Equal(85, Game.HeroData.HP);
        Assert.Equal("ActiveStone", stone.tag);
        Assert.False(stone.transform.Find("Model").GetComponent<Stone_Rotation>().CanRot);
        Engine.Run(3);
        var body = stone.GetComponent<Rigidbody>();
        // After 3 s the stone has settled. The hero stands 0.9 right of it, presses A to face
        // left, and kicks it left with a speed above 1. It is destroyed within 2 s, and "App"
        // shows the held stone again.
        Assert.InRange(body.velocity.x, -0.1f, 0.1f);
        Game.ClipEnds("Hero/Model");
        Game.Place("Hero", stone.transform.position.x + 0.9f);
        Game.Press(KeyCode.A);
        Game.Press(KeyCode.I);
        Engine.Run(0.4f);
        Assert.True(body.velocity.x < -1);
        Engine.Run(2);
        Assert.False(stone);
        Program.Find("Toushibing/Model").SendMessage("App");
        Assert.True(Program.Find("Toushibing/Model/Stone").activeSelf);
    }

    [Fact]
    public void BossStrikesCloseThrowsItsKnifeFarAndRagesUnderFortyPercent()
    {
        Game.Load(1);
        var boss = Game.Get<Enemy_Data>("BOSS");
        // With CanMove off the boss stays put, so which attack it picks depends only on where the
        // hero is placed.
        boss.CanMove = false;
        Game.Place("Hero", 213);
        Game.Until(() => boss.AniState != 0 && boss.AniState != 1);
        Assert.Contains(boss.AniState, new[] { 6, 7, 8, 9, 13, 14 });
        Engine.Run(3);
        Game.ClipEnds("BOSS/Model");
        Game.ClipEnds("Hero/Model");
        Game.Place("Hero", 209.5f);
        // From 209.5 the boss eventually throws (state 12), and 0.55 s later a Flyingknight root
        // exists.
        Game.Until(() => boss.AniState == 12, 12);
        Engine.Run(0.55f);
        Assert.True(Engine.Root("Flyingknight").GetComponent<Flyingknight>());
        float speed = boss.MoveSpeed;
        // 190 damage leaves 110 of 300 HP, below 40% (110/300 ≈ 0.367). The boss enters state 15
        // at double speed, and the first bar reads 0.367.
        boss.GetComponent<Enemy_Taidaobing>().Hurt(190, 1, 0, 0);
        Assert.Equal(15, boss.AniState);
        Assert.Equal(2 * speed, boss.MoveSpeed);
        Engine.Run(1.1f);
        Assert.True(Engine.Root("BaoqiEffect"));
        Assert.Equal("BaoqiMaterial", Game.Get<Renderer>("BOSS/Model/Sword").material.name);
        Assert.Equal(110f / 300, Game.Get<Slider>("BOSS/BOSS血条/BOSS血条0").value, 3);
        // The second bar drains 0.3 per second: after 1.1 s it reads 1 − 0.33 = 0.67, checked to
        // one decimal.
        Assert.Equal(1 - 0.3f * 1.1f, Game.Get<Slider>("BOSS/BOSS血条/BOSS血条1").value, 1);
    }

    [Fact]
    public void StoryEnemyWalksForwardUntilItFindsTheHero()
    {
        Game.Load(1);
        var enemy = Game.Get<Enemy_Data>("EnemyGroup2/StoryEnemy");
        Game.Place("Hero", 178.5f);
        Engine.Run(1);
        Assert.Equal(1, enemy.AniState);
        // Walking alone, the story enemy is in state 1 and has reached x 186.5–187.5 after 1 s.
        // Once it finds the hero, StoryRun is off.
        Assert.InRange(enemy.transform.position.x, 186.5f, 187.5f);
        Game.Until(() => enemy.HasFindHero);
        Assert.False(enemy.GetComponent<Enemy_Story>().StoryRun);
    }
}
