// A stand-in for the Unity engine: audio, animation, renderers, GUITexture, camera, raycasts, render settings.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		[NonSerialized] double until;

		public bool isPlaying { get { return Engine.time < until; } }

		static double Length(AudioClip c){ return c != null && c.length > 0 ? c.length : 1; }

		void Print(string what, AudioClip c){
			Host.Out.WriteLine(what + " " + (c ? c.name : "-") + " volume " + volume.ToString("0.00", CultureInfo.InvariantCulture));
		}

		public void Play(){
			Print("play", clip);
			until = loop ? double.MaxValue : Engine.time + Length(clip);
		}

		public void PlayOneShot(AudioClip clip){
			Print("oneshot", clip);
			until = Math.Max(until, Engine.time + Length(clip));
		}
	}

	// a clip plays for one second (50 frames)
	public class Animation : Behaviour
	{
		[NonSerialized] string playing;
		[NonSerialized] int until;

		public bool isPlaying { get { return Host.FrameCount < until; } }
		public bool IsPlaying(string name){ return isPlaying && playing == name; }
		public void CrossFade(string animation){
			playing = animation;
			until = Host.FrameCount + 50;
		}
	}

	public class Renderer : Component
	{
		Material[] mats = new Material[0];
		[NonSerialized] bool instanced;	// material/materials made this renderer's own copies

		public Material sharedMaterial {
			get { return mats.Length > 0 ? mats[0] : null; }
			set {
				if(mats.Length == 0) mats = new Material[1];
				mats[0] = value;
			}
		}

		public Material material {
			get {
				Own();
				if(mats.Length == 0) mats = new Material[1];
				if(mats[0] == null) mats[0] = new Material((Shader)null);
				return mats[0];
			}
			set { sharedMaterial = value; instanced = true; }
		}

		public Material[] materials {
			get { Own(); return (Material[])mats.Clone(); }
			set { mats = (Material[])(value ?? new Material[0]).Clone(); instanced = true; }
		}

		void Own(){
			if(instanced) return;
			instanced = true;
			mats = (Material[])mats.Clone();
			for(int i = 0; i < mats.Length; i++) if(mats[i] != null) mats[i] = new Material(mats[i]);
		}
	}

	public class MeshRenderer : Renderer {}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
	}

	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
		public Ray(Vector3 origin, Vector3 direction){
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	// looks down -y; screen right is +x and screen up is +z
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main {
			get {
				foreach(GameObject g in Engine.objects){
					if(g.destroyed || g.tag != "MainCamera" || !g.activeInHierarchy) continue;
					Camera c = g.GetComponent<Camera>();
					if(c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float Focal(){ return (float)(Screen.height / 2.0 / Math.Tan(fieldOfView * Math.PI / 360.0)); }

		public Vector3 WorldToScreenPoint(Vector3 position){
			// Unity projects through the camera's rotation and clipping planes. Here the rotation
			// is ignored and the camera always looks straight down, so only the position offset
			// and fieldOfView count.
			Vector3 d = position - transform.position;
			float depth = -d.y, f = Focal();
			if(Math.Abs(depth) < 1e-6f) depth = 1e-6f;
			return new Vector3(Screen.width / 2f + d.x * f / depth, Screen.height / 2f + d.z * f / depth, depth);
		}

		public Ray ScreenPointToRay(Vector3 position){
			float f = Focal();
			return new Ray(transform.position, new Vector3((position.x - Screen.width / 2f) / f, -1, (position.y - Screen.height / 2f) / f));
		}
	}

	public static class Physics
	{
		// the nearest active object with a Renderer within half its largest scale of the ray
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance){
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach(GameObject g in Engine.objects){
				// Unity's Raycast hits only colliders. Here any active object with a Renderer can
				// be hit, with or without a collider, and its shape is taken as a sphere around
				// its position.
				if(g.destroyed || !g.activeInHierarchy || g.GetComponent<Renderer>() == null) continue;
				Transform t = g.transform;
				float along = Vector3.Dot(t.position - ray.origin, ray.direction);
				if(along < 0 || along > maxDistance || (hit && along >= hitInfo.distance)) continue;
				Vector3 p = ray.origin + ray.direction * along;
				Vector3 s = t.localScale;
				float radius = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))) / 2;
				if((t.position - p).magnitude > radius) continue;
				hitInfo = new RaycastHit { transform = t, point = p, distance = along };
				hit = true;
			}
			return hit;
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1);
	}
}
