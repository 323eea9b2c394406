/*
 * Shows the last score, the best score and the highest level for the mode stored under
 * Global._pf_mucdo, first raising the stored high score when the last score matches or beats it.
 */
using UnityEngine;
using UnityEngine.UI;

public class cls_gameover_ctrl : MonoBehaviour
{
    public Text txt_bestscore, txt_level, txt_score;

    public void Start()
    {
        int level = 0;

        switch (PlayerPrefs.GetInt(Global._pf_mucdo))
        {
            case 0:
                level = PlayerPrefs.GetInt(Global._pp_level_max_medium);
                txt_score.text = PlayerPrefs.GetInt(Global._pf_score0).ToString();

                // Example: a last score of 120 with a stored high of 100 writes 120, so the best
                // text shows 120; with 90 the high stays 100.
                if (PlayerPrefs.GetInt(Global._pf_score0) >= PlayerPrefs.GetInt(Global._pp_high_score_medium))
                {
                    PlayerPrefs.SetInt(Global._pp_high_score_medium, PlayerPrefs.GetInt(Global._pf_score0));
                }
                txt_bestscore.text = PlayerPrefs.GetInt(Global._pp_high_score_medium).ToString();
                break;
            case 1:
                level = PlayerPrefs.GetInt(Global._pp_level_max_hard);
                txt_score.text = PlayerPrefs.GetInt(Global._pf_score1).ToString();
                if (PlayerPrefs.GetInt(Global._pf_score1) >= PlayerPrefs.GetInt(Global._pp_high_score_hard))
                {
                    PlayerPrefs.SetInt(Global._pp_high_score_hard, PlayerPrefs.GetInt(Global._pf_score1));
                }
                txt_bestscore.text = PlayerPrefs.GetInt(Global._pp_high_score_hard).ToString();
                break;
            // For any other mode value the score texts keep whatever the scene set and the level
            // shows 0.
            default:
                break;
        }
        txt_level.text = level.ToString();
    }
}
