// A stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A destroyed flag makes the equality and bool operators treat an object as null. A GameObject
	/// joins the engine's object list when constructed and holds its components with its Transform
	/// first. Transforms link parent and children directly, and adding a RectTransform puts it in
	/// the old Transform's place in both lists.
	/// </summary>
	public class Object
	{
		[NonSerialized] internal string objName = string.Empty;
		[NonSerialized] internal bool destroyed;

		public string name {
			get { return Holder().objName; }
			set { Holder().objName = value ?? string.Empty; }
		}

		internal virtual Object Holder(){ return this; }

		static bool Dead(Object o){ return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b){
			bool da = Dead(a), db = Dead(b);
			if(da || db) return da && db;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b){ return !(a == b); }
		public static implicit operator bool(Object o){ return !Dead(o); }
		public override bool Equals(object o){ return o is Object u ? this == u : (o == null && destroyed); }
		public override int GetHashCode(){ return base.GetHashCode(); }
		public override string ToString(){ return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original){ return Engine.Instantiate(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			Object o = Engine.Instantiate(original);
			Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
			// Position and rotation are set only after the clone's Awake has run, so Awake sees
			// the original's placement; Unity places the clone before Awake.
			if(t != null){
				t.position = position;
				t.rotation = rotation;
			}
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }

		public static void Destroy(Object obj, float t = 0){
			if(!Dead(obj)) Engine.pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Engine.time + t));
		}

		public static void DontDestroyOnLoad(Object target){
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if(go) go.transform.Root().gameObject.dontDestroy = true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject {
			// No Awake or OnEnable is sent here, unlike Unity's CreateInstance.
			return (T)Activator.CreateInstance(typeof(T), true);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool active = true, dontDestroy, prefab;
		string mTag = "Untagged";

		public GameObject() : this("New Game Object"){}
		public GameObject(string name) : this(name, new Type[0]){}
		public GameObject(string name, params Type[] components){
			objName = name ?? string.Empty;
			tr = new Transform();
			Attach(tr);
			Engine.objects.Add(this);
			foreach(Type t in components) AddRaw(t);
			Engine.WakeOne(this);
		}

		// a bare object for cloning, not yet in the scene
		internal GameObject(bool bare){ tr = new Transform(); Attach(tr); }

		internal void Attach(Component c){
			c.go = this;
			comps.Add(c);
		}

		internal Component AddRaw(Type t){
			Component c = (Component)Activator.CreateInstance(t, true);
			if(c is Transform nt){
				// a RectTransform takes the Transform's place
				Transform old = tr;
				nt.position = old.position;
				nt.rotation = old.rotation;
				nt.localScale = old.localScale;
				nt.parentT = old.parentT;
				nt.children = old.children;
				foreach(Transform ch in nt.children) ch.parentT = nt;
				if(old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = nt;
				nt.go = this;
				comps[comps.IndexOf(old)] = nt;
				tr = nt;
				old.destroyed = true;
				return nt;
			}
			Attach(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType){
			Component c = AddRaw(componentType);
			if(Engine.CanWake(this)) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>(){
			foreach(Component c in comps) if(!c.destroyed && c is T t) return t;
			return default(T);
		}

		public T GetComponentInChildren<T>(){
			if(!activeInHierarchy) return default(T);
			foreach(Component c in comps) if(!c.destroyed && c is T t) return t;
			foreach(Transform ch in tr.children){
				T r = ch.gameObject.GetComponentInChildren<T>();
				if(r != null) return r;
			}
			return default(T);
		}

		public Transform transform { get { return tr; } }
		public string tag { get { return mTag; } set { mTag = value; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy); } }

		public void SetActive(bool value){
			if(active == value) return;
			active = value;
			Engine.Activated(this);
		}

		public void SetActiveRecursively(bool state){
			foreach(GameObject g in Engine.Tree(this)) g.active = state;
			Engine.Activated(this);
		}

		public static GameObject Find(string name){
			foreach(GameObject g in Engine.objects) if(!g.destroyed && g.objName == name && g.activeInHierarchy) return g;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag){
			List<GameObject> r = new List<GameObject>();
			foreach(GameObject g in Engine.objects) if(!g.destroyed && g.mTag == tag && g.activeInHierarchy) r.Add(g);
			return r.ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool awoken, started;

		internal override Object Holder(){ return go != null ? (Object)go : this; }

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go != null ? go.tr : null; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>(){ return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>(){ return go.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine){ return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName){
			object r = Engine.Call(this, methodName);
			return r is IEnumerator e ? Engine.StartCoroutine(this, e, methodName) : null;
		}

		public static void print(object message){ Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; } = Quaternion.identity;

		internal Transform Root(){ return parentT == null ? this : parentT.Root(); }

		public void SetParent(Transform p){ SetParent(p, true); }
		/// <summary>
		/// worldPositionStays is ignored, and position is stored as given, so it does not follow
		/// the parent as a Unity child's world position does.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays){
			if(parentT != null) parentT.children.Remove(this);
			parentT = p;
			if(p != null) p.children.Add(this);
			if(Engine.CanWake(go)) Engine.WakeTree(go);
		}

		public void Translate(float x, float y, float z){ position += rotation * new Vector3(x, y, z); }
		public void Rotate(Vector3 eulers){ rotation = rotation * Quaternion.Euler(eulers); }
		public Vector3 TransformPoint(Vector3 p){
			return position + rotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
		}

		public IEnumerator GetEnumerator(){ return children.ToArray().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
		public Vector2 anchoredPosition { get; set; }
	}
}
