/*
 * Runs the level-complete screen. Awake starts a ping-pong scale on the title, builds progress
 * from the stored difficulty, wires the three buttons to scene loads and fills the labels from
 * progress. UpScore builds an upload request from progress.highscore and a player name taken from
 * the device email, and PostHighScore sends it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelUpManager : MonoBehaviour {

	public Button btn_main;
	public Button btn_next;
	public Button btn_replay;
	public Text txt_score;
	public Text txt_targetscore;
	public Text txt_nextlevel;
	public Image title;


	/// <summary>
	/// Built in Awake from the stored difficulty value; its level, score, target and highscore feed
	/// the labels and UpScore.
	/// </summary>
	DefaultValue progress;
	
	void Awake()
	{
		LeanTween.scale(title.gameObject, Vector3.one*1.2f, 0.8f).setLoopPingPong().setEase(LeanTweenType.easeInBack);
		
		
		progress = new DefaultValue (PlayerPrefs.GetInt (Global._pf_mucdo));
		
		btn_main.onClick.AddListener ( () => {
			Application.LoadLevel (cls_public._sc_main);
		});
		btn_next.onClick.AddListener ( () => {
			Application.LoadLevel (cls_public._sc_game_play);
		});
		// Picks the current-level key of the active difficulty and lowers it by one before
		// reloading gameplay, e.g. difficulty 0 with a stored 5 becomes 4.
		btn_replay.onClick.AddListener ( () => {
			//Set lại level trước đó
			string _pf_current = PlayerPrefs.GetInt(Global._pf_mucdo)==0?Global._pf_current_level0:Global._pf_current_level1;
			PlayerPrefs.SetInt(_pf_current, PlayerPrefs.GetInt(_pf_current)-1);
			Application.LoadLevel (cls_public._sc_game_play);
		} );

		txt_nextlevel.text = string.Format ("Next Level: {0}", progress.level);
		txt_score.text = string.Format("Score: {0}", progress.score);
		txt_targetscore.text = string.Format ("Target Score: {0}", progress.target);
	}

	/// <summary>
	/// The name is the part of the email before the first '@', so "abc@host" gives "abc". An email
	/// with no '@' is used whole, and an empty one gives "Player".
	/// </summary>
	public void UpScore()
	{
		string name;
		string email = cls_public.getEmail ();
		if (string.IsNullOrEmpty (email)) {
			name = "Player";
		} else {
			if(email.Contains("@")){
				name = email.Substring(0, email.IndexOf('@'));
			}else{
				name = email;
			}
		}
		
		// Name and email are URI-escaped, and a null email is sent as an empty string.
		string url_post = string.Format (Global.url_up, progress.highscore,  System.Uri.EscapeDataString (name), 
		                                 SystemInfo.deviceUniqueIdentifier, System.Uri.EscapeDataString (email ?? ""), Global.id);
		StartCoroutine (PostHighScore (url_post));
	}
	
	/// <summary>
	/// Issues the request as a GET and waits for it to finish.
	/// </summary>
	IEnumerator PostHighScore (string _url)
	{
		WWW hs_get = new WWW (_url);
		yield return hs_get;
	}
}
