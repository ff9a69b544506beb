/*
 * Shows only the background whose index plus one equals the tag; a tag outside 1 to 4 hides them
 * all.
 */
using UnityEngine;
public class EnvironmenManager : MonoBehaviour {
	public static EnvironmenManager instance;
	public GameObject[] backgrounds;// one a tag, tag 1 first
	void Awake(){
		instance = this;
	}
	public void ChangeBackGround(int scenenametag){
		for (int i = 0; i < backgrounds.Length; i++) {
			backgrounds [i].SetActive (i + 1 == scenenametag);
		}
	}
}
