/*
 * Plays the game's scenes end to end. Each test boots afresh, then feeds text commands through
 * Player.Run: clicks, taps on board cells, key presses, waits and "show". It then checks the
 * returned screen text, the grid text from Player.Board, the loaded scene and the values kept in
 * PlayerPrefs. Save seeds progress before a scene reads it. Deal fixes a known medium board so
 * each rule test knows exactly which groups exist. Saved reads the medium results back after a
 * round.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>The jobs as a player does them: the example's scenes, driven by its commands.</summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a fresh boot with one
    /// frame already run.
    /// </summary>
    public JobTests()
    {
        Scenes.Boot(1);
        Host.Frame();
    }

    /// <summary>
    /// Returns the last non-null text any command produced, such as a "show" screen; earlier
    /// outputs are dropped, and null comes back if no command gave text.
    /// </summary>
    internal static string Run(params string[] commands)
    {
        string screen = null;
        foreach (var c in commands) screen = Player.Run(c) ?? screen;
        return screen;
    }

    static string Scene => Application.loadedLevelName;

    /// <summary>
    /// Loads a scene directly and runs one frame so its objects have started before the test reads
    /// or clicks them.
    /// </summary>
    static void Open(string scene)
    {
        Application.LoadLevel(scene);
        Host.Frame();
    }

    /// <summary>
    /// Any mucdo other than 0 writes to the hard-difficulty keys; the difficulty itself is stored
    /// too, so scenes read the matching set.
    /// </summary>
    internal static void Save(int mucdo, int score, int level, int best)
    {
        PlayerPrefs.SetInt(Global._pf_mucdo, mucdo);
        PlayerPrefs.SetInt(mucdo == 0 ? Global._pf_score0 : Global._pf_score1, score);
        PlayerPrefs.SetInt(mucdo == 0 ? Global._pf_current_level0 : Global._pf_current_level1, level);
        PlayerPrefs.SetInt(mucdo == 0 ? Global._pp_high_score_medium : Global._pp_high_score_hard, best);
    }

    /// <summary>
    /// x counts columns from the left and y rows from the bottom: when tiles fall, they move to
    /// lower y.
    /// </summary>
    internal static cls_fruit_item At(int x, int y) => GameManager.Instance.DictItemEnable[new TilePoint(x, y)];

    /// <summary>
    /// Alternates 1 and 2 like a chessboard, e.g. (0,0) gives 1 and (1,0) gives 2. Neighbouring
    /// cells differ by one in x + y, so no two alike touch and only cells a test sets otherwise can
    /// form groups.
    /// </summary>
    internal static int Checker(int x, int y) => 1 + (x + y) % 2;

    /// <summary>Deals a medium board, then sets each cell's kind.</summary>
    internal static void Deal(Func<int, int, int> kind)
    {
        // Six seconds lets the deal fill the board before the kinds are overwritten; only cellType
        // changes, so each tile object stays where it was dealt.
        Run("click btn_medium", "wait 6");
        for (int x = 0; x < Data.tileWidth; x++)
            for (int y = 0; y < Data.tileHeight; y++) At(x, y).cell.cellType = (Data.TileTypes)kind(x, y);
    }

    /// <summary>
    /// Reads only the medium keys, so it fits tests played from btn_medium or saved with mucdo 0.
    /// </summary>
    static (string, int, int, int) Saved() => (Scene, PlayerPrefs.GetInt(Global._pf_score0),
        PlayerPrefs.GetInt(Global._pf_current_level0), PlayerPrefs.GetInt(Global._pp_high_score_medium));

    /// <summary>
    /// Picking hard first stores difficulty 1 and seeds its level at 1, while a medium level
    /// already saved as 4 is kept rather than reset.
    /// </summary>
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
        // The slider value goes straight to the listener volume and the saved sound key, and it
        // survives reopening settings and starting play.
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
        // Board text has one line per row. With the newlines removed, its 130 characters are the
        // 10 × 13 cells, and the sorted distinct characters list exactly the kinds dealt.
        var board = Player.Board().Replace("\n", "");
        Assert.Equal((130, kinds), (board.Length, string.Concat(board.Distinct().OrderBy(c => c))));
        Assert.Equal(130 + 65, GameManager.Instance.grid.transform.childCount);
    }

    [Fact]
    public void PopClearsAGroupAndCreditsSizeTimesSizeTimesPowerWhenThePopupsLand()
    {
        // Score starts 20 short of the 3000 target, so the pop crosses it.
        Save(0, 2980, 1, 0);
        // Only two groups exist: three kind-3 tiles in the bottom-left corner and a kind-4 pair at
        // (8,8) and (9,8).
        Deal((x, y) => (x, y) is (0, 0) or (1, 0) or (0, 1) ? 3 : (x, y) is (8, 8) or (9, 8) ? 4 : Checker(x, y));
        var board = Player.Board();
        // (5,5) has no like neighbour, so tapping it changes nothing.
        Run("tap 5 5", "wait 1");
        Assert.Equal(board, Player.Board());
        // The tap on (8,8) comes while the first pop is still running and clears nothing. After
        // one second the score still reads 2980, because credit waits for the popups to land.
        Assert.Contains("score 002980\n", Run("tap 0 0", "tap 8 8", "wait 1", "show"));
        // Once they land, the score is 2980 + 3 × 3 × 5 = 3025, past the target, which then shows
        // black.
        Assert.Contains("txt_target: 3000 (black)\n", Run("wait 2", "show"));
        Assert.Contains("score 003025\n", Run("show"));
        // The three empty cells are the cleared trio's places at the tops of columns 0 and 1; the
        // kind-4 pair is untouched.
        Assert.Equal((3, 0, 2), (Player.Board().Count(c => c == '.'), Player.Board().Count(c => c == '3'), Player.Board().Count(c => c == '4')));
    }

    [Fact]
    public void RoundGoesOnWhileTwoAlikeTouchThoughNotNextInOrder()
    {
        // The row-12 pair at the top left is the tap target. Of the three kind-4 tiles, (3,5) and
        // (3,6) touch, so a move remains after the pair is gone.
        Deal((x, y) => y == 12 && x < 2 ? 3 : (x, y) is (3, 5) or (7, 5) or (3, 6) ? 4 : Checker(x, y));
        Run("tap 0 12", "wait 4");
        Assert.Equal(("gameplay", 3), (Scene, Player.Board().Count(c => c == '4')));
    }

    [Fact]
    public void RoundEndsWhenNoTwoAlikeTouchThoughTheBottomRowIsFullAndSavesAGameOver()
    {
        Save(0, 0, 1, 1000);
        // Only the row-12 pair forms a group; once it pops, every remaining tile sits in the
        // checker pattern.
        Deal((x, y) => y == 12 && x < 2 ? 3 : Checker(x, y));
        Assert.Contains("bonus(Clone): BONUS 0\n", Run("tap 0 12", "wait 2", "show"));
        // After the round ends, the board text holds no tile digits.
        Assert.DoesNotMatch("[1-9]", Player.Board());
        Run("wait 3");
        // Game over saves 2 × 2 × 5 = 20 at level 1 and keeps the best of 1000, which 20 does not
        // beat.
        Assert.Equal(("gameover", 20, 1, 1000), Saved());
    }

    [Fact]
    public void EmptiedBoardCreditsTheBonusItShowsAndLevelsUp()
    {
        // One kind everywhere makes the whole board a single 130-tile group.
        Deal((x, y) => 1);
        Assert.Contains("bonus(Clone): BONUS 2000\n", Run("tap 0 0", "wait 6", "show"));
        Run("wait 2");
        // 130 × 130 × 5 = 84500, plus the 2000 bonus, gives 86500, saved as both score and best;
        // the level moves to 2.
        Assert.Equal(("levelup", 130 * 130 * 5 + 2000, 2, 130 * 130 * 5 + 2000), Saved());
    }

    [Fact]
    public void PauseFreezesTimeAndItsPanelResumesReplaysOrLeaves()
    {
        // Pausing one second in freezes the board, so three more seconds change nothing.
        Run("click btn_medium", "wait 1", "click btn_pause");
        var board = Player.Board();
        Assert.Contains("[btnresume]", Run("wait 3", "show"));
        Assert.Equal(board, Player.Board());
        // After resuming, the deal completes and leaves no empty cell.
        Run("click btnresume", "wait 6");
        Assert.DoesNotContain('.', Player.Board());
        var game = GameManager.Instance;
        // Replay from the escape screen loads a new GameManager with the time scale back at 1.
        Run("key escape", "click btn_replay");
        Assert.NotSame(game, GameManager.Instance);
        Assert.Equal(("gameplay", 1f), (Scene, Time.timeScale));
        Run("key escape", "key escape");
        Assert.Equal("main", Scene);
        // The pause panel's own main button leaves gameplay too.
        Run("click btn_medium", "wait 1", "click btn_pause", "click btn_main");
        Assert.Equal("main", Scene);
    }

    [Fact]
    public void MusicButtonMutesAndRestoresTheSavedVolume()
    {
        // The saved volume is 0.5 before play, so unmuting has a value to return to; the button
        // shows grey while muted.
        Run("click btn_setting", "slide 0.5", "click btn_play");
        Assert.Contains("[btn_music] (grey)\n", Run("click btn_music", "show"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Contains("[btn_music]\n", Run("click btn_music", "show"));
        Assert.Equal(0.5f, AudioListener.volume);
    }

    [Fact]
    public void LevelUpShowsTheNextLevelAndItsButtonsLead()
    {
        // Level 2 saved with 3500 points: the screen shows that score, the target 5000 and 2 as
        // the next level.
        Save(0, 3500, 2, 0);
        Open("levelup");
        var screen = Run("show");
        Assert.Contains("txt_score: Score: 3500\ntxt_targetscore: Target Score: 5000\ntxt_nextlevel: Next Level: 2\n", screen);
        // Replay here stores level 1 before loading gameplay.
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
        // Clear deletes the saved score key and returns to main.
        Run("click btn_clear");
        Assert.Equal(("main", false), (Scene, PlayerPrefs.HasKey(Global._pf_score0)));
        Save(0, 1200, 2, 5000);
        // A second controller outside the scene, given fresh labels and started by hand, fills
        // them from the same save with the values asserted below.
        var twin = new GameObject("twin").AddComponent<cls_gameover_ctrl>();
        UnityEngine.UI.Text Label() => new GameObject("label").AddComponent<UnityEngine.UI.Text>();
        (twin.txt_bestscore, twin.txt_level, twin.txt_score) = (Label(), Label(), Label());
        twin.Start();
        Assert.Equal(("5000", "0", "1200"), (twin.txt_bestscore.text, twin.txt_level.text, twin.txt_score.text));
    }

    [Fact]
    public void SaveOnGameOverPostsTheBestScoreThenOpensHighscoreEvenWhenTheRequestFails()
    {
        // Port 0 lets the system pick a free port. Making it the default proxy sends the game's
        // request here, so its first line carries the full target URL.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        // Reads one request line and answers 200 with an empty body so the request completes.
        var request = Task.Run(() =>
        {
            using var client = listener.AcceptTcpClient();
            var line = new StreamReader(client.GetStream()).ReadLine();
            client.GetStream().Write("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"u8);
            return line;
        });
        Save(0, 1200, 2, 5000);
        Open("gameover");
        Run("click btn_save", "wait 3");
        Assert.True(request.Wait(5000));
        // The best score, 5000, is sent rather than the current 1200.
        Assert.Matches(@"^GET http://highscores\.example:8089/sc/score\.jsp\?score=5000&name=Player&.*&game_id=YOUR_GAME_ID ", request.Result);
        Assert.Equal("highscore", Scene);
        // With the listener stopped the request fails, yet the scene still moves to highscore.
        listener.Stop();
        Open("gameover");
        Run("click btn_save", "wait 3");
        Assert.Equal("highscore", Scene);
    }

    [Fact]
    public void BackKeyOpensYourScoreThenMainAndOnMainAsksToExitAtMostOnceASecond()
    {
        // From each of these scenes, back goes first to yourscore and then to main.
        foreach (var scene in new[] { "setting", "highscore", "levelup", "gameover" })
        {
            Open(scene);
            Run("key escape");
            Assert.Equal("yourscore", Scene);
            Run("key escape");
            Assert.Equal("main", Scene);
        }
        // After all these loads exactly one sound_control object lives, and the saved volume stays
        // 1.
        Assert.Single(Host.Live(), g => g.tag == "sound_control");
        Assert.Equal(1f, PlayerPrefs.GetFloat(Global._pf_sound));
        // Console output is captured so the exit prompts on main can be counted: two presses
        // inside one second, then one after a one-second wait.
        var output = new StringWriter();
        Console.SetOut(output);
        Run("key escape", "key escape", "wait 1", "key escape");
        Assert.Equal(5, Regex.Matches(output.ToString(), "ff").Count);
    }

    [Fact]
    public void YourScoreShowsTheSavedProgress()
    {
        // Hard save: level 3 with 4321 points, shown against the target 3600 in black.
        Save(1, 4321, 3, 0);
        Open("yourscore");
        Assert.Contains("txt_stage: 3\ntxt_target: 3600 (black)\nscore 004321\n", Run("show"));
    }

    [Fact]
    public void GroupWhoseLowestTileSitsAboveAnotherColumnsClearedTilesFallsIntoPlace()
    {
        // A five-tile kind-5 group: (2,0) and (2,1) in column 2, and (3,1) to (3,3) in column 3,
        // so column 3's bottom tile (3,0) stays under the cleared cells.
        Deal((x, y) => (x, y) is (2, 0) or (2, 1) or (3, 1) or (3, 2) or (3, 3) ? 5 : Checker(x, y));
        var (a, b, c, d) = (At(2, 2), At(2, 12), At(3, 0), At(3, 4));
        // Column 2 drops by two, moving (2,2) to (2,0) and (2,12) to (2,10). Column 3 drops by
        // three, moving (3,4) to (3,1), while (3,0) stays.
        Run("tap 2 0", "wait 1.5");
        Assert.Equal((a, b, c, d), (At(2, 0), At(2, 10), At(3, 0), At(3, 1)));
        var rows = Player.Board().Split('\n');
        // Top rows: columns 2 and 3 are empty in rows 12 and 11. In row 10, column 2 holds its old
        // top tile, kind 1 by Checker(2,12), and column 3 is still empty.
        Assert.Equal(("..", "..", "1."), (rows[0][2..4], rows[1][2..4], rows[2][2..4]));
    }

    [Fact]
    public void EmptiedColumnsCloseToTheLeft()
    {
        // Column 0 is all kind 5, a 13-tile group; the kind-4 pair at (5,12) and (6,12) keeps a
        // move, so the round goes on.
        Deal((x, y) => x == 0 ? 5 : (x, y) is (5, 12) or (6, 12) ? 4 : Checker(x, y));
        var (a, b) = (At(1, 4), At(9, 0));
        Assert.Contains("super(Clone): Super\n", Run("tap 0 0", "show"));
        Run("wait 2");
        // Every column to its right shifts left by one, e.g. (1,4) to (0,4) and (9,0) to (8,0),
        // which leaves column 9 empty.
        Assert.Equal((a, b), (At(0, 4), At(8, 0)));
        Assert.All(Enumerable.Range(0, 13), y => Assert.True(At(9, y).cell.IsEmpty));
    }
}
