/*
 * Loads the saved progress for the mode stored under Global._pf_mucdo, shows the level, the target
 * and a score drawn as digit sprites, and writes score, level and high score back to PlayerPrefs.
 * Awake sets the static Instance and fills the fields from DefaultValue before its first SetScore
 * call, which reads Instance, so SetScore cannot run before some Awake has. SaveData picks the
 * mode-0 keys when mucdo is 0 and the second set for any other value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlGUI : MonoBehaviour
{
    internal static ControlGUI Instance;

    public Text txt_stage, txt_target;

    public Transform trs_scores;
    public int score, level, target, mucdo, highscore;
    /// <summary>
    /// Text điểm
    /// </summary>
    public Image[] img_scores;
    public Sprite[] sprites;

    private DefaultValue progress;

    void Awake()
    {
        Instance = this;
        mucdo = PlayerPrefs.GetInt(Global._pf_mucdo);
        progress = new DefaultValue(mucdo);
        score = progress.score;
        level = progress.level;
        target = progress.target;
        txt_stage.text = level.ToString();
        txt_target.text = target.ToString();
        SetScore(0);
    }

    public void SetScore(int value = 0)
    {
        score += value;
        // Zeros pad the score to the number of digit images; a longer score shows all nines, as
        // cls_score_ctrl clamps it. With 4 images, 57 shows "0057" and 12345 shows "9999".
        var str_score = score.ToString().PadLeft(img_scores.Length, '0').ToCharArray();
        if (str_score.Length > img_scores.Length)
            str_score = new string('9', img_scores.Length).ToCharArray();
        for (var i = 0; i < img_scores.Length; i++)
        {
            img_scores[i].sprite = sprites[int.Parse(str_score[i].ToString())];
        }
        // Turns the target text black once the running score reaches target; nothing here sets it
        // back.
        if (Instance.txt_target && score >= target)
        {
            Instance.txt_target.color = Color.black;
        }
    }
    public void SaveData(bool nextlevel = false)
    {
        PlayerPrefs.SetInt(mucdo == 0 ? Global._pf_score0 : Global._pf_score1, score);
        if (nextlevel)
        {
            level++;
        }
        PlayerPrefs.SetInt(mucdo == 0 ? Global._pf_current_level0 : Global._pf_current_level1, level);
        // Compares against the high score loaded once in Awake, so the stored high score is
        // rewritten on every save that beats that value.
        if (score > progress.highscore)
        {
            PlayerPrefs.SetInt(mucdo == 0 ? Global._pp_high_score_medium : Global._pp_high_score_hard, score);
        }
    }
}
