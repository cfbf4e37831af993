// A stand-in for the Unity engine: the player loop, messages, Awake rules, coroutines, destruction, loading and Instantiate cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>
	/// Runs a Unity-like player loop over shared static state. Frame advances time, sends pending
	/// Starts, the update and GUI phases, runs coroutines and due destroys, then clears one frame
	/// of input. Messages are found by reflection and cached per type, and Awake, destruction,
	/// loading and cloning walk the same object list and child trees.
	/// </summary>
	public class YieldInstruction {}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator it;
		internal string method;
		internal object wait;
		internal double resumeAt;
		internal int yieldFrame;
		internal bool done;
		internal Coroutine waiter;
	}

	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();	// scene objects in creation order
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		internal static bool loading;
		internal static double time, realtime;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// ---- messages ----

		static MethodInfo Find(Type type, string name){
			MethodInfo m;
			if(methods.TryGetValue((type, name), out m)) return m;
			for(Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, All, null, Type.EmptyTypes, null);
			methods[(type, name)] = m;
			return m;
		}

		internal static object Call(Component c, string name){
			MethodInfo m = Find(c.GetType(), name);
			if(m == null) return null;
			try {
				return m.Invoke(c, null);
			} catch(TargetInvocationException e){
				Report(c, name, e.InnerException ?? e);
			}
			return null;
		}

		static void Report(Component c, string method, Exception e){
			Host.Out.WriteLine("exception: " + c.GetType().Name + "." + method + ": " + e.Message);
		}

		// ---- Awake ----

		internal static bool CanWake(GameObject g){
			return !loading && g != null && !g.prefab && !g.destroyed && g.activeInHierarchy;
		}

		internal static void Wake(Component c){
			if(c.awoken || c.destroyed) return;
			c.awoken = true;
			if(c is MonoBehaviour) Call(c, "Awake");
		}

		internal static void WakeOne(GameObject g){
			foreach(Component c in g.comps.ToArray()) if(CanWake(g)) Wake(c);
		}

		internal static void WakeTree(GameObject g){
			if(!CanWake(g)) return;
			WakeOne(g);
			foreach(Transform t in g.tr.children.ToArray()) WakeTree(t.gameObject);
		}

		/// <summary>
		/// Activation sends only Awake, which Unity also does, but Unity also sends OnEnable and,
		/// on deactivation, OnDisable, and nothing here sends either.
		/// </summary>
		internal static void Activated(GameObject g){
			if(g.activeInHierarchy) WakeTree(g);
			else foreach(Coroutine c in coroutines) if(!c.owner.go.activeInHierarchy) c.done = true;
		}

		internal static List<GameObject> Tree(GameObject g){
			List<GameObject> r = new List<GameObject>();
			Collect(g, r);
			return r;
		}

		static void Collect(GameObject g, List<GameObject> r){
			r.Add(g);
			foreach(Transform t in g.tr.children) Collect(t.gameObject, r);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator it, string method){
			Coroutine co = new Coroutine { owner = owner, it = it, method = method ?? IteratorName(it) };
			// Unity logs an error when a coroutine is started on an inactive object; here a
			// finished coroutine is returned silently.
			if(it == null || owner.go == null || !owner.go.activeInHierarchy){
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static string IteratorName(IEnumerator it){
			string n = it == null ? "" : it.GetType().Name;
			int a = n.IndexOf('<'), b = n.IndexOf('>');
			return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
		}

		static void Step(Coroutine co){
			if(co.done) return;
			if(!co.owner || !co.owner.go.activeInHierarchy){
				co.done = true;
				return;
			}
			bool more;
			try {
				more = co.it.MoveNext();
			} catch(Exception e){
				Report(co.owner, co.method, e);
				more = false;
			}
			if(!more){
				co.done = true;
				Coroutine w = co.waiter;
				co.waiter = null;
				if(w != null && w.wait == co) Step(w);
				return;
			}
			object y = co.it.Current;
			co.wait = y;
			co.yieldFrame = Host.FrameCount;
			if(y is WaitForSeconds s) co.resumeAt = time + s.seconds;
			else if(y is IEnumerator nested) co.wait = y = StartCoroutine(co.owner, nested, null);
			if(y is Coroutine inner && !inner.done) inner.waiter = co;
		}

		static bool Ready(Coroutine co, bool endOfFrame){
			object w = co.wait;
			if(w is WaitForEndOfFrame) return endOfFrame;
			if(endOfFrame || co.yieldFrame >= Host.FrameCount) return false;
			if(w is WaitForSeconds) return time >= co.resumeAt - 1e-6;
			if(w is Coroutine c) return c.done;
			return true;	// null, WWW (done at once), anything else
		}

		static void RunCoroutines(bool endOfFrame){
			foreach(Coroutine co in coroutines.ToArray()) if(!co.done && Ready(co, endOfFrame)) Step(co);
		}

		// ---- player loop ----

		static List<MonoBehaviour> Live(){
			List<MonoBehaviour> r = new List<MonoBehaviour>();
			foreach(GameObject g in objects.ToArray())
				if(!g.destroyed && g.activeInHierarchy)
					foreach(Component c in g.comps) if(c is MonoBehaviour m && m.enabled && !m.destroyed) r.Add(m);
			return r;
		}

		static bool Alive(MonoBehaviour m){ return !m.destroyed && m.enabled && m.go.activeInHierarchy; }

		static void Phase(string name){
			foreach(MonoBehaviour m in Live()){
				if(!m.started || !Alive(m)) continue;
				if(name == "OnGUI") GUI.BeginCall();
				Call(m, name);
			}
		}

		internal static void Frame(){
			// Game time steps a fixed 0.02 seconds times Time.timeScale each frame, where Unity
			// uses the measured frame duration.
			time += 0.02 * Time.timeScale;
			realtime += 0.02;
			// objects made by a Start get theirs in the same frame
			for(int pass = 0, any = 1; any > 0 && pass < 100; pass++){
				any = 0;
				foreach(MonoBehaviour m in Live()){
					if(m.started || !m.awoken || !Alive(m)) continue;
					m.started = true;
					any++;
					if(Call(m, "Start") is IEnumerator e) StartCoroutine(m, e, "Start");
				}
			}
			// FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times
			// to keep its fixed timestep.
			Phase("FixedUpdate");
			Phase("Update");
			RunCoroutines(false);
			Phase("LateUpdate");
			GUI.records.Clear();
			// OnGUI is sent once per frame, while Unity sends it once per GUI event, so several
			// times per frame.
			Phase("OnGUI");
			RunCoroutines(true);
			for(int guard = 0; guard < 10 && DestroyDue(); guard++){}
			coroutines.RemoveAll(c => c.done);
			Input.EndFrame();
			Host.FrameCount++;
		}

		// ---- destruction ----

		static bool DestroyDue(){
			List<Object> due = new List<Object>();
			pendingDestroy.RemoveAll(p => {
				if(p.Value > time + 1e-6) return false;
				due.Add(p.Key);
				return true;
			});
			foreach(Object o in due) DestroyNow(o, true);
			return due.Count > 0;
		}

		internal static void DestroyNow(Object o, bool callbacks){
			if(!o) return;
			if(o is GameObject g){
				List<GameObject> tree = Tree(g);
				if(callbacks)
					foreach(GameObject x in tree)
						foreach(Component c in x.comps.ToArray()) if(c.awoken && !c.destroyed && c is MonoBehaviour) Call(c, "OnDestroy");
				foreach(GameObject x in tree){
					x.destroyed = true;
					foreach(Component c in x.comps) c.destroyed = true;
				}
				if(g.tr.parentT != null) g.tr.parentT.children.Remove(g.tr);
				objects.RemoveAll(x => x.destroyed);
			}else if(o is Component c && !(c is Transform)){
				if(callbacks && c.awoken && c is MonoBehaviour) Call(c, "OnDestroy");
				c.destroyed = true;
				c.go.comps.Remove(c);
			}else if(!(o is Component)){
				o.destroyed = true;
			}
			foreach(Coroutine co in coroutines) if(co.owner.destroyed) co.done = true;
		}

		internal static void LoadLevel(string name){
			foreach(GameObject g in objects.ToArray())
				if(!g.destroyed && g.tr.parentT == null && !g.dontDestroy) DestroyNow(g, true);
			Host.SceneName = name;
			loading = true;
			try {
				if(Host.SceneLoader != null) Host.SceneLoader(name);
			} finally {
				loading = false;
			}
			foreach(GameObject g in objects.ToArray()) if(CanWake(g)) WakeOne(g);
		}

		internal static void MakePrefab(GameObject go){
			Transform p = go.tr.parentT;
			if(p != null && !p.gameObject.prefab){
				p.children.Remove(go.tr);
				go.tr.parentT = null;
			}
			foreach(GameObject x in Tree(go)) x.prefab = true;
			objects.RemoveAll(x => x.prefab);
			foreach(Coroutine co in coroutines) if(co.owner.go.prefab) co.done = true;
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original){
			if(!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
			if(src == null){
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, null, map);
			root.objName = src.objName + "(Clone)";
			foreach(KeyValuePair<Object, Object> kv in map)
				if(kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
			objects.AddRange(Tree(root));
			WakeTree(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map){
			GameObject g = new GameObject(true);
			g.objName = src.objName;
			g.active = src.active;
			g.tag = src.tag;
			Transform st = src.tr;
			if(st.GetType() != typeof(Transform)) g.AddRaw(st.GetType());
			Transform t = g.tr;
			t.position = st.position;
			t.rotation = st.rotation;
			t.localScale = st.localScale;
			if(st is RectTransform sr){
				((RectTransform)t).sizeDelta = sr.sizeDelta;
				((RectTransform)t).anchoredPosition = sr.anchoredPosition;
			}
			t.parentT = parent;
			if(parent != null) parent.children.Add(t);
			map[src] = g;
			map[st] = t;
			foreach(Component c in src.comps){
				if(c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
			}
			foreach(Transform ch in st.children) CloneTree(ch.gameObject, t, map);
			return g;
		}

		/// <summary>
		/// Every field is copied, private ones included, unless it is marked NonSerialized; Unity
		/// copies only serialized fields, so a private field without SerializeField keeps its
		/// default in a Unity clone but is carried over here.
		/// </summary>
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map){
			for(Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(All))
					if(!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map){
			if(v is Object o){
				Object n;
				return map.TryGetValue(o, out n) ? n : o;
			}
			if(v is UnityEventBase e) return e.Clone(x => (Object)Remap(x, map));
			if(v is Array a && a.Rank == 1){
				Array c = (Array)a.Clone();
				if(!a.GetType().GetElementType().IsValueType)
					for(int i = 0; i < c.Length; i++) c.SetValue(Remap(a.GetValue(i), map), i);
				return c;
			}
			if(v is IList l && v.GetType().GetConstructor(Type.EmptyTypes) != null){
				IList c = (IList)Activator.CreateInstance(v.GetType());
				foreach(object x in l) c.Add(Remap(x, map));
				return c;
			}
			return v;
		}

		internal static void Reset(){
			foreach(GameObject g in objects.ToArray()) DestroyNow(g, false);
			objects.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			loading = false;
			time = realtime = 0;
			Time.timeScale = 1;
		}
	}
}
