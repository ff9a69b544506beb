using UnityEngine;
public class TouchManager : MonoBehaviour {
	public static TouchManager instance;
	void Awake(){
		instance = this;
	}
	// One automatic tap on the tank: one heart flies from the tank to the counter.
	public void BeginToAutimaticClcick(){
		HeartManager.instance.AddHeart (Vector3.zero, 1, true);
	}
}
