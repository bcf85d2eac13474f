/*
 * Checks scene 1's breakables, switches, hazards, pickups, stage triggers and scene change, mostly
 * by placing the hero at fixed x positions and reading the objects' fields afterward. Most
 * positions are chosen to land inside a trigger. PlayedState shows which animation a script
 * started, and Engine.Root shows which sound or effect object was spawned.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    [Fact]
    public void WoodBoxAndWoodBreakUnderHits()
    {
        Game.Load(1);
        var box = Game.Get<WoodBox>("WoodBox");
        Game.Place("Hero", 23.8f);
        Game.Press(KeyCode.J);
        Engine.Run(0.4f);
        // A light hit from x 23.8 leaves the box at 40. A further 40 breaks it: the Break
        // animation plays, all its colliders are disabled and the break sound spawns.
        Assert.Equal(40, box.HP);
        box.Hurt(40);
        Assert.True(box.IsBreak);
        Assert.Equal("Break", box.GetComponent<Animator>().PlayedState);
        Assert.All(box.transform.Find("Collider").GetComponents<Collider>(), c => Assert.False(c.enabled));
        Assert.True(Engine.Root("Audio_Break"));
        var wood = Game.Get<Wood>("Wood");
        // Hurting the wood makes its pieces non-kinematic, so they fall below y 0. Both objects
        // are destroyed within 3.1 s.
        wood.Hurt(40);
        Assert.False(Game.Get<Rigidbody>("Wood/Piece1").isKinematic);
        Engine.Run(1);
        Assert.True(Program.Find("Wood/Piece2").transform.position.y < 0);
        Engine.Run(2.1f);
        Assert.False(box);
        Assert.False(wood);
    }

    [Fact]
    public void KickedSwitchOpensItsDoorFromTheLeftAndClosesItFromTheRight()
    {
        Game.Load(1);
        var lever = Game.Get<Switch1>("Switch1");
        Transform door = Program.Find("Door1").transform;
        Game.Place("Hero", 119);
        // Kicking from the left turns the lever on, and its door rises to y 3–3.1 within 2 s.
        // Kicking from the right, after A turns the hero, turns it off and lowers the door back to
        // about 0.
        Game.Press(KeyCode.I);
        Engine.Run(0.4f);
        Assert.True(lever.Switch);
        Assert.Equal("Switch_on", lever.GetComponent<Animator>().PlayedState);
        Assert.True(Engine.Root("Audio"));
        Engine.Run(2);
        Assert.InRange(door.position.y, 3, 3.1f);
        Game.ClipEnds("Hero/Model");
        Game.Place("Hero", 120.9f);
        Game.Press(KeyCode.A);
        Game.Press(KeyCode.I);
        Engine.Run(0.4f);
        Assert.False(lever.Switch);
        Engine.Run(2);
        Assert.InRange(door.position.y, -0.1f, 0.1f);
    }

    [Fact]
    public void PressureSwitchIsOnWhileSomethingStandsOnIt()
    {
        Game.Load(1);
        var plate = Game.Get<Switch2>("Switch2");
        // The plate reads on during the same frame the hero is placed on it, and off as soon as
        // the hero is moved away.
        Game.Place("Hero", 130);
        Assert.True(plate.Switch);
        Engine.Run(1);
        Assert.True(Program.Find("Door2").transform.position.y > 1.5f);
        Game.Place("Hero", 127);
        Assert.False(plate.Switch);
        Assert.Equal("Switch_off", plate.GetComponent<Animator>().PlayedState);
    }

    [Fact]
    public void ThornHurtsIceLetsSlideAndTheSnowballGrows()
    {
        Game.Load(1);
        Game.Place("Hero", 139.8f);
        Engine.Frame();
        // The thorn at x ~139.8 takes 20 from the hero (100 → 80) and 20 from the infantry as
        // well.
        Assert.Equal(80, Game.HeroData.HP);
        Game.Place("Infantry", 140);
        Engine.Frame();
        Assert.Equal(80, Game.Get<Enemy_Data>("Infantry").HP);
        var body = Game.Hero.GetComponent<Rigidbody>();
        Game.Place("Hero", 150);
        Engine.Run(0.1f);
        // Drag is 0 on the ice at 150 and back to 1 at 158. The kicked snowball grows past scale
        // 1.05 and mass 1.1 within 1 s.
        Assert.Equal(0, body.drag);
        Game.Place("Hero", 158);
        Engine.Frame();
        Assert.Equal(1, body.drag);
        Game.ClipEnds("Hero/Model");
        Game.Place("Hero", 160.8f);
        Game.Press(KeyCode.I);
        Engine.Run(1);
        Assert.True(Program.Find("SnowSphere").transform.localScale.x > 1.05f);
        Assert.True(Game.Get<Rigidbody>("SnowSphere").mass > 1.1f);
    }

    [Fact]
    public void FruitHealsUpToMaxAddsScoreAndIsGone()
    {
        Game.Load(1);
        Game.HeroData.HP = 90;
        Game.Hold(KeyCode.D, 0.6f);
        // Walking into the fruit at 90 HP leaves 100, capped at the maximum. It adds 50 to both
        // Score and NewScore and removes the fruit.
        Assert.Equal(100, Game.HeroData.HP);
        Assert.Equal(50, Game.System.Score);
        Assert.Equal(50, Game.System.NewScore);
        Assert.False(GameObject.Find("Fruit"));
    }

    [Fact]
    public void StageEventsWakeGroupsTurnTheSwitchTeachAndShowTheVictory()
    {
        Game.Load(1);
        // At x 171 the first enemy group is awake and the second is not. At x 158 the tutorial
        // text shows, with its animation in the state named in the assert.
        Game.Place("Hero", 171);
        Assert.True(Program.Find("EnemyGroup1").activeSelf);
        Assert.False(Program.Find("EnemyGroup2").activeSelf);
        Game.Place("Hero", 158);
        Assert.True(Program.Find("UI/教程文字").activeSelf);
        Assert.Equal("踢石头教程", Game.Get<Animator>("UI/教程按钮").PlayedState);
        // Killing the cave enemy turns CaveSwitch on by the next frame.
        Game.Get<Enemy_Basic>("CaveEnemy").Hurt(100, 1, 0, 0);
        Engine.Frame();
        Assert.True(Game.Get<Switch1>("CaveSwitch").Switch);
        Game.System.Time = 125;
        Game.System.Score = 300;
        Game.Get<Enemy_Taidaobing>("BOSS").Hurt(300, 1, 0, 0);
        // The boss kill ends the stage: control is off and Victory is 1. The shown time is 125 +
        // 5.1 s, about 130 s, or 2 minutes 10 seconds. The score shown is 310, 10 above the 300
        // set.
        Engine.Run(5.1f);
        Assert.False(Game.Hero.GetComponent<Hero_Control>().CanControl);
        Assert.Equal(1, PlayerPrefs.GetInt("Victory"));
        Assert.Equal("2分10秒", Game.Get<Text>("UI/胜利界面/Time2").text);
        Assert.Equal("310", Game.Get<Text>("UI/胜利界面/Score2").text);
    }

    [Fact]
    public void TutorialStaysHiddenAfterAVictory()
    {
        Game.Load(1);
        // With Victory already saved, stepping on the tutorial trigger shows nothing.
        PlayerPrefs.SetInt("Victory", 1);
        Game.Place("Hero", 158);
        Assert.False(Program.Find("UI/教程文字").activeSelf);
    }

    [Fact]
    public void SceneChangeSavesAndLoadsTheNextSceneWhichReadsItBack()
    {
        Game.Load(1);
        Game.Place("Hero", 120);
        Engine.Frame();
        // Compared as strings, so both sides are rounded the same way by Vector3.ToString.
        Assert.Equal(new Vector3(95, 1.5f, -6).ToString(), Program.Find("Main Camera").transform.position.ToString());
        Game.System.Score = 70;
        // Dropping below the exit starts the black-screen fade. Within 1.1 s scene 19 loads, with
        // SceneNum 19 and Score 70 saved, and the new scene's System reads 70 back.
        Game.Place("Hero", 249.5f, -10);
        Assert.True(Program.Find("UI/黑屏界面/黑屏").activeSelf);
        Assert.Equal("黑屏淡入", Game.Get<Animator>("UI/黑屏界面/黑屏").PlayedState);
        Engine.Run(1.1f);
        Assert.Equal(19, Engine.LoadedScene);
        Assert.Equal(19, PlayerPrefs.GetInt("SceneNum"));
        Assert.Equal(70, PlayerPrefs.GetFloat("Score"));
        Assert.Equal(70, Game.System.Score);
    }
}
