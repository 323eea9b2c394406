using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
        var medium = new DefaultValue(0);
        var hard = new DefaultValue(1);
        Assert.Equal((4100, 3, 8000, 9000), (medium.score, medium.level, medium.target, medium.highscore));
        Assert.Equal((2500, 3, 3600, 7000), (hard.score, hard.level, hard.target, hard.highscore));
    }
}
