/*
 * Checks two rules away from play: DefaultValue reading each difficulty's saved score, level and
 * best along with its target, and ShowText.SetScore drawing digits into sprite slots.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time, as the assembly attribute sets, because they share PlayerPrefs and the
/// loaded scene.
/// </summary>
public class RuleTests
{
    [Fact]
    public void DefaultValueReadsTheSavedProgressOfEachDifficulty()
    {
        Scenes.Boot(1);
        PlayerPrefs.SetInt(Global._pf_score0, 4100);
        PlayerPrefs.SetInt(Global._pf_current_level0, 3);
        PlayerPrefs.SetInt(Global._pp_high_score_medium, 9000);
        PlayerPrefs.SetInt(Global._pf_score1, 2500);
        PlayerPrefs.SetInt(Global._pf_current_level1, 3);
        PlayerPrefs.SetInt(Global._pp_high_score_hard, 7000);
        // 0 selects the medium keys and 1 the hard keys; the target depends on difficulty, 8000
        // versus 3600 at level 3.
        var medium = new DefaultValue(0);
        var hard = new DefaultValue(1);
        Assert.Equal((4100, 3, 8000, 9000), (medium.score, medium.level, medium.target, medium.highscore));
        Assert.Equal((2500, 3, 3600, 7000), (hard.score, hard.level, hard.target, hard.highscore));
    }

    [Fact]
    public void ShowTextDrawsTheDigitsClearsUnusedSlotsAndFillsWithNinesWhenTooLong()
    {
        var digits = Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray();
        var slots = Enumerable.Range(0, 4).Select(i => new GameObject("slot" + i)).ToArray();
        foreach (var slot in slots) slot.AddComponent<SpriteRenderer>();
        // A slot whose sprite is null prints as an underscore.
        string Drawn() => string.Concat(slots.Select(s => s.GetComponent<SpriteRenderer>().sprite?.name ?? "_"));
        // 57 fills the first two slots from the left and clears the other two.
        ShowText.SetScore(57, slots, digits);
        Assert.Equal("57__", Drawn());
        // Six digits do not fit in four slots, so every slot shows 9.
        ShowText.SetScore(123456, slots, digits);
        Assert.Equal("9999", Drawn());
    }
}
