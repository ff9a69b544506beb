/*
 * Reuses copies per prefab: Spawn takes the first freed copy whose recorded prefab matches,
 * otherwise instantiates one under parent and records it, then activates the result. A reused copy
 * keeps its old parent. Unspawn only lists the copy as free and does not deactivate it.
 */
using UnityEngine;
using System.Collections.Generic;
public class ObjectPoolManager : MonoBehaviour {
	public static ObjectPoolManager instance;
	private Dictionary<GameObject,GameObject> prefabof = new Dictionary<GameObject,GameObject>();// copy -> its prefab
	private List<GameObject> unspawned = new List<GameObject>();
	void Awake(){
		instance = this;
	}
	public static GameObject Spawn(GameObject prefab,Transform parent){
		GameObject obj = instance.unspawned.Find (o => instance.prefabof [o] == prefab);
		if (obj) {
			instance.unspawned.Remove (obj);
		} else {
			obj = Instantiate (prefab, parent);
			instance.prefabof [obj] = prefab;
		}
		obj.SetActive (true);
		return obj;
	}
	public static void Unspawn(GameObject obj){
		instance.unspawned.Add (obj);
	}
}
