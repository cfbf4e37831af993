// A stand-in for the Unity engine: assets (textures, sprites, text, audio clips, fonts, materials) and Resources loading.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height){ w = width; h = height; }

		// reads the size from the PNG header
		public bool LoadImage(byte[] data){
			// Unity's LoadImage also takes JPG data and decodes the pixels. Here only data whose
			// bytes 1 to 3 read PNG is accepted, and only the size is read: the big-endian width
			// and height of the IHDR chunk at offsets 16 and 20.
			if(data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public class Sprite : Object
	{
		internal Sprite(){}
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot){
			Sprite s = new Sprite { texture = texture };
			if(texture) s.name = texture.name;
			return s;
		}
	}

	public class TextAsset : Object
	{
		string t = string.Empty;
		public TextAsset(){}
		public TextAsset(string text){ t = text ?? string.Empty; }
		public string text { get { return t; } }
	}

	public class AudioClip : Object
	{
		internal AudioClip(){}
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream){
			AudioClip c = new AudioClip { length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
			c.name = name;
			return c;
		}

		// the duration from a WAV header: data size / byte rate
		internal static AudioClip FromWav(byte[] b){
			AudioClip c = new AudioClip();
			int rate = 0;
			for(int i = 12; i + 8 <= b.Length;){
				string id = System.Text.Encoding.ASCII.GetString(b, i, 4);
				int size = BitConverter.ToInt32(b, i + 4);
				if(size < 0) break;
				if(id == "fmt " && i + 16 <= b.Length) rate = BitConverter.ToInt32(b, i + 16);
				if(id == "data"){
					if(rate > 0) c.length = (float)size / rate;
					break;
				}
				i += 8 + size + (size & 1);
			}
			return c;
		}
	}

	public class Font : Object
	{
		public Font(){}
	}

	public class Shader : Object
	{
		internal Shader(){}
		/// <summary>
		/// Unity's Find gives null for a shader name it cannot find. Here every name, even an
		/// unknown one or null, gives a new Shader carrying that name.
		/// </summary>
		public static Shader Find(string name){
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;

		public Material(Shader shader){ this.shader = shader; }
		public Material(Material source){
			shader = source.shader;
			mainTexture = source.mainTexture;
			color = source.color;
			name = source.name;
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path){
			Object o;
			return registered.TryGetValue(path, out o) ? o : FromFile(path, false);
		}

		public static T Load<T>(string path) where T : Object {
			Object o;
			if(!registered.TryGetValue(path, out o)) return FromFile(path, typeof(T) == typeof(Sprite)) as T;
			if(o is GameObject g && typeof(Component).IsAssignableFrom(typeof(T))) return g.GetComponent<T>();
			if(o is Component c && typeof(T) == typeof(GameObject)) return c.gameObject as T;
			return o as T;
		}

		// a file under dataPath/Resources: .txt, .png or .wav
		static Object FromFile(string path, bool sprite){
			string key = (sprite ? "sprite:" : "") + path;
			Object o;
			if(cache.TryGetValue(key, out o)) return o;
			string b = Path.Combine(Application.dataPath, "Resources", path);
			if(File.Exists(b + ".txt")){
				o = new TextAsset(File.ReadAllText(b + ".txt"));
			}else if(File.Exists(b + ".png")){
				Texture2D t = new Texture2D(0, 0);
				t.LoadImage(Head(b + ".png"));
				t.name = Path.GetFileName(path);
				o = sprite ? Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f)) : t;
			}else if(File.Exists(b + ".wav")){
				o = AudioClip.FromWav(Head(b + ".wav"));
			}
			if(o != null) o.name = Path.GetFileName(path);
			cache[key] = o;
			return o;
		}

		static byte[] Head(string file){
			using(FileStream f = File.OpenRead(file)){
				byte[] b = new byte[Math.Min(f.Length, 4096)];
				int n = 0, r;
				while(n < b.Length && (r = f.Read(b, n, b.Length - n)) > 0) n += r;
				return b;
			}
		}
	}
}
