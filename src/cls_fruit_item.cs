/*
 * Holds a board item's cell, its point and a material.
 */
using UnityEngine;

public class cls_fruit_item : MonoBehaviour {

	public GameObject target;
	public Cell cell;
	public TilePoint point;
	public Vector3 pos;
	public Material mat;
	
	void Update () {
		// Refreshed every frame from point, with z left at 0.
		pos = new Vector3(point.x, point.y);		
	}

	public override string ToString ()
	{
		return string.Format ("[x: {0}, y: {1}]", point.x, point.y);
	}
}
