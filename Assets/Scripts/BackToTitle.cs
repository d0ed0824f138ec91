/*
 * Clicking fades to the Title scene unless a load is already running.
 */
using UnityEngine;

public class BackToTitle : MonoBehaviour {

	public AudioClip menuSound;
	
	void OnMouseDown(){
		if(LoadNextScene.loading){
			return;
		}
		
		LoadNextScene.Load("Title");
		audio.PlayOneShot(menuSound);
	}
}
