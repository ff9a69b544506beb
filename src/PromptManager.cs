/*
 * Spawns a pooled prompt under this object and starts it moving to promptend, showing prompttag.
 */
using UnityEngine;
public class PromptManager : MonoBehaviour {
	public static PromptManager instance;
	public GameObject promptprefab;
	public Transform promptend;// the point that prompts rise to
	void Awake(){
		instance = this;
	}
	public void AddPrompt(string prompttag){
		GameObject prompt = ObjectPoolManager.Spawn (promptprefab, this.transform);
		prompt.GetComponent<Prompt> ().StartAddPrompt (promptend, prompttag);
	}
}
