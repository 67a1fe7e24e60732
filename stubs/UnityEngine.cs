// Stand-in for the Unity engine: only the members the game calls; nothing is drawn and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		public static Object Instantiate(Object original){ return ((GameObject)original).clone(original.name+"(Clone)"); }
		/// <summary>
		/// This stub ignores position and rotation, while Unity places the copy at them.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){ return Instantiate(original); }
		/// <summary>
		/// With t of 0 the object leaves the list at once here, while Unity destroys it only after
		/// the current frame's Update.
		/// </summary>
		public static void Destroy(Object obj, float t=0){
			if(t>0) PlayerLoop.start(null, later((GameObject)obj, t));
			else ((GameObject)obj).destroy();
		}
		static IEnumerator later(GameObject obj, float t){
			yield return new WaitForSeconds(t);
			obj.destroy();
		}
		/// <summary>
		/// This stub searches inactive objects too, while Unity's FindObjectOfType skips them by
		/// default.
		/// </summary>
		public static T FindObjectOfType<T>() where T:Component { return GameObject.scene.Select(g=>g.GetComponent<T>()).FirstOrDefault(c=>c!=null); }
	}

	public class GameObject : Object {
		internal static List<GameObject> scene=new List<GameObject>();
		internal List<Component> components=new List<Component>();
		public bool activeSelf{ get; private set; }=true;
		public GameObject(string name){ this.name=name; scene.Add(this); AddComponent<RectTransform>(); }
		public Transform transform => GetComponent<Transform>();
		internal bool activeInHierarchy => activeSelf && (transform.parent==null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value){ activeSelf=value; }
		public T GetComponent<T>(){ return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T:Component, new(){ var c=new T{gameObject=this}; components.Add(c); return c; }
		public static GameObject Find(string name){ return scene.FirstOrDefault(g=>g.name==name && g.activeInHierarchy); }
		internal GameObject clone(string name){
			var copy=(GameObject)MemberwiseClone();
			copy.name=name;
			copy.components=components.Select(c=>c.clone(copy)).ToList();
			scene.Add(copy);
			foreach(var child in transform.children) child.gameObject.clone(child.gameObject.name).transform.SetParent(copy.transform);
			return copy;
		}
		internal void destroy(){ transform.SetParent(null); remove(); }
		void remove(){ destroyed=true; scene.Remove(this); foreach(var child in transform.children) child.gameObject.remove(); }
	}

	public class Component : Object {
		public GameObject gameObject{ get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>(){ return gameObject.GetComponent<T>(); }
		internal virtual Component clone(GameObject owner){ var c=(Component)MemberwiseClone(); c.gameObject=owner; return c; }
	}
	public class Behaviour : Component { public bool enabled=true; }
	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// This stub returns nothing, while Unity returns a Coroutine that StopCoroutine can take.
		/// </summary>
		public void StartCoroutine(IEnumerator routine){ PlayerLoop.start(this, routine); }
	}

	public class Transform : Component {
		internal List<Transform> children=new List<Transform>();
		public Vector3 localPosition, localScale=Vector3.one, localEulerAngles;
		public Transform parent{ get; private set; }
		public int childCount => children.Count;
		public Transform GetChild(int index){ return children[index]; }
		/// <summary>
		/// localPosition is kept unchanged here, while Unity's SetParent keeps the world position
		/// by default and changes the local one.
		/// </summary>
		public void SetParent(Transform p){ parent?.children.Remove(this); parent=p; p?.children.Add(this); }
		public void Rotate(Vector3 angles){ localEulerAngles+=angles; }
		internal override Component clone(GameObject owner){ var t=(Transform)base.clone(owner); t.children=new List<Transform>(); t.parent=null; return t; }
	}
	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Rect rect => new Rect{width=sizeDelta.x, height=sizeDelta.y};
	}
	public struct Rect { public float width, height; }

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x=x; this.y=y; }
		public float magnitude => (float)Math.Sqrt(x*x+y*y);
		public static Vector2 operator -(Vector2 a, Vector2 b){ return new Vector2(a.x-b.x, a.y-b.y); }
		public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x, v.y, 0); }
	}
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x=x; this.y=y; this.z=z; }
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x+b.x, a.y+b.y, a.z+b.z); }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta){
			var d=new Vector3(target.x-current.x, target.y-current.y, target.z-current.z);
			float m=(float)Math.Sqrt(d.x*d.x+d.y*d.y+d.z*d.z);
			if(m<=maxDistanceDelta) return target;
			float k=maxDistanceDelta/m;
			return current+new Vector3(d.x*k, d.y*k, d.z*k);
		}
	}
	public struct Quaternion { public static Quaternion identity => new Quaternion(); }
	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a){ this.r=r; this.g=g; this.b=b; this.a=a; }
	}
	public static class Mathf {
		/// <summary>
		/// Math.Clamp throws when min exceeds max, while Unity's Mathf.Clamp returns a value
		/// without throwing.
		/// </summary>
		public static float Clamp(float value, float min, float max){ return Math.Clamp(value, min, max); }
		public static float Abs(float f){ return Math.Abs(f); }
	}
	public static class Random {
		static System.Random random=new System.Random();
		public static int Range(int min, int max){ return random.Next(min, max); }
	}
	public static class Time { public static float deltaTime; }
	public static class Application { public static int targetFrameRate=-1; }
	public enum KeyCode { Escape }
	public struct Touch { public Vector2 position, deltaPosition; }
	// Ввод текущего кадра задаёт хост; кадр его сбрасывает.
	public static class Input {
		public static Touch[] touches=new Touch[0];
		public static List<KeyCode> keysDown=new List<KeyCode>();
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index){ return touches[index]; }
		public static bool GetKeyDown(KeyCode key){ return keysDown.Contains(key); }
	}
	public class TextAsset : Object { public string text; }
	public class Sprite : Object {}
	public class AudioClip : Object {}
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;
		bool paused;
		public List<AudioClip> oneShots=new List<AudioClip>();
		public void Play(){ isPlaying=true; }
		public void Stop(){ isPlaying=paused=false; }
		public void Pause(){ paused=isPlaying; isPlaying=false; }
		public void UnPause(){ isPlaying|=paused; paused=false; }
		/// <summary>
		/// This stub ignores volumeScale and only records the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale){ oneShots.Add(clip); }
	}
	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds){ this.seconds=seconds; }
	}

	// Resources/ рядом со сборкой: текст даёт TextAsset, картинка — Sprite.
	public static class Resources {
		public static Object Load(string path){
			var file=Path.Combine(AppContext.BaseDirectory, "Resources", path);
			var dir=Path.GetDirectoryName(file);
			var found=Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(file)+".*").FirstOrDefault() : null;
			if(found==null) return null;
			var name=Path.GetFileNameWithoutExtension(found);
			if(found.EndsWith(".png")) return new Sprite{name=name};
			return new TextAsset{name=name, text=File.ReadAllText(found)};
		}
		public static T Load<T>(string path) where T:Object { return Load(path) as T; }
	}

	// Строки key=value в файле PlayerPrefs.txt рабочей папки.
	public static class PlayerPrefs {
		const string file="PlayerPrefs.txt";
		static Dictionary<string, string> prefs;
		static Dictionary<string, string> all => prefs??=File.Exists(file) ? File.ReadAllLines(file).Select(l=>l.Split('=', 2)).Where(p=>p.Length==2).ToDictionary(p=>p[0], p=>p[1]) : new Dictionary<string, string>();
		public static int GetInt(string key, int defaultValue=0){ return all.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue; }
		public static string GetString(string key, string defaultValue=""){ return all.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value){ SetString(key, value.ToString()); }
		/// <summary>
		/// This stub writes the whole file on every set, while Unity writes PlayerPrefs to disk on
		/// Save or on quit.
		/// </summary>
		public static void SetString(string key, string value){ all[key]=value; save(); }
		public static void DeleteAll(){ all.Clear(); save(); }
		static void save(){ File.WriteAllLines(file, all.Select(p=>p.Key+"="+p.Value)); }
	}

	// Кадр движка: хост вызывает Frame() каждый кадр.
	public static class PlayerLoop {
		class Routine { public MonoBehaviour owner; public IEnumerator routine; public float wait; }
		static List<Routine> routines=new List<Routine>();
		static HashSet<MonoBehaviour> started=new HashSet<MonoBehaviour>();
		internal static void start(MonoBehaviour owner, IEnumerator routine){
			var r=new Routine{owner=owner, routine=routine};
			if(step(r)) routines.Add(r);
		}
		static bool step(Routine r){
			if(!r.routine.MoveNext()) return false;
			r.wait=(r.routine.Current as WaitForSeconds)?.seconds ?? 0;
			return true;
		}
		public static void Frame(){
			foreach(var b in behaviours()) if(started.Add(b)) call(b, "Start");
			Time.deltaTime=1f/Application.targetFrameRate;
			foreach(var b in behaviours()) call(b, "Update");
			foreach(var r in routines.ToList()){
				if(r.owner!=null && r.owner.gameObject.destroyed) routines.Remove(r);
				else if((r.wait-=Time.deltaTime)<=0 && !step(r)) routines.Remove(r);
			}
			Input.touches=new Touch[0];
			Input.keysDown.Clear();
		}
		static List<MonoBehaviour> behaviours(){ return GameObject.scene.Where(g=>g.activeInHierarchy).SelectMany(g=>g.components.OfType<MonoBehaviour>()).Where(b=>b.enabled).ToList(); }
		static void call(MonoBehaviour b, string method){ b.GetType().GetMethod(method, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic)?.Invoke(b, null); }
		internal static void clear(){ routines.Clear(); started.Clear(); }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static string loading; // Сцена, которую должен загрузить хост.
		/// <summary>
		/// Objects are marked destroyed and coroutines are dropped at once here, and nothing loads.
		/// Unity finishes the load in a later frame.
		/// </summary>
		public static void LoadScene(string sceneName){
			foreach(var g in GameObject.scene) g.destroyed=true;
			GameObject.scene.Clear();
			PlayerLoop.clear();
			loading=sceneName;
		}
	}
}
