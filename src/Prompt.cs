/*
 * Shows a pooled text prompt that rises from its parent's height to a target's height over 2.8 s,
 * then fades and returns itself to the pool. Unlike the coin and heart labels, it credits nothing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Prompt : MonoBehaviour {
	private Text textprompt;
	private float timeduation = 2.8f;
	private Vector3 startposition = Vector3.zero;
	void Start(){
		textprompt = this.gameObject.transform.Find ("Text").GetComponent<Text> ();
	}
	public void StartAddPrompt(Transform moveend,string prompttag){
		if (textprompt == null) {
			textprompt = this.gameObject.transform.Find ("Text").GetComponent<Text> ();
		}
		textprompt.text = prompttag;
		DoMove(moveend);
		DoFade ();
	}

	private void DoMove(Transform moveend){
		AudioManager.PlayShowPrompt ();//弹出提示音
		// Keeps the target's x and z but takes y from the parent, so the tween below moves the
		// prompt only vertically, at constant speed.
		startposition.Set(moveend.position.x,this.transform.parent.position.y,moveend.position.z);
		this.transform.position = startposition;
		this.transform.DOMoveY(moveend.position.y,timeduation).SetUpdate(true).SetEase(Ease.Linear);
	}

	private void DoFade(){
		this.gameObject.GetComponent<CanvasGroup> ().alpha = 1f;
		this.gameObject.GetComponent<CanvasGroup> ().DOFade (0.1f, 0.3f).SetDelay (timeduation - 0.3f).SetUpdate(true).OnComplete(OnComplete);
	}
	void OnComplete(){
		this.gameObject.SetActive (false);
		ObjectPoolManager.Unspawn (this.gameObject);	
	}
}
