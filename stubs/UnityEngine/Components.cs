// A plain stand-in for the game engine's UnityEngine assembly: the built-in components, the camera
// and ray casts. Nothing is drawn, played or simulated; what was asked for is recorded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>One simple perspective camera, looking along its forward axis.</summary>
	public class Camera : Behaviour {
		public float fieldOfView=60;
		
		/// <summary>The camera on the object tagged MainCamera.</summary>
		public static Camera main {
			get {
				GameObject o=GameObject.FindGameObjectWithTag("MainCamera");
				return o ? o.GetComponent<Camera>() : null;
			}
		}
		
		float tanHalf { get { return MathF.Tan(fieldOfView*MathF.PI/360); } }
		float aspect { get { return (float)Screen.width/Screen.height; } }
		
		public Ray ScreenPointToRay (Vector3 position) {
			Vector3 local=new Vector3((position.x/Screen.width*2-1)*tanHalf*aspect,(position.y/Screen.height*2-1)*tanHalf,1);
			return new Ray(transform.position,transform.rotation*local);
		}
		
		/// <summary>x and y in pixels from the bottom left, z the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 local=Quaternion.Inverse(transform.rotation)*(position-transform.position);
			return new Vector3((local.x/local.z/(tanHalf*aspect)+1)/2*Screen.width,(local.y/local.z/tanHalf+1)/2*Screen.height,local.z);
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct LayerMask {
		int value;
		
		public static implicit operator LayerMask (int value) { return new LayerMask{ value=value }; }
		public static implicit operator int (LayerMask mask) { return mask.value; }
	}

	/// <summary>An axis-aligned box of the object's position and scale.</summary>
	public class Collider : Behaviour {
		public bool isTrigger;
		
		public bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo=new RaycastHit();
			Vector3 c=transform.position, s=transform.localScale;
			float[] o={ ray.origin.x, ray.origin.y, ray.origin.z }, d={ ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo={ c.x-Math.Abs(s.x)/2, c.y-Math.Abs(s.y)/2, c.z-Math.Abs(s.z)/2 };
			float[] hi={ c.x+Math.Abs(s.x)/2, c.y+Math.Abs(s.y)/2, c.z+Math.Abs(s.z)/2 };
			float near=0, far=maxDistance;
			for(int i=0;i<3;i++){
				if(Math.Abs(d[i])<1e-6f){
					if(o[i]<lo[i] || o[i]>hi[i]){
						return false;
					}
					continue;
				}
				float t1=(lo[i]-o[i])/d[i], t2=(hi[i]-o[i])/d[i];
				near=Math.Max(near,Math.Min(t1,t2));
				far=Math.Min(far,Math.Max(t1,t2));
				if(near>far){
					return false;
				}
			}
			hitInfo=new RaycastHit{ point=ray.GetPoint(near), distance=near, collider=this };
			return true;
		}
	}

	public class Collision {
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
		
		public Collision (Collider collider) { this.collider=collider; }
	}

	public static class Physics {
		/// <summary>The nearest enabled collider of an active object on the mask's layers.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			RaycastHit[] hits=RaycastAll(ray,maxDistance,layerMask);
			hitInfo=hits.Length>0 ? hits[0] : new RaycastHit();
			return hits.Length>0;
		}
		
		/// <summary>Every enabled collider of an active object on the mask's layers, nearest first.</summary>
		public static RaycastHit[] RaycastAll (Ray ray, float maxDistance, int layerMask) {
			var hits=new List<RaycastHit>();
			foreach(Collider c in Object.FindObjectsOfType<Collider>()){
				if(c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1<<c.gameObject.layer))!=0 && c.Raycast(ray,out RaycastHit h,maxDistance)){
					hits.Add(h);
				}
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	/// <summary>No simulation: forces only add to the velocities.</summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		
		public void AddForce (Vector3 force) { velocity+=force; }
		public void AddRelativeForce (Vector3 force) { velocity+=transform.rotation*force; }
		public void AddTorque (Vector3 torque) { angularVelocity+=torque; }
	}

	public class Material : Object {
		public Color color=Color.white;
		public Vector2 mainTextureOffset;
		
		readonly Dictionary<string,Color> colors=new Dictionary<string,Color>();
		
		public Material (string name) { this.name=name; }
		
		public void SetColor (string propertyName, Color value) { colors[propertyName]=value; }
		public Color GetColor (string propertyName) { return colors.TryGetValue(propertyName,out Color c) ? c : Color.white; }
	}

	public class Renderer : Behaviour {
		public Material material;
	}

	public class AudioClip : Object {
		public AudioClip (string name) { this.name=name; }
	}

	public class AudioSource : Behaviour {
		/// <summary>Every clip played, in order.</summary>
		public List<AudioClip> played=new List<AudioClip>();
		
		internal override void Cloned () { played=new List<AudioClip>(); }
		
		public void PlayOneShot (AudioClip clip) { played.Add(clip); }
	}

	public static class AudioListener {
		public static float volume=1;
	}

	public class AnimationState {
		public float time;
	}

	public class Animation : Behaviour {
		/// <summary>Every clip name played, in order.</summary>
		public List<string> played=new List<string>();
		
		Dictionary<string,AnimationState> states=new Dictionary<string,AnimationState>();
		
		internal override void Cloned () {
			played=new List<string>();
			states=new Dictionary<string,AnimationState>();
		}
		
		public AnimationState this[string name] {
			get {
				if(!states.ContainsKey(name)){
					states[name]=new AnimationState();
				}
				return states[name];
			}
		}
		
		public bool Play (string animation) {
			played.Add(animation);
			return true;
		}
	}
}
