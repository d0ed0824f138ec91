/*
 * Clicking returns to LevelSelect through the fade unless a load is already running.
 */
using UnityEngine;

public class OK : MonoBehaviour {
	
	public AudioClip menuSound;
	
	void OnMouseDown(){
		if(LoadNextScene.loading){
			return;
		}
		
		LoadNextScene.Load("LevelSelect");
		audio.PlayOneShot(menuSound);
	}
}
