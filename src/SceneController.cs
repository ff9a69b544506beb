/*
 * Start creates and loads the interstitial. FadeAndLoadScene tweens the fader's alpha up to 1 over
 * fadeDuration and loads the named scene only once that tween completes, so with 1 second the old
 * scene stays during the fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using DG.Tweening;
public class SceneController : MonoBehaviour {
	public CanvasGroup faderCanvasGroup;
	public float fadeDuration = 1f;
	public InterstitialAd interstitial;
	void Start(){
		// Interstitial, shown when the background changes.
		string interstitialUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		interstitial = new InterstitialAd (interstitialUnitId);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}
	public void FadeAndLoadScene(string sceneName){
		faderCanvasGroup.DOFade (1f, fadeDuration).OnComplete (() => SceneManager.LoadScene (sceneName));
	}
}
