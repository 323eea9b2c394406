/*
 * Wires the pause panel buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class cls_pause_ctrl : MonoBehaviour {
	
	public Button btn_main;
	public Button btn_replay;
	public Button btnresume;
	
	void Start()
	{
		
		// Each handler sets Time.timeScale back to 1 before it leaves, so the next scene or
		// resumed play runs at normal speed.
		btn_main.onClick.AddListener (() => {
			Time.timeScale=1.0f;
			Application.LoadLevel(0);
		});
		btn_replay.onClick.AddListener (() => {
			Time.timeScale=1.0f;
			// Reloads the current scene by its index. Main loads index 0.
			Application.LoadLevel(Application.loadedLevel);
		} );
		btnresume.onClick.AddListener (() => {
			Time.timeScale=1.0f;
			GameManager.Instance.ChangeState(StateGame.Play);
		});
	}
}
