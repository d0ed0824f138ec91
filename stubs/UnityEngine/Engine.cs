// A plain stand-in for the game engine's UnityEngine assembly: the frame loop, time, input, the
// screen, the GUI record, level loads and saved preferences.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Runs frames as the engine's player would. The example builds scenes and calls Frame.
	/// </summary>
	public static class Engine {
		internal static readonly List<GameObject> objects=new List<GameObject>();
		internal static readonly List<KeyValuePair<Object,float>> pending=new List<KeyValuePair<Object,float>>();
		
		/// <summary>
		/// Awake and Start on new scripts, Update, OnMouseDown for a click, OnGUI, then the destroys
		/// that are due and a pending level load.
		/// </summary>
		public static void Frame (float deltaTime) {
			Time.deltaTime=deltaTime;
			Time.time+=deltaTime;
			GUI.drawn.Clear();
			
			foreach(MonoBehaviour b in Scripts().Where(b => !b.awoken)){
				b.awoken=true;
				b.Call("Awake");
			}
			foreach(MonoBehaviour b in Scripts().Where(b => !b.started && b.enabled)){
				b.started=true;
				b.Call("Start");
			}
			foreach(MonoBehaviour b in Scripts().Where(b => b.started && b.enabled)){
				if(b){
					b.Call("Update");
				}
			}
			Camera cam=Camera.main;
			if(Input.GetMouseButtonDown(0) && cam && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition),out RaycastHit hit,float.MaxValue,-1)){
				hit.collider.SendMessage("OnMouseDown");
			}
			foreach(MonoBehaviour b in Scripts().Where(b => b.started && b.enabled)){
				GUI.matrix=Matrix4x4.identity;
				GUI.color=Color.white;
				b.Call("OnGUI");
			}
			
			foreach(KeyValuePair<Object,float> p in pending.Where(p => p.Value<=Time.time).ToArray()){
				pending.Remove(p);
				Object.DestroyImmediate(p.Key);
			}
			if(Application.loadingLevel!=null){
				string level=Application.loadingLevel;
				Application.loadingLevel=null;
				foreach(GameObject o in objects.Where(o => o.transform.parent==null).ToArray()){
					Object.DestroyImmediate(o);
				}
				pending.Clear();
				Application.loadedLevelName=level;
				if(Application.levelBuilder!=null){
					Application.levelBuilder(level);
				}
			}
			Input.mouseDown=false;
			Input.keysDown.Clear();
			Input.touches=new Touch[0];
		}
		
		static MonoBehaviour[] Scripts () {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
	}

	public static class Screen {
		public static int width=480;
		public static int height=320;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>What the example sets is seen by the next frame only.</summary>
	public static class Input {
		internal static bool mouseDown;
		internal static readonly List<KeyCode> keysDown=new List<KeyCode>();
		internal static Touch[] touches=new Touch[0];
		
		public static Vector3 mousePosition;
		
		public static void Click (Vector3 position) {
			mousePosition=position;
			mouseDown=true;
		}
		
		public static void PressKey (KeyCode key) { keysDown.Add(key); }
		
		public static void SetTouches (params Touch[] newTouches) { touches=newTouches; }
		
		public static bool GetMouseButtonDown (int button) { return button==0 && mouseDown; }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains(key); }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }
	}

	public class GUIStyle {}

	/// <summary>Records what each frame's OnGUI draws, in screen pixels from the top left.</summary>
	public static class GUI {
		public class Drawn {
			public string text;
			public Rect rect;
			public Color color;
			public bool button;
			
			public override string ToString () { return (button ? "["+text+"]" : text)+" "+rect+" "+color; }
		}
		
		public static readonly List<Drawn> drawn=new List<Drawn>();
		
		public static Matrix4x4 matrix=Matrix4x4.identity;
		public static Color color=Color.white;
		
		public static void Label (Rect position, string text, GUIStyle style) {
			drawn.Add(new Drawn{ text=text, rect=matrix.Apply(position), color=color });
		}
		
		/// <summary>True when this frame's click falls inside it.</summary>
		public static bool Button (Rect position, string text, GUIStyle style) {
			Rect r=matrix.Apply(position);
			drawn.Add(new Drawn{ text=text, rect=r, color=color, button=true });
			return Input.GetMouseButtonDown(0) && r.Contains(new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y));
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform=RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName;
		public static bool quitCalled;
		
		/// <summary>Makes the scene of the given name; the example sets it.</summary>
		public static Action<string> levelBuilder;
		
		internal static string loadingLevel;
		
		/// <summary>At the end of the frame every object goes and the scene is built.</summary>
		public static void LoadLevel (string name) { loadingLevel=name; }
		
		public static void Quit () { quitCalled=true; }
	}

	/// <summary>Kept for the life of the process.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string,object> prefs=new Dictionary<string,object>();
		
		public static int GetInt (string key, int defaultValue) { return prefs.TryGetValue(key,out object v) ? (int)v : defaultValue; }
		public static float GetFloat (string key, float defaultValue) { return prefs.TryGetValue(key,out object v) ? (float)v : defaultValue; }
		public static void SetInt (string key, int value) { prefs[key]=value; }
		public static void SetFloat (string key, float value) { prefs[key]=value; }
		public static void Save () {}
		public static void DeleteAll () { prefs.Clear(); }
	}
}
