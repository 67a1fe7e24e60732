// Does Unity's part for the Level scene: builds it, runs its frames, takes typed taps and button presses, prints the screen.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the built scene in canvas and level. command and screen read these fields, and every load
/// replaces them with new objects.
/// </summary>
public static class Example {
	public static GameObject canvas;
	public static Level level;

	/// <summary>
	/// LoadScene only records the scene name, and load builds it. The loop ends at end of input or
	/// when load refuses a requested scene.
	/// </summary>
	static void Main(){
		SceneManager.LoadScene("Level");
		load();
		Console.Write(screen());
		string line;
		while((line=Console.ReadLine())!=null && command(line)) Console.Write(screen());
	}

	// Загрузка запрошенной сцены: Level строится заново и стартует, других сцен в проекте нет.
	public static bool load(){
		// The pending name is taken and cleared, so each request is built once. No request returns
		// true, which lets commands that stay in the same scene go on.
		var scene=SceneManager.loading;
		SceneManager.loading=null;
		if(scene==null) return true;
		if(scene!="Level"){
			Console.WriteLine("scene "+scene+" is not part of this project");
			return false;
		}
		build();
		// One frame after building lets Start run on the new Level before the first screen is
		// printed.
		PlayerLoop.Frame();
		return true;
	}

	// Одна команда и кадр, в котором она случилась.
	public static bool command(string line){
		var words=line.Trim().Split(' ');
		// GetMethod with Type.EmptyTypes finds only public parameterless methods. The
		// DeclaringType check below rejects inherited ones: "GetType" is declared on
		// System.Object, so it prints as unknown.
		var method=typeof(Level).GetMethod(words[0], Type.EmptyTypes);
		switch(words[0]){
			case "tap" when words.Length>1:
				// "tap 5" looks for item_1_5. Find returns only objects active in the whole
				// hierarchy, and a tap during Level.pause is refused with the same message.
				var item=GameObject.Find("item_1_"+words[1]);
				if(item!=null && !Level.pause) item.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
				else Console.WriteLine("question "+words[1]+" is not shown");
				break;
			case "miss": level.missClick(); break;
			case "pinch" when words.Length>1:
				float d=float.Parse(words[1]);
				// Pinch input is one touch at the origin and a second one d to the right of x=100,
				// which moved d this frame. Frame clears it after the frame at the end of this
				// method.
				Input.touches=new[]{new Touch(), new Touch{position=new Vector2(100+d, 0), deltaPosition=new Vector2(d, 0)}};
				break;
			case "escape": Input.keysDown.Add(KeyCode.Escape); break;
			case "wait" when words.Length>1:
				// The loop starts at 1 because the frame after the switch completes the wait. At
				// targetFrameRate 60, "wait 10" runs 599 frames here plus 1, and "wait 0.1" runs 5
				// plus 1.
				for(int i=1; i<float.Parse(words[1])*Application.targetFrameRate; i++) PlayerLoop.Frame();
				break;
			default:
				if(method!=null && method.DeclaringType==typeof(Level)) method.Invoke(level, null);
				else Console.WriteLine("unknown command: "+line);
				break;
		}
		// Every command, unknown ones included, advances exactly one frame, so the input set above
		// reaches Update once.
		PlayerLoop.Frame();
		// A scene requested during that frame, such as by button_repeat, is built before the
		// caller prints the screen.
		return load();
	}

	// Экран: активные объекты холста с текстом или картинкой, музыка и сыгранные звуки.
	public static string screen(){
		var s=new StringBuilder();
		print(canvas.transform, "", s);
		s.AppendLine("music: "+(level.musicSource.isPlaying ? level.musicSource.clip.name : "-"));
		s.AppendLine("sound: "+string.Join(" ", level.soundSource.oneShots.Select(c=>c.name)));
		// Clearing one-shots after printing means each screen lists only the sounds played since
		// the previous one.
		level.soundSource.oneShots.Clear();
		return s.ToString();
	}

	static void print(Transform t, string indent, StringBuilder s){
		// activeSelf is tested at every level, so a hidden dialog hides its whole subtree, even
		// children that are active themselves.
		if(!t.gameObject.activeSelf) return;
		var text=t.GetComponent<Text>();
		var image=t.GetComponent<Image>();
		// An override sprite wins over the base sprite, and an object without an Image gets null
		// here.
		var sprite=image?.overrideSprite ?? image?.sprite;
		// A line reads like: text1 "Score" [btnHint1]. Text that is null or empty is left out.
		s.AppendLine(indent+t.gameObject.name+(!string.IsNullOrEmpty(text?.text) ? " \""+text.text+"\"" : "")+(sprite!=null ? " ["+sprite.name+"]" : ""));
		for(int i=0; i<t.childCount; i++) print(t.GetChild(i), indent+"  ", s);
	}

	static GameObject add(string name, GameObject parent){
		var go=new GameObject(name);
		// A null parent leaves the object a root. The constructor already gave it a RectTransform,
		// which serves as its transform.
		go.transform.SetParent(parent?.transform);
		return go;
	}
	static T add<T>(string name, GameObject parent) where T:Component, new(){ return add(name, parent).AddComponent<T>(); }

	// Скрытый фон-диалог с детьми: text* - Text, star* - скрытые.
	static GameObject dialog(string name, string children){
		var go=add<Image>(name, canvas).gameObject;
		foreach(var c in children.Split(' ', StringSplitOptions.RemoveEmptyEntries)){
			(c.StartsWith("text") ? add<Text>(c, go).gameObject : add(c, go)).SetActive(!c.StartsWith("star"));
		}
		// Every dialog starts hidden, whatever its children are.
		go.SetActive(false);
		return go;
	}

	// Сцена Level: объекты, которые называют поля Level и его GameObject.Find.
	static void build(){
		// Names here match Level's fields and the names it finds. Both AudioSources sit on the
		// level object, so GetComponent<AudioSource> there returns musicSource.
		canvas=add("canvas", null);
		var go=add("level", canvas);
		level=go.AddComponent<Level>();
		level.musicSource=go.AddComponent<AudioSource>();
		level.soundSource=go.AddComponent<AudioSource>();
		// The order of the clips array is fixed here: four music tracks, then the win, lose,
		// found, miss and hint sounds.
		level.AudioClips="music_1 music_2 music_3 music_4 win lose found miss_click use_hint".Split(' ').Select(n=>new AudioClip{name=n}).ToArray();
		level.SR_image1=add<ScrollRect>("SR_image1", canvas);
		level.background_level=add<Image>("background_level", level.SR_image1.gameObject);
		level.pivot=add("pivot", level.background_level.gameObject);
		level.panel=add("panel", canvas);
		level.timer_game=add<Text>("timer_game", canvas).gameObject;
		level.timer_line=add("timer_line", add("line", canvas));
		// The timer line is 1250 wide. Tests read its localPosition.x plus 625 over 625 as the
		// share of time left.
		level.timer_line.GetComponent<RectTransform>().sizeDelta=new Vector2(1250, 10);
		level.background_win=dialog("background_win", "text1 text2 image3 text4 button_next button_repeat button_menu button_levels star1 star2 star3");
		level.background_lose=dialog("background_lose", "text");
		level.background_pause=dialog("background_pause", "text");
		level.background_exit=dialog("background_exit", "text");
		level.background_rewardVideo=dialog("background_rewardVideo", "text");
		level.background_game_completed=dialog("background_game_completed", "");
		level.btnHint1=new Sprite{name="btnHint1"};
		level.btnHintAdd1=new Sprite{name="btnHintAdd1"};
		var hint=add<Image>("button_hint", canvas);
		hint.sprite=level.btnHint1;
		level.countHints_text=add<Text>("countHints_text", hint.gameObject);
		// The hidden "add" child is shown by the game when no hints are left, as a test checks.
		add("add", hint.gameObject).SetActive(false);
		// Prefabs have no parent, so screen never prints them, yet they stay in the object list
		// that Find and the frame loop walk.
		level.item_prefab=add<Image>("item_prefab", null).gameObject;
		level.item_prefab.AddComponent<Item>();
		add<Text>("text", level.item_prefab);
		level.circle_prefab=add("circle_prefab", null);
		level.shine_prefab=add("shine_prefab", null);
		level.missClick_line=add("missClick_line", null);
		level.hint_prefab=add("hint_prefab", null);
	}
}
