/*
 * Runs the game-over screen: it pulses the title, shows best score, level and current score from
 * the saved progress for the current mode, and shows a full-screen ad. Save posts the high score
 * and then opens the high-score scene, replay reloads gameplay, and clear deletes every
 * PlayerPrefs key and loads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameoverManager : MonoBehaviour
{
    public Button btn_save, btn_clear, btn_replay;
    public Text txt_bestscore, txt_level, txt_score;
    public Image title;

    private DefaultValue progress;

    void Awake()
    {
        LeanTween.scale(title.gameObject, Vector3.one * 1.2f, 0.8f).setLoopPingPong().setEase(LeanTweenType.easeInBack);

        btn_save.onClick.AddListener(() => {
            UpScore();
        });
        btn_replay.onClick.AddListener(() => {
            Application.LoadLevel(cls_public._sc_game_play);
        });
        btn_clear.onClick.AddListener(() => {
            PlayerPrefs.DeleteAll();
            Application.LoadLevel(0);
        });
        progress = new DefaultValue(PlayerPrefs.GetInt(Global._pf_mucdo));
        txt_bestscore.text = string.Format("Best Score: {0}", progress.highscore);
        txt_level.text = string.Format("Level {0}", progress.level);
        txt_score.text = string.Format("Current Score: {0}", progress.score);
        cls_public.ShowAdmodFull();
    }
    public void UpScore()
    {
        string email = cls_public.getEmail(), name;
        // The name sent is "Player" when there is no email, the text before the first '@' when
        // there is one, or else the whole email.
        if (string.IsNullOrEmpty(email))
        {
            name = "Player";
        }
        else if (email.Contains("@"))
        {
            name = email.Substring(0, email.IndexOf('@'));
        }
        else
        {
            name = email;
        }

        string url = string.Format(Global.url_up, progress.highscore, System.Uri.EscapeDataString(name), SystemInfo.deviceUniqueIdentifier, System.Uri.EscapeDataString(email ?? ""), Global.id);
        StartCoroutine(PostHighScore(url));
    }

    private IEnumerator PostHighScore(string _url)
    {
        WWW hs_get = new WWW(_url);
        // The scene changes only after the request finishes, and the response is never read.
        yield return hs_get;
        Application.LoadLevel(cls_public._sc_high_score);
    }
}
