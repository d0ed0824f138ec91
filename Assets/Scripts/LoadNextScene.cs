/*
 * Fades a full-screen overlay out when a scene starts and back in after Load, then loads the
 * stored scene. The static textAlpha is the inverse of the overlay's alpha, so GUI scripts fade in
 * step with it, and the global volume follows the same curve. While showingStats is set, a dark
 * quad also fades toward 0.7.
 */
using UnityEngine;

public class LoadNextScene : MonoBehaviour {

	public static string nextScene;
	public static bool loading;
	public static bool showingStats;
	public static float textAlpha;
	
	public Renderer darkQuad;
	
	private float currentAlpha;
	private float darkAlpha;

	private Material currentColor;
	
	void Start () {
		currentAlpha=1;
		currentColor=renderer.material;
		loading=false;
		showingStats=false;
	}
	
	void Update () {
		
		AudioListener.volume=1-currentAlpha;
		
		if(!loading){
			if(currentAlpha>0){
				currentAlpha-=Time.deltaTime*0.5f;
			}
		} else {
			if(currentAlpha<1){
				// At 0.5 per second a full fade takes two seconds.
				currentAlpha+=Time.deltaTime*0.5f;
			} else {
				Application.LoadLevel(nextScene);
			}
		}
		
		if(showingStats){
			if(darkAlpha<0.7f){
				darkAlpha+=Time.deltaTime*0.5f;
			}
		} else {
			if(darkAlpha>0){
				darkAlpha-=Time.deltaTime*0.5f;
			}
		}
		
		textAlpha=1-currentAlpha;

		currentColor.color=new Color(1,1,1,currentAlpha);
		darkQuad.material.color=new Color(1,1,1,darkAlpha);
	}
	
	/// <summary>
	/// This only records the scene; Update loads it once the overlay is fully opaque.
	/// </summary>
	public static void Load (string scene) {
		nextScene=scene;
		loading=true;
	}
}
