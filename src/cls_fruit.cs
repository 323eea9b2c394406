using UnityEngine;

public class cls_fruit : MonoBehaviour {
	
	public GameObject target;
	public Cell cell;
	public TilePoint point;
	public Sprite sprite;
	
	public void OnMouseDown()
	{
		// Clicks on empty cells are ignored.
		if (!cell.IsEmpty) {
			print (gameObject.name);
			// Call method with name is OnClickAction in target GameObject
			if(target){
				// The target gets this component through OnClickAction. A target without that
				// method is not an error.
				target.SendMessage("OnClickAction", this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void Start ()
	{
		sprite = GetComponent<SpriteRenderer> ().sprite;
	}
}
