/*
 * Wires the main menu. Medium and hard store difficulty 0 or 1, the value later scenes read from
 * Global._pf_mucdo, and then open gameplay. Escape calls cls_public.ExitGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour {

	public Button btn_medium, btn_hard, btn_setting, btn_highscore;
	public Image Title;

	void Awake()
	{
		LeanTween.scale(Title.gameObject, Vector3.one*1.2f, 0.8f).setLoopPingPong().setEase(LeanTweenType.easeInBack);
		
		btn_medium.onClick.AddListener (()=>{
			// Seeds level 1 only when no level is stored, so a saved level survives.
			if(!PlayerPrefs.HasKey(Global._pf_current_level0)){
				PlayerPrefs.SetInt(Global._pf_current_level0, 1);
			}
			
			PlayerPrefs.SetInt(Global._pf_mucdo, 0);
			Application.LoadLevel(cls_public._sc_game_play);
		});
		
		btn_hard.onClick.AddListener (()=>{
			if(!PlayerPrefs.HasKey(Global._pf_current_level1)){
				PlayerPrefs.SetInt(Global._pf_current_level1, 1);
			}
			PlayerPrefs.SetInt(Global._pf_mucdo, 1);
			Application.LoadLevel(cls_public._sc_game_play);
		});
		
		btn_setting.onClick.AddListener (()=>{
			Application.LoadLevel(cls_public._sc_setting);
		});
		
		btn_highscore.onClick.AddListener (()=>{
			Application.LoadLevel(cls_public._sc_high_score);
		});
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)){
			cls_public.ExitGame();
		}
	}
}
