using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The jobs as a player does them: the example's scenes, driven by its commands.</summary>
public class JobTests
{
    public JobTests()
    {
        Scenes.Boot(1);
        Host.Frame();
    }

    internal static string Run(params string[] commands)
    {
        string screen = null;
        foreach (var c in commands) screen = Player.Run(c) ?? screen;
        return screen;
    }

    static string Scene => Application.loadedLevelName;

    static void Open(string scene)
    {
        Application.LoadLevel(scene);
        Host.Frame();
    }

    internal static void Save(int mucdo, int score, int level, int best)
    {
        PlayerPrefs.SetInt(Global._pf_mucdo, mucdo);
        PlayerPrefs.SetInt(mucdo == 0 ? Global._pf_score0 : Global._pf_score1, score);
        PlayerPrefs.SetInt(mucdo == 0 ? Global._pf_current_level0 : Global._pf_current_level1, level);
        PlayerPrefs.SetInt(mucdo == 0 ? Global._pp_high_score_medium : Global._pp_high_score_hard, best);
    }

    [Fact]
    public void MainMenuStoresTheDifficultyAndSeedsLevelOneOnTheFirstPickOnly()
    {
        Run("click btn_hard");
        Assert.Equal(("gameplay", 1, 1), (Scene, PlayerPrefs.GetInt(Global._pf_mucdo), PlayerPrefs.GetInt(Global._pf_current_level1)));
        PlayerPrefs.SetInt(Global._pf_current_level0, 4);
        Run("key escape", "click btn_main", "click btn_medium");
        Assert.Equal(("gameplay", 0, 4), (Scene, PlayerPrefs.GetInt(Global._pf_mucdo), PlayerPrefs.GetInt(Global._pf_current_level0)));
        Run("key escape", "click btn_main", "click btn_setting");
        Assert.Equal("setting", Scene);
        Run("click btn_main", "click btn_highscore");
        Assert.Equal("highscore", Scene);
    }

    [Fact]
    public void SettingsSliderSetsAndSavesTheVolume()
    {
        Run("click btn_setting", "slide 0.25");
        Assert.Equal((0.25f, 0.25f), (AudioListener.volume, PlayerPrefs.GetFloat(Global._pf_sound)));
        Run("click btn_main", "click btn_setting", "click btn_play");
        Assert.Equal(("gameplay", 0.25f), (Scene, AudioListener.volume));
    }

    [Theory]
    [InlineData("btn_medium", "1234", "3000")]
    [InlineData("btn_hard", "12345", "1000")]
    public void DealFillsTheBoardWithTheKindsOfTheDifficulty(string button, string kinds, string target)
    {
        var screen = Run("click " + button, "wait 6", "show");
        Assert.Contains($"txt_stage: 1\ntxt_target: {target}\n", screen);
        Assert.Contains("score 000000\n", screen);
        var board = Player.Board().Replace("\n", "");
        Assert.Equal((130, kinds), (board.Length, string.Concat(board.Distinct().OrderBy(c => c))));
        Assert.Equal(130 + 65, GameManager.Instance.grid.transform.childCount);
    }

    [Fact]
    public void PauseFreezesTimeAndItsPanelResumesReplaysOrLeaves()
    {
        Run("click btn_medium", "wait 1", "click btn_pause");
        var board = Player.Board();
        Assert.Contains("[btnresume]", Run("wait 3", "show"));
        Assert.Equal(board, Player.Board());
        Run("click btnresume", "wait 6");
        Assert.DoesNotContain('.', Player.Board());
        var game = GameManager.Instance;
        Run("key escape", "click btn_replay");
        Assert.NotSame(game, GameManager.Instance);
        Assert.Equal(("gameplay", 1f), (Scene, Time.timeScale));
        Run("key escape", "key escape");
        Assert.Equal("main", Scene);
        Run("click btn_medium", "wait 1", "click btn_pause", "click btn_main");
        Assert.Equal("main", Scene);
    }

    [Fact]
    public void MusicButtonMutesAndRestoresTheSavedVolume()
    {
        Run("click btn_setting", "slide 0.5", "click btn_play");
        Assert.Contains("[btn_music] (grey)\n", Run("click btn_music", "show"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Contains("[btn_music]\n", Run("click btn_music", "show"));
        Assert.Equal(0.5f, AudioListener.volume);
    }

    [Fact]
    public void LevelUpShowsTheNextLevelAndItsButtonsLead()
    {
        Save(0, 3500, 2, 0);
        Open("levelup");
        var screen = Run("show");
        Assert.Contains("txt_score: Score: 3500\ntxt_targetscore: Target Score: 5000\ntxt_nextlevel: Next Level: 2\n", screen);
        Run("click btn_replay");
        Assert.Equal(("gameplay", 1), (Scene, PlayerPrefs.GetInt(Global._pf_current_level0)));
        Open("levelup");
        Run("click btn_next");
        Assert.Equal("gameplay", Scene);
        Open("levelup");
        Run("click btn_main");
        Assert.Equal("main", Scene);
    }

    [Fact]
    public void GameoverShowsTheSavedGameAndReplaysOrClearsIt()
    {
        Save(0, 1200, 2, 5000);
        Open("gameover");
        Assert.Contains("txt_bestscore: Best Score: 5000\ntxt_level: Level 2\ntxt_score: Current Score: 1200\n", Run("show"));
        Run("click btn_replay");
        Assert.Equal("gameplay", Scene);
        Open("gameover");
        Run("click btn_clear");
        Assert.Equal(("main", false), (Scene, PlayerPrefs.HasKey(Global._pf_score0)));
    }

    [Fact]
    public void BackKeyOpensYourScoreThenMainAndOnMainAsksToExitAtMostOnceASecond()
    {
        foreach (var scene in new[] { "setting", "highscore", "levelup", "gameover" })
        {
            Open(scene);
            Run("key escape");
            Assert.Equal("yourscore", Scene);
            Run("key escape");
            Assert.Equal("main", Scene);
        }
        Assert.Single(Host.Live(), g => g.tag == "sound_control");
        Assert.Equal(1f, PlayerPrefs.GetFloat(Global._pf_sound));
        var output = new StringWriter();
        Console.SetOut(output);
        Run("key escape", "key escape", "wait 1", "key escape");
        Assert.Equal(5, Regex.Matches(output.ToString(), "ff").Count);
    }

    [Fact]
    public void YourScoreShowsTheSavedProgress()
    {
        Save(1, 4321, 3, 0);
        Open("yourscore");
        Assert.Contains("txt_stage: 3\ntxt_target: 3600 (black)\nscore 004321\n", Run("show"));
    }
}
