/*
 * Covers the menu scene, level windows, the save kept in PlayerPrefs, music and sound objects.
 * Menu and window actions are triggered with SendMessage on the objects that own the handlers,
 * then the Engine is run long enough for the fades and delayed scene loads. Scene changes are
 * checked through Engine.LoadedScene and the SceneNum, Score and Victory keys.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void NewGameWithNoSaveStartsTheLevelWithHeroAndHud()
    {
        Game.Load(0);
        // Waits out the 2.5 s intro before NewGame. After 1.6 s the menu hero is standing, Button1
        // is hidden and the black screen is up. One second later scene 1 is loaded and SceneNum is
        // saved as 1.
        Engine.Run(2.5f);
        Program.Find("主界面UI").SendMessage("NewGame");
        Engine.Run(1.6f);
        Assert.Equal("Stand", Game.Get<Animator>("Hero_Main").PlayedState);
        Assert.False(Program.Find("主界面UI/Button1").activeSelf);
        Assert.True(Program.Find("主界面UI/黑屏/黑屏").activeSelf);
        Engine.Run(1);
        Assert.Equal(1, Engine.LoadedScene);
        Assert.True(Game.Get<AudioSource>("背景音乐").isPlaying);
        Assert.Equal(100, Game.HeroData.HP);
        Assert.Equal(1, Game.Get<Slider>("UI/静态界面/血条").value);
        Assert.Equal(1, PlayerPrefs.GetInt("SceneNum"));
    }

    [Fact]
    public void WithASaveNewGameAsksToOverwriteAndContinueGoesToTheSavedScene()
    {
        Game.Load(0);
        // A non-zero SceneNum counts as a save. ExitGame only sets QuitRequested; the scene keeps
        // running for the rest of the test.
        PlayerPrefs.SetInt("SceneNum", 19);
        var menu = Program.Find("主界面UI");
        menu.SendMessage("ExitGame");
        Assert.True(Engine.QuitRequested);
        GameObject window = Program.Find("主界面UI/窗口/确认覆盖存档窗口");
        // With a save, NewGame opens the overwrite window instead of starting. Cover_No closes it
        // within 0.6 s.
        menu.SendMessage("NewGame");
        Assert.True(window.activeSelf);
        Assert.Equal("窗口出现", window.GetComponent<Animator>().PlayedState);
        menu.SendMessage("Cover_No");
        Engine.Run(0.6f);
        Assert.False(window.activeSelf);
        // Continue loads the saved scene 19 within 1.1 s, where the second AudioSource of the
        // music object plays.
        menu.SendMessage("Continue");
        Engine.Run(1.1f);
        Assert.Equal(19, Engine.LoadedScene);
        Assert.True(Game.Get<MusicController>("背景音乐").GetComponents<AudioSource>()[1].isPlaying);
        Game.Load(0);
        PlayerPrefs.SetInt("SceneNum", 5);
        PlayerPrefs.SetFloat("Score", 40);
        // Cover_Yes zeroes the saved Score at once and starts scene 1 within 2.6 s, whatever
        // SceneNum held.
        Program.Find("主界面UI").SendMessage("Cover_Yes");
        Assert.Equal(0, PlayerPrefs.GetFloat("Score"));
        Engine.Run(2.6f);
        Assert.Equal(1, Engine.LoadedScene);
        Program.Find("背景音乐").SendMessage("Stop_Normal");
        Assert.False(Game.Get<AudioSource>("背景音乐").isPlaying);
    }

    [Fact]
    public void ButtonsFadeInAndShapeButtonSetsItsThreshold()
    {
        Game.Load(0);
        // Button1's hit threshold is 0.1 from load, and the music object's name is in Engine.Log.
        // Button3 plays its fade state after 2.1 s.
        Assert.Equal(0.1f, Game.Get<Image>("主界面UI/Button1").alphaHitTestMinimumThreshold);
        Assert.Contains("背景音乐", Engine.Log);
        Engine.Run(2.1f);
        Assert.Equal("淡入", Game.Get<Animator>("主界面UI/Button3").PlayedState);
    }

    [Fact]
    public void LevelWindowsOpenCloseAndPauseThenLeaveTakingBackTheLevelScore()
    {
        Game.Load(0);
        Program.Find("主界面UI").SendMessage("NewGame");
        Engine.Run(2.6f);
        GameObject exit = Program.Find("UI/静态界面/退出按钮");
        GameObject window = Program.Find("UI/窗口界面/确认退出窗口");
        exit.SendMessage("OpenWindow_Ani");
        Assert.True(window.activeSelf);
        // At timescale 0 the hero does not move, even with D held for 0.5 s.
        exit.SendMessage("Change_timescale", 0);
        float x = Game.Hero.transform.position.x;
        Game.Hold(KeyCode.D, 0.5f);
        Assert.Equal(x, Game.Hero.transform.position.x);
        exit.SendMessage("Change_timescale", 1);
        exit.SendMessage("CloseWindow_Ani");
        Engine.Run(0.6f);
        Assert.False(window.activeSelf);
        Program.Find("UI/静态界面/设置按钮").SendMessage("OpenWindow");
        Assert.True(Program.Find("UI/窗口界面/设置窗口").activeSelf);
        Program.Find("UI/静态界面/设置按钮").SendMessage("CloseWindow");
        Assert.False(Program.Find("UI/窗口界面/设置窗口").activeSelf);
        Game.System.Score = 90;
        Game.System.NewScore = 30;
        // Restart takes the level's NewScore off the total: 90 − 30 = 60.
        Program.Find("UI/静态界面/重开按钮").SendMessage("ReStartScene");
        Engine.Run(0.05f);
        Assert.Equal(60, Game.System.Score);
        Game.System.NewScore = 10;
        exit.SendMessage("Change_timescale", 0);
        // Leaving with timescale still 0 loads scene 0 after one frame. It saves 60 − 10 = 50 and
        // stops the music.
        exit.SendMessage("ChangeScene", 0);
        Engine.Frame();
        Assert.Equal(0, Engine.LoadedScene);
        Assert.Equal(50, PlayerPrefs.GetFloat("Score"));
        Assert.False(Game.Get<AudioSource>("背景音乐").isPlaying);
        Program.Find("主界面UI").SendMessage("NewGame");
        Program.Find("主界面UI").SendMessage("Cover_Yes");
        Engine.Run(2.6f);
        Assert.Equal(1, Engine.LoadedScene);
    }

    [Fact]
    public void OClearsTheSaveInTheMenuAndTheLevel()
    {
        Game.Load(0);
        PlayerPrefs.SetInt("SceneNum", 3);
        // O clears SceneNum in the menu. In a level it also zeroes the live Score and clears the
        // saved Score and Victory.
        Game.Press(KeyCode.O);
        Assert.Equal(0, PlayerPrefs.GetInt("SceneNum"));
        Game.Load(3);
        PlayerPrefs.SetFloat("Score", 5);
        PlayerPrefs.SetInt("Victory", 1);
        Game.System.Score = 20;
        Game.Press(KeyCode.O);
        Assert.Equal(0, Game.System.Score);
        Assert.Equal(0, PlayerPrefs.GetFloat("Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("SceneNum"));
        Assert.Equal(0, PlayerPrefs.GetInt("Victory"));
    }

    [Fact]
    public void OneMusicObjectLivesAcrossScenesAndFGHPlayPauseAndStopIt()
    {
        Game.Load(0);
        GameObject music = Program.Find("背景音乐");
        // Loading scene 1 and then 0 keeps the first music object alive, and no second
        // MusicController appears.
        Engine.LoadScene(1);
        Engine.LoadScene(0);
        Engine.Frame();
        Assert.True(music);
        Assert.Single(Object.FindObjectsOfType<MusicController>());
        var normal = music.GetComponent<AudioSource>();
        // F plays the first source and G stops it. Play_BOSS and Pause_BOSS drive the second
        // source.
        Game.Press(KeyCode.F);
        Assert.True(normal.isPlaying);
        Game.Press(KeyCode.G);
        Assert.False(normal.isPlaying);
        music.SendMessage("Play_BOSS");
        Assert.True(music.GetComponents<AudioSource>()[1].isPlaying);
        music.SendMessage("Pause_BOSS");
        Assert.False(music.GetComponents<AudioSource>()[1].isPlaying);
    }

    [Fact]
    public void SoundEventsMakeSoundsThatDesRemoves()
    {
        Game.Load(1);
        // Sound events make "Audio_" root objects named after the sound. They are removed within
        // 1.1 s.
        Program.Find("Hero/Model").SendMessage("Output_Wave_S_At");
        Program.Find("Infantry/Model").SendMessage("Output_Jump");
        Engine.Frame();
        Assert.True(Engine.Root("Audio_Wave_S_At").GetComponent<AudioSource>());
        Assert.True(Engine.Root("Audio_Jump"));
        Engine.Run(1.1f);
        Assert.False(Engine.Root("Audio_Wave_S_At"));
    }
}
