/*
 * Reads the stored difficulty at start and branches on its two values, 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class cls_levelup_ctrl : MonoBehaviour {
	
	Text txt_targetscore;
	Text txt_nextlevel;
	Text txt_score;

	void Start ()
	{
		int level = 0;
		switch(PlayerPrefs.GetInt(Global._pf_mucdo)){
		case 0: // medium
			break;
		case 1: // hard
			break;
		}
	}
}
