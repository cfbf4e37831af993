// A stand-in for the Unity engine: the Host API that drives it, the screen print, and Application, Time, Screen, Debug, PlayerPrefs, WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class Host
	{
		public static Action<string> SceneLoader;
		public static string[] SceneNames = new string[0];
		public static string SceneName = string.Empty;
		public static int FrameCount;
		public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage Language = DefaultLanguage();
		public static Vector3 Acceleration;
		public static TextWriter Out = Console.Out;

		static SystemLanguage DefaultLanguage(){
			foreach(string v in new[] { "LC_ALL", "LANG" })
				if((Environment.GetEnvironmentVariable(v) ?? "").StartsWith("ja")) return SystemLanguage.Japanese;
			return SystemLanguage.English;
		}

		public static void MakePrefab(GameObject go){ Engine.MakePrefab(go); }

		public static void RegisterPrefab(string path, Object prefab){
			GameObject go = prefab is Component c ? c.gameObject : prefab as GameObject;
			if(go != null) Engine.MakePrefab(go);
			Resources.registered[path] = prefab;
		}

		public static void Frame(){ Engine.Frame(); }

		public static void SetScreen(int width, int height){
			Screen.w = width;
			Screen.h = height;
		}

		// ---- input for the next frame ----
		public static void MouseDown(int button, float x, float y){ Input.Mouse(button, true, x, y); }
		public static void MouseUp(int button, float x, float y){ Input.Mouse(button, false, x, y); }
		public static void Touch(TouchPhase phase, float x, float y){ Input.SetTouch(phase, x, y); }
		public static void Key(KeyCode key){ Input.keys.Add(key); }
		public static void Type(string text){ GUI.typed = (GUI.typed ?? "") + text; }

		public static void Reset(){
			Engine.Reset();
			Resources.registered.Clear();
			Input.Clear();
			GUI.records.Clear();
			GUI.typed = null;
			FrameCount = 0;
			SceneName = string.Empty;
			Random.InitState(0);
		}

		// ---- paths ----

		static List<Transform> Roots(){
			List<Transform> r = new List<Transform>();
			foreach(GameObject g in Engine.objects) if(!g.destroyed && g.tr.parentT == null) r.Add(g.tr);
			return r;
		}

		static string Segment(Transform t, List<Transform> siblings){
			int k = 0;
			foreach(Transform s in siblings){
				if(s == t) break;
				if(s.name == t.name) k++;
			}
			return k == 0 ? t.name : t.name + "[" + k + "]";
		}

		public static GameObject FindPath(string path){
			List<Transform> level = Roots();
			Transform found = null;
			foreach(string seg in path.Split('/')){
				string n = seg;
				int k = 0, b = seg.LastIndexOf('[');
				if(b > 0 && seg.EndsWith("]") && int.TryParse(seg.Substring(b + 1, seg.Length - b - 2), out k)) n = seg.Substring(0, b);
				found = null;
				foreach(Transform t in level){
					if(t.name != n) continue;
					if(k-- == 0){
						found = t;
						break;
					}
				}
				if(found == null) return null;
				level = found.children;
			}
			return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
		}

		// ---- the screen print ----

		static string I(float f){ return ((int)Math.Round(f, MidpointRounding.AwayFromZero)).ToString(CultureInfo.InvariantCulture); }
		internal static string R(Rect r){ return I(r.x) + "," + I(r.y) + "," + I(r.width) + "," + I(r.height); }
		internal static string Q(string s){ return "\"" + (s ?? "").Replace("\r", "\\r").Replace("\n", "\\n") + "\""; }
		static string N(Object o){ return o ? o.name : "-"; }

		public static string ScreenPrint(){
			StringBuilder sb = new StringBuilder();
			sb.Append("scene " + SceneName + " frame " + FrameCount + " screen " + Screen.width + "x" + Screen.height + "\n");
			foreach(GUI.Rec r in GUI.records) sb.Append("gui " + r.kind + " " + R(r.rect) + " " + Q(r.text) + "\n");
			List<string>[] parts = new List<string>[7];
			for(int i = 0; i < parts.Length; i++) parts[i] = new List<string>();
			Camera cam = Camera.main;
			List<Transform> roots = Roots();
			foreach(Transform t in roots) Walk(t, Segment(t, roots), parts, cam);
			foreach(List<string> p in parts) foreach(string l in p) sb.Append(l + "\n");
			return sb.ToString();
		}

		static void Walk(Transform t, string path, List<string>[] parts, Camera cam){
			GameObject g = t.gameObject;
			if(!g.activeInHierarchy) return;
			foreach(Component c in g.comps){
				if(c is Behaviour b && !b.enabled) continue;
				if(c is UI.Text tx) parts[0].Add("text " + path + " " + Q(tx.text));
				else if(c is UI.Image im) parts[1].Add("image " + path + " " + N(im.sprite));
				else if(c is UI.Button) parts[2].Add("button " + path);
				else if(c is UI.Toggle tg) parts[3].Add("toggle " + path + (tg.isOn ? " on" : " off"));
				else if(c is UI.Slider sl) parts[4].Add("slider " + path + " " + sl.value.ToString("0.00", CultureInfo.InvariantCulture));
				else if(c is GUITexture gt) parts[5].Add("guitexture " + path + " " + N(gt.texture) + " " + R(gt.pixelInset));
				else if(c is Renderer rd){
					Material m = rd.sharedMaterial;
					string at = "-";
					if(cam != null){
						Vector3 s = cam.WorldToScreenPoint(t.position);
						at = I(s.x) + "," + I(Screen.height - s.y);
					}
					parts[6].Add("object " + path + " " + N(m != null ? m.mainTexture : null) + " " + at);
				}
			}
			foreach(Transform ch in t.children) Walk(ch, path + "/" + Segment(ch, t.children), parts, cam);
		}
	}

	public static class Application
	{
		static string data;

		public static RuntimePlatform platform { get { return Host.Platform; } }
		public static SystemLanguage systemLanguage { get { return Host.Language; } }
		/// <summary>
		/// Unity hands the URL to the system to open. Here it is only written to Host.Out.
		/// </summary>
		public static void OpenURL(string url){ Host.Out.WriteLine("open " + url); }
		public static void LoadLevel(string name){ Engine.LoadLevel(name); }
		public static void LoadLevel(int index){ Engine.LoadLevel(Host.SceneNames[index]); }

		/// <summary>
		/// In a Unity player this is the game's data folder. Here it is the executable's folder if
		/// that holds a Resources folder. Otherwise the search goes up the parent folders for a src
		/// folder holding Resources, then for any src folder, and falls back to the executable's
		/// folder. The result is cached after the first call.
		/// </summary>
		public static string dataPath {
			get {
				if(data != null) return data;
				string b = AppContext.BaseDirectory.TrimEnd('/', '\\');
				data = b;
				if(Directory.Exists(Path.Combine(b, "Resources"))) return data;
				for(int pass = 0; pass < 2; pass++)
					for(DirectoryInfo d = new DirectoryInfo(b); d != null; d = d.Parent){
						string s = Path.Combine(d.FullName, "src");
						if(Directory.Exists(pass == 0 ? Path.Combine(s, "Resources") : s)) return data = s;
					}
				return data;
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// Unity measures the real time between frames. Here every frame lasts a fixed 0.02 seconds
		/// times timeScale; at timeScale 0.5 that gives 0.01.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
		public static float time { get { return (float)Engine.time; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Unity reports the real screen or window size. Here it is 720 by 1280 until
		/// Host.SetScreen changes it.
		/// </summary>
		internal static int w = 720, h = 1280;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
	}

	public static class Debug
	{
		// to the player log named by UNITY_LOG, else dropped
		public static void Log(object message){
			string f = Environment.GetEnvironmentVariable("UNITY_LOG");
			if(string.IsNullOrEmpty(f)) return;
			try {
				File.AppendAllText(f, (message == null ? "Null" : message.ToString()) + "\n");
			} catch(IOException){
			}
		}
	}

	public static class PlayerPrefs
	{
		internal class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store s = Load();

		static string FileName(){ return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); }

		static Store Load(){
			string f = FileName();
			if(!string.IsNullOrEmpty(f) && File.Exists(f)){
				try {
					return JsonSerializer.Deserialize<Store>(File.ReadAllText(f)) ?? new Store();
				} catch(JsonException){
				}
			}
			return new Store();
		}

		public static void Save(){
			string f = FileName();
			if(string.IsNullOrEmpty(f)) return;
			JsonSerializerOptions o = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
			File.WriteAllText(f, JsonSerializer.Serialize(s, o));
		}

		public static int GetInt(string key){ return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue){ int v; return s.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key){ return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue){ float v; return s.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key){ return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue){ string v; return s.strings.TryGetValue(key, out v) ? v : defaultValue; }

		public static void SetInt(string key, int value){ DeleteKey(key); s.ints[key] = value; }
		public static void SetFloat(string key, float value){ DeleteKey(key); s.floats[key] = value; }
		public static void SetString(string key, string value){ DeleteKey(key); s.strings[key] = value ?? string.Empty; }

		public static bool HasKey(string key){ return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key); }
		public static void DeleteKey(string key){ s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key); }
		public static void DeleteAll(){ s = new Store(); }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		// a blocking GET; scheme, host and port come from GAME_SERVER when set; an error status
		// keeps its body, as the engine does
		public WWW(string url){
			bytes = new byte[0];
			try {
				using(HttpResponseMessage r = client.GetAsync(Rewrite(url)).GetAwaiter().GetResult()){
					bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if(!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			} catch(Exception e){
				error = e.Message;
			}
		}

		static string Rewrite(string url){
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			int i = url.IndexOf("://", StringComparison.Ordinal);
			if(string.IsNullOrEmpty(server) || i < 0) return url;
			int j = url.IndexOfAny(new[] { '/', '?', '#' }, i + 3);
			string rest = j < 0 ? "/" : url.Substring(j);
			return server.TrimEnd('/') + (rest[0] == '/' ? "" : "/") + rest;
		}

		public byte[] bytes { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Unity's WWW downloads in the background, and isDone stays false until the download ends.
		/// Here the request completes inside the constructor, so isDone is always true.
		/// </summary>
		public bool isDone { get { return true; } }
		public string error { get; private set; }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Unity's SceneManager has members such as LoadScene. This one has none, so scenes change only
	/// through Application.LoadLevel.
	/// </summary>
	public static class SceneManager {}
}
