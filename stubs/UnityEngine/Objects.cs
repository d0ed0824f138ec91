// A plain stand-in for the game engine's UnityEngine assembly: objects, components, transforms,
// cloning and destroying. No picture, sound or physics is made.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Imitates the engine's object model: each game object keeps a component list headed by its
	/// transform, cloning copies component fields and child objects, and destroying either queues
	/// the object or at once marks it and its children so they test false.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {}

	public class Object {
		public virtual string name { get; set; }
		
		internal bool destroyed;
		
		/// <summary>An object tests false once destroyed.</summary>
		public static implicit operator bool (Object o) { return (object)o!=null && !o.destroyed; }
		
		/// <summary>
		/// Casts to GameObject, so a component passed here throws InvalidCastException, unlike
		/// Unity, which clones the component's object and returns the matching component.
		/// </summary>
		public static Object Instantiate (Object original) {
			Transform t=((GameObject)original).transform;
			return Instantiate(original,t.position,t.rotation);
		}
		
		/// <summary>Clones a GameObject with its components (field values copied) and its children.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy=Clone((GameObject)original);
			copy.name=original.name+"(Clone)";
			copy.transform.rotation=rotation;
			copy.transform.position=position;
			return copy;
		}
		
		static GameObject Clone (GameObject original) {
			GameObject copy=new GameObject(original.name);
			copy.tag=original.tag;
			copy.layer=original.layer;
			copy.activeSelf=original.activeSelf;
			copy.transform.position=original.transform.position;
			copy.transform.rotation=original.transform.rotation;
			copy.transform.localScale=original.transform.localScale;
			foreach(Component c in original.components){
				if(c is Transform){
					continue;
				}
				Component cc=(Component)c.MemberwiseClone();
				cc.gameObject=copy;
				cc.Cloned();
				copy.components.Add(cc);
			}
			foreach(Transform child in original.transform.children){
				Clone(child.gameObject).transform.parent=copy.transform;
			}
			return copy;
		}
		
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object obj) { Destroy(obj,0); }
		
		/// <summary>Takes effect at the end of the first frame at least t seconds from now.</summary>
		public static void Destroy (Object obj, float t) {
			if(obj){
				Engine.pending.Add(new KeyValuePair<Object,float>(obj,Time.time+t));
			}
		}
		
		public static void DestroyImmediate (Object obj) {
			if(!obj){
				return;
			}
			if(obj is Component c){
				c.gameObject.components.Remove(c);
				c.destroyed=true;
				return;
			}
			GameObject go=(GameObject)obj;
			foreach(Transform child in go.transform.children.ToArray()){
				DestroyImmediate(child.gameObject);
			}
			go.transform.parent=null;
			foreach(Component comp in go.components){
				comp.destroyed=true;
			}
			go.destroyed=true;
			Engine.objects.Remove(go);
		}
		
		/// <summary>
		/// Includes components on inactive objects and disabled ones, unlike Unity, whose
		/// FindObjectsOfType skips inactive objects.
		/// </summary>
		public static T[] FindObjectsOfType<T> () where T : Component {
			return Engine.objects.SelectMany(o => o.components.OfType<T>()).ToArray();
		}
		
		public override string ToString () { return name; }
	}

	public sealed class GameObject : Object {
		public string tag="Untagged";
		public int layer;
		
		public bool activeSelf { get; internal set; }=true;
		internal readonly List<Component> components=new List<Component>();
		
		public Transform transform { get; }
		
		public GameObject (string name) {
			this.name=name;
			transform=new Transform{ gameObject=this };
			components.Add(transform);
			Engine.objects.Add(this);
		}
		
		/// <summary>Takes the object and its children out of the scene, to be used as a prefab.</summary>
		public GameObject MakePrefab () {
			Engine.objects.Remove(this);
			foreach(Transform child in transform.children){
				child.gameObject.MakePrefab();
			}
			return this;
		}
		
		public bool activeInHierarchy { get { return activeSelf && (transform.parent==null || transform.parent.gameObject.activeInHierarchy); } }
		
		/// <summary>
		/// Only sets the flag; no OnEnable or OnDisable is called, unlike Unity.
		/// </summary>
		public void SetActive (bool value) { activeSelf=value; }
		
		public T AddComponent<T> () where T : Component, new() {
			T c=new T{ gameObject=this };
			components.Add(c);
			return c;
		}
		
		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }
		
		public Component GetComponent (string type) { return components.FirstOrDefault(c => c.GetType().Name==type); }
		
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		
		/// <summary>Calls the named method, private too, on every script of this object that has it.</summary>
		public void SendMessage (string methodName, object value=null) {
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()){
				b.Call(methodName,value);
			}
		}
		
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		
		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where(o => o.tag==tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name=value; } }
		
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent (string type) { return gameObject.GetComponent(type); }
		public void SendMessage (string methodName, object value=null) { gameObject.SendMessage(methodName,value); }
		
		/// <summary>Lets a clone drop what it must not share with its original.</summary>
		internal virtual void Cloned () {}
	}

	public class Behaviour : Component {
		public bool enabled=true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
		
		internal override void Cloned () {
			awoken=false;
			started=false;
		}
		
		internal void Call (string methodName, object value=null) {
			MethodInfo m=GetType().GetMethods(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name==methodName && x.GetParameters().Length<=1);
			if(m==null){
				return;
			}
			try {
				m.Invoke(this,m.GetParameters().Length==1 ? new object[]{ value } : null);
			} catch(TargetInvocationException e){
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	/// <summary>
	/// World position, rotation and scale. Children follow when their parent moves or turns.
	/// </summary>
	public class Transform : Component {
		Vector3 myPosition;
		Quaternion myRotation=Quaternion.identity;
		Transform myParent;
		internal readonly List<Transform> children=new List<Transform>();
		
		/// <summary>
		/// A plain field, so a parent's scale never affects its children, unlike Unity's
		/// localScale.
		/// </summary>
		public Vector3 localScale=Vector3.one;
		
		public Vector3 position {
			get { return myPosition; }
			set {
				Vector3 delta=value-myPosition;
				myPosition=value;
				foreach(Transform child in children){
					child.position+=delta;
				}
			}
		}
		
		public Quaternion rotation {
			get { return myRotation; }
			set {
				Quaternion delta=value*Quaternion.Inverse(myRotation);
				myRotation=value;
				foreach(Transform child in children){
					child.myPosition=myPosition+delta*(child.myPosition-myPosition);
					child.rotation=delta*child.rotation;
				}
			}
		}
		
		public Vector3 eulerAngles {
			get { return myRotation.eulerAngles; }
			set { rotation=Quaternion.Euler(value); }
		}
		
		public Transform parent {
			get { return myParent; }
			set {
				if(myParent!=null){
					myParent.children.Remove(this);
				}
				myParent=value;
				if(value!=null){
					value.children.Add(this);
				}
			}
		}
		
		public Transform GetChild (int index) { return children[index]; }
		
		/// <summary>
		/// Matches direct children by name only, unlike Unity, which also takes slash-separated
		/// paths.
		/// </summary>
		public Transform Find (string name) { return children.FirstOrDefault(c => c.gameObject.name==name); }
		
		public void Translate (Vector3 translation, Space relativeTo=Space.Self) {
			position+=relativeTo==Space.Self ? myRotation*translation : translation;
		}
		
		public void Rotate (Vector3 eulers, Space relativeTo=Space.Self) {
			rotation=relativeTo==Space.Self ? myRotation*Quaternion.Euler(eulers) : Quaternion.Euler(eulers)*myRotation;
		}
		
		public void LookAt (Vector3 worldPosition) {
			rotation=Quaternion.LookRotation(worldPosition-myPosition);
		}
	}
}
