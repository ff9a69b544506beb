/*
 * Flies a pooled coin label from a start point to a target transform, fades it near the end, and
 * only when the fade completes returns it to the pool and credits the coins to GameData and the
 * HUD. StartAddCoin must be called on each reuse, since it sets the state that DoMove, DoFade and
 * OnComplete read.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class CoinAdd : MonoBehaviour {
	private Text textnum;
	private int addcoinnum;
	const float timemax = 1.2f;//时间以长度动态改变
	Vector3 locscal = Vector3.one;
	private float timeduation = timemax;
	private Vector3 startposition = Vector3.zero;
	void Start(){
		textnum = this.gameObject.transform.Find("Num").GetComponent<Text>();
	}
	public  void StartAddCoin(Vector3 _beginpos,Transform moveend,int _addcoinnum){
		addcoinnum = _addcoinnum;
		startposition.Set(_beginpos.x,_beginpos.y,_beginpos.z);
		this.transform.localScale = locscal;
        if (textnum == null)
        {
            textnum = this.gameObject.transform.Find("Num").GetComponent<Text>();
        }
        textnum.text = addcoinnum.ToString();
		// Flight time grows with distance as a share of screen width: 540 units on a 1080-wide
		// screen gives 540 * 1.2 / 1080 = 0.6 s.
		timeduation = Vector3.Distance(startposition,moveend.position) * timemax / Screen.width;
		DoMove(moveend);
		DoFade ();
	}
	private void DoMove(Transform moveend){
		AudioManager.PlayButtonGetCoin ();
		this.transform.localPosition = startposition;
		this.transform.DOMove(moveend.position,timeduation).SetUpdate(true);
	}
	private void DoFade(){
		this.gameObject.GetComponent<CanvasGroup> ().alpha = 1f;
		this.gameObject.GetComponent<CanvasGroup> ().DOFade (0.2f, 0.5f).SetDelay (timeduation - 0.5f).SetUpdate(true).OnComplete(OnComplete);
	}
	void OnComplete(){
		this.gameObject.SetActive (false);
		ObjectPoolManager.Unspawn (this.gameObject);	
		GameData.AddCoinNum (addcoinnum);
		if (UIHUD.instance) {
			UIHUD.instance.ChangeCoinNum ();
		}
	}
}
