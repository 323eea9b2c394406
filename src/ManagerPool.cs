using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
/*
 * <summary>
 * Object Pooling--Quản lý việc sinh ra, hủy các đối tượng để optimize performance
 * </summary>
 */
public class ManagerPool : MonoBehaviour
{
	public static ManagerPool Instance;
	private List<GameObject> ListScorePlus = new List<GameObject>();
	
	void Awake()
	{
		Instance = this;
	}
	
	/// <summary>
	/// Only Pool.ScorePlus has a backing list, so every other pool returns null. An inactive pooled
	/// object with the same tag as go is reused; otherwise a copy is added under the child named
	/// after the pool.
	/// </summary>
	internal GameObject AddPool(GameObject go, Vector3 pos, Pool _pool)
	{
		List<GameObject> list = null;
		string name = string.Empty;
		switch (_pool)
		{
		case Pool.ScorePlus:
			name = "ScorePlus";
			list = ListScorePlus;
			break;
		case Pool.Coin:
			name = "Coin";
			break;
		case Pool.Boss:
			name = "Boss";
			break;
		case Pool.BulletBoss:
			name = "BulletBoss";
			break;
		default:
			break;
		}
		
		if (string.IsNullOrEmpty(name) || list==null)
		{
			return null;
		}
		
		// name is the child's name
		Transform trans = this.transform.FindChild(name);
		
		GameObject obj = null;
		
		// The query runs lazily, so it is re-evaluated by Count() and again by FirstOrDefault().
		IEnumerable<GameObject> query = list.Where(x => !x.activeSelf && x.tag == go.tag); 
		// lấy GameObject không hoạt động trong list ListScorePlus
		// lấy gameObject không hoạt động
		
		if (trans.childCount == 0 || query.Count() == 0)
		{
			obj = ICTools.AddChild(trans.gameObject, go);
			list.Add(obj);
		}
		else
		{
			obj = query.FirstOrDefault();// lấy đối tượng đầu tiên
			obj.SetActive(true);
		}
		// The position is applied to both new and reused objects.
		obj.transform.position = pos;
		return obj;
	}
}
public enum Pool
{
	ScorePlus,
	Coin,
	Boss,
	BulletBoss,
}
