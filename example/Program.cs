// Starts the game as its host would: opens scene 0, then reads one command a line from standard
// input (click NAME, tap X Y, slide VALUE, key escape, wait SECONDS, show, quit) and runs one frame
// after each. --seed N fixes the deal.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        int i = Array.IndexOf(args, "--seed");
        Scenes.Boot(i >= 0 ? int.Parse(args[i + 1]) : null);
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(Player.Run(line));
    }
}

/// <summary>What a player does: one command, then one frame. Returns the screen for show.</summary>
public static class Player
{
    public static string Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string screen = null;
        switch (words.FirstOrDefault())
        {
            case "click":
                Find<Button>(words[1])?.onClick.Invoke();
                break;
            case "tap":
                Tap(int.Parse(words[1]), int.Parse(words[2]));
                break;
            case "slide":
                Find<Slider>(null).value = float.Parse(words[1], CultureInfo.InvariantCulture);
                break;
            case "key":
                Host.PressKey(KeyCode.Escape);
                break;
            case "wait":
                for (int i = 1; i < float.Parse(words[1], CultureInfo.InvariantCulture) / Host.step; i++) Host.Frame();
                break;
            case "show":
                screen = Show();
                break;
            case null:
                break;
            default:
                screen = "commands: click NAME, tap X Y, slide VALUE, key escape, wait SECONDS, show, quit\n";
                break;
        }
        Host.Frame();
        return screen;
    }

    static T Find<T>(string name) where T : Component =>
        Host.Live().Where(g => name == null || g.name == name).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>Presses the mouse on the screen point of the fruit at column x, row y.</summary>
    static void Tap(int x, int y)
    {
        if (GameManager.Instance && GameManager.Instance.DictItemEnable.TryGetValue(new TilePoint(x, y), out var tile))
            Host.PressMouse(Camera.main.WorldToScreenPoint(tile.transform.GetChild(0).position));
    }

    public static string Show()
    {
        var s = new StringBuilder($"scene {Application.loadedLevelName}, volume {AudioListener.volume}\n");
        foreach (var go in Host.Live())
        {
            var text = go.GetComponent<Text>();
            if (text) s.Append($"{go.name}: {text.text.Replace('\n', ' ')}{Tint(text.color)}\n");
            if (go.GetComponent<Button>()) s.Append($"[{go.name}]{Tint(go.GetComponent<Image>().color)}\n");
        }
        if (ControlGUI.Instance) s.Append("score " + string.Concat(ControlGUI.Instance.img_scores.Select(i => i.sprite.name)) + "\n");
        if (GameManager.Instance) s.Append(Board());
        return s.ToString();
    }

    static string Tint(Color c) => c.Equals(Color.black) ? " (black)" : c.Equals(Color.gray) ? " (grey)" : "";

    /// <summary>The board, top row first: each kind as a digit, empty as '.'.</summary>
    public static string Board()
    {
        var s = new StringBuilder();
        for (int y = Data.tileHeight - 1; y >= 0; y--)
        {
            for (int x = 0; x < Data.tileWidth; x++)
                s.Append(GameManager.Instance.DictItemEnable.TryGetValue(new TilePoint(x, y), out var t) && !t.cell.IsEmpty ? (char)('0' + (int)t.cell.cellType) : '.');
            s.Append('\n');
        }
        return s.ToString();
    }
}
