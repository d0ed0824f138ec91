/*
 * Loads saved player stats on Awake and draws the two labels on a 480 by 320 virtual canvas. It
 * destroys the music object once a load fade has brought textAlpha down to 0.25.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {
	
	public GUIStyle customGUI;
	
	public GameObject music;
	
	void Awake () {
		_PlayerStats.Load();
	}
	
	void Update () {
		if(LoadNextScene.textAlpha<=0.25f && LoadNextScene.loading){
			Destroy(music);
		}
	}
	
	void OnGUI () {
		GUI.matrix=Matrix4x4.TRS(Vector3.zero,Quaternion.identity,new Vector3(Screen.width/480.0f,Screen.height/320.0f,1));
		GUI.color=new Color(1,1,1,LoadNextScene.textAlpha);
		GUI.Label(new Rect(0,10,480,40),"ELIGE NIVEL",customGUI);
		GUI.Label(new Rect(0,280,480,40),"IR AL MENU",customGUI);
	}
}
