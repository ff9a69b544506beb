/*
 * Uses the same flight-and-fade pattern as the coin label. On completion it adds hearts to the
 * total, may add them to the level bar, and may raise the level. The flag passed to StartAddHeart
 * decides whether the bar fills, and the level check in OnComplete runs either way.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class HeartAdd : MonoBehaviour {
	private Text textnum;
	private int addheartnum;
	const float timemax = 1.2f;//时间以长度动态改变
	Vector3 locscal = Vector3.one;
	private float timeduation = timemax;
	private Vector3 startposition = Vector3.zero;
	private bool iscanaddlevel = true;//是否能升级 给箱子用不能升级
	void Start(){
		textnum = this.gameObject.transform.Find("Num").GetComponent<Text>();
	}
    public void StartAddHeart(Vector3 _beginpos, Transform moveend, int _addheartnum, bool _iscanaddlevel = true)
    {
		iscanaddlevel = _iscanaddlevel;
		addheartnum = _addheartnum;
		startposition.Set(_beginpos.x,_beginpos.y,_beginpos.z);
		this.transform.localScale = locscal;
        if (textnum == null)
        {
            textnum = this.gameObject.transform.Find("Num").GetComponent<Text>();
        }
        textnum.text = addheartnum.ToString();
		// Duration is distance times 1.2 divided by screen width, so a flight of one full screen
		// width takes 1.2 s.
		timeduation = Vector3.Distance(startposition,moveend.position) * timemax / Screen.width;
		DoMove(moveend);
		DoFade ();
	}
	private void DoMove(Transform moveend){
		AudioManager.PlayButtonGetHeart ();//红心飞出音效
		this.transform.localPosition = startposition;
		this.transform.DOMove (moveend.position, timeduation).SetUpdate (true);
	}
	private void DoFade(){
		this.gameObject.GetComponent<CanvasGroup> ().alpha = 1f;
		// SetUpdate(true) makes both tweens ignore Time.timeScale. The fade starts 0.5 s before
		// the move ends, so both finish together when the flight lasts at least 0.5 s.
		this.gameObject.GetComponent<CanvasGroup> ().DOFade (0.2f, 0.5f).SetDelay (timeduation - 0.5f).SetUpdate(true).OnComplete(OnComplete);
	}
	void OnComplete(){
		// The label is deactivated and unspawned first, so it is back in the pool before any
		// GameData or HUD update runs.
		this.gameObject.SetActive (false);
		ObjectPoolManager.Unspawn (this.gameObject);	
		GameData.AddHeartNum (addheartnum);
		if (iscanaddlevel) {
			GameData.AddLevelHeartNum(addheartnum);//看看加给箱子了没
		}
		// Checked even when nothing was added to the bar. Any excess is dropped: 12 against a max
		// of 10 raises one level and resets the bar to 1, the least that GameData keeps.
		if (GameData.GetLevelHeartNum() >= GameData.GetLevelMaxHeartNum()) {//升级
			GameData.AddLevelNum(1);//等级提高
			GameData.AddLevelHeartNum(-GameData.GetLevelHeartNum());//下级其实值
			if (UIHUD.instance) {
				UIHUD.instance.ChangeCurrentLevel ();
				UIHUD.instance.ShowPanelUpgrade ();//显示升级面板
			}
		}
		if (UIHUD.instance) {
			UIHUD.instance.ChangeHeartNum ();
		}
	}
}
