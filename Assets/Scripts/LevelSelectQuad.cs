/*
 * Acts as one stage button on the level select screen: its object name gives the stage, and saved
 * stats set its medal, lock state and score label. A stage is locked until the one before it has
 * been played, and its medal stays hidden until the stage itself has been played. A click stores
 * the stage in _PlayerStats.levelPlaying and starts the fade through LoadNextScene.
 */
using UnityEngine;

public class LevelSelectQuad : MonoBehaviour {
	
	public GUIStyle smallGUI;
	
	public AudioClip sound;
	public Material[] medals;
	public Material locked;
	
	public GameObject medal;
	
	private Transform myTransform;
	
	private string thisScene;
	private string showScore;
	
	private int thisStage;
	
	private Vector3 myPosition;
	
	private int off;
	
	void Start () {
		
		// Vertical offset of the score label below the quad, a seventh of the screen height.
		off=Screen.height/7;
		
		myTransform=transform;
		thisScene=gameObject.name;
		// Characters 5 and 6 of the name hold a one-based number, so "03" there gives stage index
		// 2.
		thisStage=int.Parse(thisScene.Substring(5,2))-1;
		myPosition=Camera.main.WorldToScreenPoint(myTransform.position);
		showScore=_PlayerStats.highScore[thisStage].ToString();
		// Zero-pads the score to six digits, so 4250 becomes "004250".
		while(showScore.Length<6){
			showScore="0"+showScore;
		}
		
		// Thresholds are strict: a score equal to goldScore gets the second medal.
		if(_PlayerStats.highScore[thisStage]>_PlayerStats.goldScore){
			medal.transform.renderer.material=medals[0];
		} else if(_PlayerStats.highScore[thisStage]>_PlayerStats.silverScore){
			medal.transform.renderer.material=medals[1];
		} else {
			medal.transform.renderer.material=medals[2];
		}
		
		// Stage 0 has no previous stage, so it is never locked.
		if(thisStage==0){
			if(_PlayerStats.hasPlayed[0]==0){
				medal.SetActive(false);
			}
		} else {
			if(_PlayerStats.hasPlayed[thisStage-1]==0){
				myTransform.renderer.material=locked;
				collider.enabled=false;
			}
			if(_PlayerStats.hasPlayed[thisStage]==0){
				medal.SetActive(false);
			}
		}
	}
	
	void OnMouseDown () {
		// Clicks during a scene load are ignored, so another stage can't change the destination.
		if(LoadNextScene.loading){
			return;
		}
		_PlayerStats.levelPlaying=thisStage;
		LoadNextScene.Load(thisScene);
		collider.enabled=false;
		audio.PlayOneShot(sound);
	}
	
	void OnGUI () {
		if(_PlayerStats.hasPlayed[thisStage]==1){
			if(_PlayerStats.highScore[thisStage]>_PlayerStats.goldScore){
				// The text colour uses the same thresholds as the medal.
				GUI.color=new Color(1,1,0,LoadNextScene.textAlpha);
			} else if(_PlayerStats.highScore[thisStage]>_PlayerStats.silverScore){
				GUI.color=new Color(0.4f,0.4f,0.4f,LoadNextScene.textAlpha);
			} else {
				GUI.color=new Color(0.6f,0.4f,0.2f,LoadNextScene.textAlpha);
			}
			// Screen y runs upward but GUI y runs downward, hence Screen.height minus the point.
			GUI.Label(new Rect(myPosition.x-100,Screen.height-(myPosition.y-off),200,40),showScore,smallGUI);
		
		} else {
			GUI.color=new Color(1,1,1,LoadNextScene.textAlpha);
			if(thisStage>0 && _PlayerStats.hasPlayed[thisStage-1]==0){
				GUI.Label(new Rect(myPosition.x-100,Screen.height-(myPosition.y-off),200,40),"Locked",smallGUI);
			} else {
				GUI.Label(new Rect(myPosition.x-100,Screen.height-(myPosition.y-off),200,40),"------",smallGUI);
			}
		}
	}
}
