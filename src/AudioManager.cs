/*
 * Plays the UI clips through one AudioSource by static calls that go through the instance set in
 * Awake, so no call may come before the first frame. Each play is skipped while the sound setting
 * is off, and that setting is read anew on every call.
 */
using UnityEngine;
public class AudioManager : MonoBehaviour {
	public static AudioManager instance;
	public AudioSource audiosource;
	public AudioClip buttonclick;
	public AudioClip buttongetcoin;
	public AudioClip buttongetheart;
	public AudioClip showprompt;
	public AudioClip showupgrade;
	void Awake(){
		instance = this;
	}
	// Plays only while the sound setting is on.
	static void Play(AudioClip clip){
		if (GameData.GetIsSound ()) {
			instance.audiosource.PlayOneShot (clip);
		}
	}
	public static void PlayButtonClick(){
		Play (instance.buttonclick);
	}
	public static void PlayButtonGetCoin(){
		Play (instance.buttongetcoin);
	}
	public static void PlayButtonGetHeart(){
		Play (instance.buttongetheart);
	}
	public static void PlayShowPrompt(){
		Play (instance.showprompt);
	}
	public static void PlayShowUpgrde(){
		Play (instance.showupgrade);
	}
}
