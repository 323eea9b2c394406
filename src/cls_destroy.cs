using UnityEngine;

public class cls_destroy : MonoBehaviour {
	public float _time;
	cls_public cls_public = new cls_public ();
	
	void Start(){
		// The object destroys itself _time seconds after Start; 0 means after the current frame.
		Destroy (gameObject, _time);
	}
}
