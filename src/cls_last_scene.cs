using UnityEngine;
using System.Collections;

public class cls_last_scene : MonoBehaviour {
	
	public GameObject _sound;
	int check;
	
	void Start(){
		// Volume defaults to 1 on the first run.
		if (!PlayerPrefs.HasKey (Global._pf_sound)) {
			PlayerPrefs.SetFloat (Global._pf_sound, 1);
		}
		AudioListener.volume = PlayerPrefs.GetFloat (Global._pf_sound);
		// Only one sound object may exist, because it survives scene loads.
		if(!GameObject.FindWithTag("sound_control")){
			Instantiate(_sound);
		}
	}
	void Update () {
		// GetKeyDown fires once a press, so a held key moves one scene. The check flag limits the
		// exit dialog request to once a second on main. Other scenes go to yourscore, and
		// yourscore goes to main.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Trang main
			if (!Application.loadedLevelName.Equals (cls_public._sc_main)){

				if (!Application.loadedLevelName.Equals (cls_public._sc_your_score)){

					Application.LoadLevel (cls_public._sc_your_score);

				} else {
					Application.LoadLevel(cls_public._sc_main);
				}
			} else if(check==0){
				check = 1;
				StartCoroutine(exit());
			}
		}
	}
	
	IEnumerator exit ()
	{
		cls_public.ExitGame ();
		yield return new WaitForSeconds (1f);
		check = 0;
	}
}
