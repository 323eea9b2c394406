/*
 * Keeps its GameObject alive across scene loads.
 */
using UnityEngine;

public class cls_sound_ctrl : MonoBehaviour {
	
	public void Start () {
		DontDestroyOnLoad (gameObject);
	}
}
