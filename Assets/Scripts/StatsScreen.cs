/*
 * Loads the saved player statistics once on Awake, then redraws them every GUI pass as two columns
 * of caption and value pairs. The layout uses a fixed 480x320 canvas that is scaled to the screen.
 * Text alpha follows LoadNextScene.textAlpha, so the page fades along with it. Values are read
 * straight from the static _PlayerStats fields on each pass, so a change to them shows on the next
 * frame.
 */
using UnityEngine;

public class StatsScreen : MonoBehaviour {
	
	public GUIStyle midGUI, leftGUI, rightGUI;
	
	void Awake(){
		_PlayerStats.Load();
	}
	
	void OnGUI(){
		// Stretches the fixed 480x320 layout to the real screen; on a 960x640 display every rect
		// doubles, and a different aspect ratio scales x and y unequally.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 480.0f, Screen.height / 320.0f, 1)); 
		GUI.color = new Color(1,1,1,LoadNextScene.textAlpha);
		
		GUI.Label(new Rect(0, 10, 480, 40), "ESTADISTICAS", midGUI);
		
		GUI.Label(new Rect(20, 70, 200, 40), "Partidas Jugadas", leftGUI);
		GUI.Label(new Rect(20, 120, 200, 40), "Dianas Acertadas", leftGUI);
		GUI.Label(new Rect(20, 170, 200, 40), "Centro Diana", leftGUI);
		GUI.Label(new Rect(20, 220, 200, 40), "Encadenados", leftGUI);
		
		// Each value uses the same rect as its caption and differs only in drawing with rightGUI,
		// so its placement depends on that style.
		GUI.Label(new Rect(20, 70, 200, 40), _PlayerStats.gamesPlayed.ToString(), rightGUI);
		GUI.Label(new Rect(20, 120, 200, 40), _PlayerStats.targetsDestroyed.ToString(), rightGUI);
		GUI.Label(new Rect(20, 170, 200, 40), _PlayerStats.bullsHit.ToString(), rightGUI);
		GUI.Label(new Rect(20, 220, 200, 40), _PlayerStats.longestChain.ToString(), rightGUI);
		
		GUI.Label(new Rect(250, 70, 200, 40), "Tiros", leftGUI);
		GUI.Label(new Rect(250, 120, 200, 40), "Fallados", leftGUI);
		GUI.Label(new Rect(250, 170, 200, 40), "Precision", leftGUI);
		GUI.Label(new Rect(250, 220, 200, 40), "Tiempo jugado", leftGUI);
		
		GUI.Label(new Rect(260, 70, 200, 40), _PlayerStats.shotsFired.ToString(), rightGUI);
		// Misses are derived rather than stored; for example, 50 shots fired with 38 hits shows
		// 12.
		GUI.Label(new Rect(260, 120, 200, 40), (_PlayerStats.shotsFired-_PlayerStats.shotsHit).ToString(), rightGUI);
		// The int cast truncates, so 87.9 accuracy shows as 87%.
		GUI.Label(new Rect(260, 170, 200, 40), ((int)_PlayerStats.accuracy).ToString() + "%", rightGUI);
		GUI.Label(new Rect(260, 220, 200, 40), ((int)_PlayerStats.timePlayed).ToString() + "s", rightGUI);
		
		GUI.Label(new Rect(0, 280, 480, 40), "IR AL MENU", midGUI);
	}
}
