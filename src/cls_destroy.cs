/*
 * Destroys its GameObject _time seconds after Start.
 */
using UnityEngine;

public class cls_destroy : MonoBehaviour {
	public float _time;
	
	void Start(){
		Destroy (gameObject, _time);
	}
}
