/*
 * Shows a floating text label at an arrow's contact point that drifts up the screen and fades out
 * over about two-thirds of a second, then destroys itself.
 */
using UnityEngine;

public class ArrowMessage : MonoBehaviour {
	
	[HideInInspector]public string message;
	public GUIStyle customGUI;
	
	private Transform myTransform;
	
	private Vector3 myPosition;
	private float myAlpha;
	
	void Start () {
		myTransform=transform;
		
		myPosition=Camera.main.WorldToScreenPoint(myTransform.position);
		myAlpha=1;
	}
	
	void Update () {
		myPosition+=Vector3.up*Time.deltaTime*10;
		
		if(myAlpha>0){
			myAlpha-=Time.deltaTime*1.5f;
		} else {
			Destroy(gameObject);
		}
	}
	
	void OnGUI () {
		// Multiplying by the global fade keeps labels dim during scene transitions.
		GUI.color=new Color(1,1,1,LoadNextScene.textAlpha*myAlpha);
		GUI.Label(new Rect(myPosition.x-100,Screen.height-(myPosition.y+20),200,40),message,customGUI);
	}
}
