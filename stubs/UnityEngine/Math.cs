// A plain stand-in for the game engine's UnityEngine assembly: vectors, rotations, colours,
// rectangles and random numbers, with only what the scripts and the example use.
using System;

namespace UnityEngine {

	public enum Space { World, Self }

	public struct Vector2 {
		public float x, y;
		
		public Vector2 (float x, float y) { this.x=x; this.y=y; }
		
		public override string ToString () { return "("+x.ToString("F1")+", "+y.ToString("F1")+")"; }
	}

	public struct Vector3 {
		public float x, y, z;
		
		public Vector3 (float x, float y, float z) { this.x=x; this.y=y; this.z=z; }
		
		public static Vector3 zero { get { return new Vector3(0,0,0); } }
		public static Vector3 one { get { return new Vector3(1,1,1); } }
		public static Vector3 up { get { return new Vector3(0,1,0); } }
		public static Vector3 forward { get { return new Vector3(0,0,1); } }
		public static Vector3 left { get { return new Vector3(-1,0,0); } }
		public static Vector3 right { get { return new Vector3(1,0,0); } }
		
		public float magnitude { get { return MathF.Sqrt(x*x+y*y+z*z); } }
		/// <summary>
		/// Only an exactly zero vector gives zero here, so even a very short vector is scaled to
		/// length 1; Unity gives zero for any magnitude up to 1e-5.
		/// </summary>
		public Vector3 normalized { get { float m=magnitude; return m>0 ? this/m : zero; } }
		
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x-b.x,a.y-b.y,a.z-b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x,-a.y,-a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x*d,a.y*d,a.z*d); }
		public static Vector3 operator * (float d, Vector3 a) { return a*d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x/d,a.y/d,a.z/d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x,v.y,0); }
		
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3(a.y*b.z-a.z*b.y,a.z*b.x-a.x*b.z,a.x*b.y-a.y*b.x); }
		public static float Distance (Vector3 a, Vector3 b) { return (a-b).magnitude; }
		
		/// <summary>Clamps t to 0..1, as the engine does.</summary>
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t=Math.Clamp(t,0,1);
			return a+(b-a)*t;
		}
		
		public override string ToString () { return "("+x.ToString("F1")+", "+y.ToString("F1")+", "+z.ToString("F1")+")"; }
	}

	/// <summary>
	/// A unit quaternion. Euler angles are in degrees and applied z, then x, then y, as the engine does.
	/// </summary>
	public struct Quaternion {
		public float x, y, z, w;
		
		public Quaternion (float x, float y, float z, float w) { this.x=x; this.y=y; this.z=z; this.w=w; }
		
		public static Quaternion identity { get { return new Quaternion(0,0,0,1); } }
		
		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			axis=axis.normalized;
			float half=angle*MathF.PI/360;
			float s=MathF.Sin(half);
			return new Quaternion(axis.x*s,axis.y*s,axis.z*s,MathF.Cos(half));
		}
		
		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis(y,Vector3.up)*AngleAxis(x,Vector3.right)*AngleAxis(z,Vector3.forward);
		}
		
		public static Quaternion Euler (Vector3 euler) { return Euler(euler.x,euler.y,euler.z); }
		
		public static Quaternion Inverse (Quaternion q) { return new Quaternion(-q.x,-q.y,-q.z,q.w); }
		
		/// <summary>Faces forward with no roll; the only kind of look the scripts ask for.</summary>
		public static Quaternion LookRotation (Vector3 forward) {
			forward=forward.normalized;
			return Euler(-MathF.Asin(Math.Clamp(forward.y,-1,1))*180/MathF.PI,MathF.Atan2(forward.x,forward.z)*180/MathF.PI,0);
		}
		
		/// <summary>Read back in 0..360 on each axis.</summary>
		public Vector3 eulerAngles {
			get {
				Vector3 right=this*Vector3.right, up=this*Vector3.up, fwd=this*Vector3.forward;
				float ex=MathF.Asin(Math.Clamp(-fwd.y,-1,1)), ey, ez;
				if(MathF.Cos(ex)>0.0001f){
					ey=MathF.Atan2(fwd.x,fwd.z);
					ez=MathF.Atan2(right.y,up.y);
				} else {
					ey=MathF.Atan2(-right.z,right.x);
					ez=0;
				}
				return new Vector3(Wrap(ex),Wrap(ey),Wrap(ez));
			}
		}
		
		static float Wrap (float radians) {
			float d=radians*180/MathF.PI;
			d%=360;
			if(d<0){
				d+=360;
			}
			return d>=359.9999f ? 0 : d;
		}
		
		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w*b.x+a.x*b.w+a.y*b.z-a.z*b.y,
				a.w*b.y-a.x*b.z+a.y*b.w+a.z*b.x,
				a.w*b.z+a.x*b.y-a.y*b.x+a.z*b.w,
				a.w*b.w-a.x*b.x-a.y*b.y-a.z*b.z);
		}
		
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u=new Vector3(q.x,q.y,q.z);
			Vector3 t=Vector3.Cross(u,v)*2;
			return v+t*q.w+Vector3.Cross(u,t);
		}
	}

	public struct Color {
		public float r, g, b, a;
		
		public Color (float r, float g, float b, float a) { this.r=r; this.g=g; this.b=b; this.a=a; }
		
		public static Color white { get { return new Color(1,1,1,1); } }
		
		public override string ToString () { return "RGBA("+r.ToString("F2")+", "+g.ToString("F2")+", "+b.ToString("F2")+", "+a.ToString("F2")+")"; }
	}

	public struct Rect {
		public float x, y, width, height;
		
		public Rect (float x, float y, float width, float height) { this.x=x; this.y=y; this.width=width; this.height=height; }
		
		public bool Contains (Vector2 point) { return point.x>=x && point.x<x+width && point.y>=y && point.y<y+height; }
		
		public override string ToString () { return "(x:"+x.ToString("F0")+", y:"+y.ToString("F0")+", w:"+width.ToString("F0")+", h:"+height.ToString("F0")+")"; }
	}

	/// <summary>Keeps the translation and scale of a TRS; the scripts never rotate the GUI.</summary>
	public struct Matrix4x4 {
		Vector3 position;
		Vector3 scale;
		
		public static Matrix4x4 identity { get { return TRS(Vector3.zero,Quaternion.identity,Vector3.one); } }
		
		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) {
			return new Matrix4x4{ position=pos, scale=s };
		}
		
		internal Rect Apply (Rect r) {
			return new Rect(position.x+r.x*scale.x,position.y+r.y*scale.y,r.width*scale.x,r.height*scale.y);
		}
	}

	public static class Random {
		static System.Random random=new System.Random();
		
		public static void InitState (int seed) { random=new System.Random(seed); }
		
		/// <summary>The maximum is excluded, unless it equals the minimum.</summary>
		public static int Range (int min, int max) { return max>min ? random.Next(min,max) : min; }
		
		/// <summary>Both ends included.</summary>
		public static float Range (float min, float max) { return min+(float)random.NextDouble()*(max-min); }
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;
		
		public Ray (Vector3 origin, Vector3 direction) { this.origin=origin; this.direction=direction.normalized; }
		
		public Vector3 GetPoint (float distance) { return origin+direction*distance; }
	}
}
