/*
 * Links a slider to the stored sound volume and to AudioListener.volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour {

	public Button btn_main, btn_play;
	public Slider slider;
	
	void Awake()
	{
		btn_main.onClick.AddListener (() => {
			Application.LoadLevel(0);
		});
		btn_play.onClick.AddListener (() => {
			Application.LoadLevel(cls_public._sc_game_play);
		});
		slider.onValueChanged.AddListener (ChangeValue);
	}
	void Start(){
		if (!PlayerPrefs.HasKey (Global._pf_sound)) {
			PlayerPrefs.SetFloat (Global._pf_sound, 1);
		}
		// The listener from Awake applies this value when it changes the slider value.
		slider.value = PlayerPrefs.GetFloat (Global._pf_sound);
	}
	
	void ChangeValue(float value)
	{
		AudioListener.volume = value;
		PlayerPrefs.SetFloat (Global._pf_sound, value);
	}
}
