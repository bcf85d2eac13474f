using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void NewGameWithNoSaveStartsTheLevelWithHeroAndHud()
    {
        Game.Load(0);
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
}
