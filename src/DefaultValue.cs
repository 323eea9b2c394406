using UnityEngine;

/// <summary>
/// The saved progress of one difficulty: 0 reads the medium keys, any other value the hard keys.
/// </summary>
public class DefaultValue {

	public int score, level, target, highscore;

	public DefaultValue (int mucdo)
	{
		if (mucdo == 0) {
			score = PlayerPrefs.GetInt (Global._pf_score0);
			level = PlayerPrefs.GetInt (Global._pf_current_level0);
			highscore = PlayerPrefs.GetInt (Global._pp_high_score_medium);
			target = cls_public._target (level);
		} else {
			score = PlayerPrefs.GetInt (Global._pf_score1);
			level = PlayerPrefs.GetInt (Global._pf_current_level1);
			highscore = PlayerPrefs.GetInt (Global._pp_high_score_hard);
			target = cls_public._hard (level);
		}
	}
}
