/*
 * Spawns a pooled heart under this object and starts it toward the HUD heart counter, passing num
 * and iscanaddlevel on unchanged.
 */
using UnityEngine;
public class HeartManager : MonoBehaviour {
	public static HeartManager instance;
	public GameObject heartprefab;
	public Transform heartend;// the HUD's heart counter
	void Awake(){
		instance = this;
	}
	public void AddHeart(Vector3 beginpos,int num,bool iscanaddlevel){
		GameObject heart = ObjectPoolManager.Spawn (heartprefab, this.transform);
		heart.GetComponent<HeartAdd> ().StartAddHeart (beginpos, heartend, num, iscanaddlevel);
	}
}
