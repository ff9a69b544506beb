/*
 * Spawns a pooled coin under this object and starts it flying from beginpos to the HUD coin
 * counter, carrying num.
 */
using UnityEngine;
public class CoinManager : MonoBehaviour {
	public static CoinManager instance;
	public GameObject coinprefab;
	public Transform coinend;// the HUD's coin counter
	void Awake(){
		instance = this;
	}
	public void AddCoin(Vector3 beginpos,int num){
		GameObject coin = ObjectPoolManager.Spawn (coinprefab, this.transform);
		coin.GetComponent<CoinAdd> ().StartAddCoin (beginpos, coinend, num);
	}
}
