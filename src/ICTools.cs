using UnityEngine;

public class ICTools {

	/// <summary>
	/// A copy of prefab, made a child of parent at the parent's origin.
	/// </summary>
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate (prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}
}
