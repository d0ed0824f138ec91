using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine player's part: loads scenes, runs frames, feeds clicks and keys, and stands in
/// for the physics contacts of a fired arrow.
/// </summary>
public static class Game {
	
	public const float step=0.05f;
	
	public static void Load (string scene) {
		Screen.width=480;
		Screen.height=320;
		Application.levelBuilder=Scenes.Build;
		Application.LoadLevel(scene);
		Engine.Frame(step);
	}
	
	public static void Run (float seconds) {
		for(float t=0;t<seconds;t+=step){
			Engine.Frame(step);
		}
	}
	
	/// <summary>Runs until the named scene has loaded, at most ten seconds.</summary>
	public static bool RunUntilLoaded (string scene) {
		Application.loadedLevelName=null;
		for(float t=0;t<10 && Application.loadedLevelName!=scene;t+=step){
			Engine.Frame(step);
		}
		return Application.loadedLevelName==scene;
	}
	
	public static GameObject Find (string name) {
		return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name==name);
	}
	
	public static Vector3 ScreenPoint (Vector3 world) { return Camera.main.WorldToScreenPoint(world); }
	
	/// <summary>A click on the screen point in front of a world position, seen by the next frame.</summary>
	public static void Click (Vector3 world) {
		Input.Click(ScreenPoint(world));
		Engine.Frame(step);
	}
	
	/// <summary>Clicks the middle of a GUI button that the last frame drew.</summary>
	public static void ClickButton (string text) {
		Rect r=GUI.drawn.First(d => d.button && d.text==text).rect;
		Input.Click(new Vector3(r.x+r.width/2,Screen.height-(r.y+r.height/2),0));
		Engine.Frame(step);
	}
	
	public static List<string> Labels () { return GUI.drawn.Select(d => d.text).ToList(); }
	
	/// <summary>The floating messages of the arrows' contacts still on screen.</summary>
	public static string[] Messages () { return Object.FindObjectsOfType<ArrowMessage>().Select(m => m.message).ToArray(); }
	
	/// <summary>
	/// Clicks at a screen point and, for each arrow that leaves, hands over the contacts along the
	/// ray from the camera through the click, beyond the grid, nearest first, one frame apart, until
	/// the arrow is gone or its collider is off.
	/// </summary>
	public static void ShootScreen (Vector3 screen) {
		ArrowSpin[] before=Object.FindObjectsOfType<ArrowSpin>();
		Input.Click(screen);
		Engine.Frame(step);
		Ray ray=Camera.main.ScreenPointToRay(screen);
		foreach(ArrowSpin arrow in Object.FindObjectsOfType<ArrowSpin>().Except(before).ToArray()){
			Engine.Frame(step);
			foreach(RaycastHit h in Physics.RaycastAll(ray,1000,~(1<<10)).Where(h => h.collider.gameObject!=arrow.gameObject)){
				Collider own=arrow ? arrow.collider : null;
				if(!own || !own.enabled){
					break;
				}
				if(!h.collider || !h.collider.enabled){
					continue;
				}
				arrow.transform.position=h.point;
				if(h.collider.isTrigger){
					arrow.SendMessage("OnTriggerEnter",h.collider);
					h.collider.SendMessage("OnTriggerEnter",own);
				} else {
					arrow.SendMessage("OnCollisionEnter",new Collision(h.collider));
					h.collider.SendMessage("OnCollisionEnter",new Collision(own));
				}
				Engine.Frame(step);
			}
		}
	}
	
	public static void Shoot (Vector3 world) { ShootScreen(ScreenPoint(world)); }
}
