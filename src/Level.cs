	/*
	 * Runs one matching round. It reads a level description from a text resource and builds a pair
	 * of objects for each entry: a question placed on the pivot over the background, and an answer
	 * tile in the panel. It reveals four random pairs at a time. When destroyItems is called with
	 * a found question, it removes the pair, reveals four more after every fourth find and
	 * declares a win at twelve finds. Update counts the clock down, missClick takes time off, and
	 * setTimer ends the round once the clock drops below zero. The static pause flag is shared by
	 * the clock, the shine coroutine, hints and miss clicks, and the overlay buttons set and clear
	 * it.
	 */
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	using System;
	using UnityEngine.EventSystems;
	using SmartLocalization;
	
	// Основной скрипт уровня.
	public class Level : MonoBehaviour {
		
		/// <summary>
		/// Kept aligned with items_2: the same position in both lists holds the question and answer
		/// of one pair, and initializeItems removes both at the same index. Only pairs not yet
		/// revealed stay in either list.
		/// </summary>
		private List<GameObject> items_1=new List<GameObject>(); // Список вопросов.
		private List<GameObject> items_2=new List<GameObject>(); // Список ответов.
		
		public Image background_level; // Заний фон.
		public GameObject item_prefab; // Префаб для создания вопросов и ответов
		public GameObject circle_prefab; // Префаб зеленого круга.
		public GameObject timer_game; // Таймер оставшегося времени.
		public GameObject timer_line; // Линия оставшегося времени.
		/// <summary>
		/// Filled from the third line of the level file as semicolon-separated "x y" entries.
		/// </summary>
		private string[] shine_list; // Список рандомных бликов на фоне.
		public GameObject pivot; // Точка вращения для вопросов и ответов.
		public GameObject panel; // Панель с ответами.
		public GameObject missClick_line; // Линии мнинусующие время.
		public GameObject background_win; // Фон выигрыша.
		public GameObject background_lose; // Фон проигрыша.
		public GameObject background_pause; // Фон паузы.
		public GameObject background_exit; // Фон выхода.
		public GameObject background_game_completed; // Фон завершения игры.
		public GameObject shine_prefab; // Префаб для создания бликов на фоне.
		public GameObject background_rewardVideo;
		public GameObject hint_prefab;
		public Text countHints_text;
		/// <summary>
		/// Update clamps both axes to the range 1 to 2.
		/// </summary>
		public Vector3 zoom=Vector3.one; // Начальный масштаб фона.
		
		/// <summary>
		/// Finds since the last refill; it is reset to 0 when it reaches 4.
		/// </summary>
		private int destroy_count; // Счетчик для перемешивания вопросов и ответов.
		/// <summary>
		/// Total finds in this round; the round is won when it reaches 12.
		/// </summary>
		private int destroyed_count; // Счетчик для правильных ответов, до выигрыша.
		private float timer; // Таймер.
		/// <summary>
		/// Being static, it keeps its value across scene reloads, so Start has to reset it.
		/// </summary>
		public static bool pause; // Включена ли пауза.
		private bool gameover; // Проигрыш.
		/// <summary>
		/// Set in loadlevel when the first entry line has at least five space-separated fields.
		/// </summary>
		private bool isTextItems; // Тип заданий( false-картинки, true-текст).
		private bool isZoom; // Включен ли режим приближения/отдаления.
		
		/// <summary>
		/// playSound maps these to AudioClips indices 4 to 8; indices 0 to 3 hold the music tracks.
		/// </summary>
		private enum SoundEffect{Win, Lose, Found, MissClick, UseHint};
		private bool musicEnabled;
		private bool soundEnabled;
		public ScrollRect SR_image1;
		public AudioSource musicSource;
		public AudioSource soundSource;
		public AudioClip[] AudioClips;

		public Sprite btnHintAdd1;
		public Sprite btnHint1;
		
		void Start(){
			
			pause=false;
			Application.targetFrameRate = 60;
			// Levels 1 to 3 skip the ads call.
			if(Level_Manager.getIndex()==1||Level_Manager.getIndex()==2||Level_Manager.getIndex()==3){
				
			}else{
				ADS.getAds();
			}
			
			LanguageManager.Instance.ChangeLanguage(PlayerPrefs.GetString("language","en"));
			// Must run before the next line, because loadlevel stores this level's time limit
			// through Level_Manager.setTimer.
			loadlevel(Level_Manager.getIndex());
			timer=Level_Manager.getTimer();
			if(PlayerPrefs.GetInt("music_enabled",1)==1){
				musicEnabled=true;
			}
			if(PlayerPrefs.GetInt("sound_enabled",1)==1){
				soundEnabled=true;
			}
			countHints_text.text=PlayerPrefs.GetInt("countHints",0).ToString();
			StartCoroutine(hintStateChecker());

			playMusic();
		}
		
		void Update(){
			
			// Время.
			if(!pause){
			
			// The clock freezes while paused, but setTimer below still runs every frame.
			timer-=Time.deltaTime;
				
			}
			setTimer(timer);
			
			// Проверка на нажатие прикосновением двух пальцев (Масштабирование).
			if (Input.touchCount == 2){
				isZoom=true;
			// Получение первого касания (обычно это палец):
			Touch touchZero = Input.GetTouch(0);
						
			// И второго:
			Touch touchOne = Input.GetTouch(1);

			// Rebuilds where each finger was one frame ago, so the pinch distance can be compared
			// between frames.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
						
			
			float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float currentMagnitude = (touchZero.position - touchOne.position).magnitude;
			// Positive when the fingers move closer. For example, a previous distance of 300 and a
			// current one of 280 give a difference of 20, which lowers the zoom by 0.1.
			float difference = prevMagnitude - currentMagnitude;
				

			// Изменение размера.
			zoom=new Vector3(zoom.x-difference*0.005f,zoom.y-difference*0.005f,1);
			zoom.x=Mathf.Clamp(zoom.x,1,2);
			zoom.y=Mathf.Clamp(zoom.y,1,2);
			background_level.transform.localScale=zoom;

			// Уменьшение фона.
			if(difference>0){

		    // Only when zooming out, the background is pulled toward the origin, by up to 18 units
		    // for each pixel of change.
		    background_level.transform.localPosition=Vector3.MoveTowards(background_level.transform.localPosition,Vector3.zero,Mathf.Abs(difference)*18);
			}
		}else{
			
			isZoom=false;
			
		}
			
			// Отключение прокрутки при нажатии двух пальцев.
			if (Input.touchCount == 2){
			
			// Scrolling is turned off during a two-finger touch so that a pinch does not also pan
			// the image.
			SR_image1.enabled=false;
				
			}else{
				
			SR_image1.enabled=true;
				
			}
			// Перерисовка линии таймера.
			timer_line.transform.localPosition=new Vector2(-625+625*(timer/Level_Manager.getTimer()),0);
			// Escape is what Unity reports for the Android back key; it toggles the exit overlay.
			if (Input.GetKeyDown(KeyCode.Escape)){
				button_back();
			}
		}
		
		private void loadlevel(int index){
			float x;
			float y;
			float width;
			float height=0;
			int start_index=3;
			TextAsset text=Resources.Load("levels/"+index+"/coordinates")as TextAsset;
			string[] split=text.text.Split('\n');
			shine_list=split[2].Split(';');
			StartCoroutine(randomShine());

			// Only the first entry decides whether the whole level is text or pictures.
			if(split[start_index].Split(' ').Length>=5){
				isTextItems=true;
			}
			
			Level_Manager.setTimer(float.Parse(split[0]));
			
			// A value of 0 means this level's own background; any other value is the index of the
			// level folder whose background is reused.
			if(float.Parse(split[1])==0){
			GameObject.Find("background_level").GetComponent<Image>().overrideSprite=Resources.Load<Sprite>("levels/"+index+"/background");
			}else{
			GameObject.Find("background_level").GetComponent<Image>().overrideSprite=Resources.Load<Sprite>("levels/"+split[1].Trim()+"/background");
			}
			
			for(int i=start_index;i<split.Length;i++){
				// Координаты и размер вопросов и ответов.
				x=float.Parse(split[i].Split(' ')[0]);
				y=float.Parse(split[i].Split(' ')[1]);
				width=float.Parse(split[i].Split(' ')[2]);
				// Width and height are raised to at least 35 so that tiny targets stay tappable.
				if(width<35){
					width=35;
				}
				height= float.Parse(split[i].Split(' ')[3]);
				if(height<35){
					height=35;
				}
				
				// Создание вопросов.
				GameObject go1=Instantiate(item_prefab,Vector3.zero,Quaternion.identity)as GameObject;
				go1.transform.SetParent(pivot.transform);
				go1.transform.localScale=new Vector2(1,1);
				go1.transform.localPosition=new Vector2(x,y);
				go1.GetComponent<RectTransform>().sizeDelta=new Vector2(width,height);
				go1.GetComponent<Item>().setIndex(i-(start_index-1));
				// Every pair starts hidden; initializeItems activates four at a time.
				go1.SetActive(false);
				items_1.Add(go1);
				go1.name="item_1_"+(i-(start_index-1));
				
				// Создание ответов.
				GameObject go2=Instantiate(item_prefab,Vector3.zero,Quaternion.identity)as GameObject;
				go2.transform.SetParent(panel.transform);
				go2.transform.localScale=new Vector2(1,1);	
				// Answer tiles always use a fixed 75 by 75 size and a fixed rotation, whatever
				// size their question has.
				go2.GetComponent<RectTransform>().sizeDelta=new Vector2(75,75);
				go2.GetComponent<RectTransform>().Rotate(new Vector3(0,0,13.83f));

			if(isTextItems==false){
				go2.GetComponent<Image>().color=new Color32(255,255,255,255);
				// In picture mode the answer shows the sprite named after the pair index.
				go2.GetComponent<Image>().overrideSprite=Resources.Load<Sprite>("levels/"+index+"/"+(i-(start_index-1)));
			}else{
				// In text mode the image is made fully transparent and the child Text shows the
				// localized value of the fifth field, in lower case.
				go2.GetComponent<Image>().color=new Color32(0,0,0,0);
				go2.transform.GetChild(0).GetComponent<Text>().text=LanguageManager.Instance.GetTextValue(split[i].Split(' ')[4].Replace("\r",string.Empty)).ToLower();
			}			

				go2.GetComponent<Item>().setIndex(i-(start_index-1));
				go2.GetComponent<Item>().setLockClick();
				go2.SetActive(false);
				items_2.Add(go2);
				go2.name="item_2_"+(i-(start_index-1));
			}
			// Reveals the first batch of four pairs.
			initializeItems(isTextItems);
		}
		
		// Уничтожение вопросов и ответов.
		public void destroyItems(GameObject item){
			playSound(SoundEffect.Found);
			destroyed_count++;
			if(isTextItems==false){
			GameObject.Find("item_2_"+item.GetComponent<Item>().getIndex()).GetComponent<Image>().CrossFadeAlpha(0,0.5f,true);
			}else{
			GameObject.Find("item_2_"+item.GetComponent<Item>().getIndex()).transform.GetChild(0).GetComponent<Text>().CrossFadeAlpha(0,0.5f,true);
			}
			Destroy(GameObject.Find("item_2_"+item.GetComponent<Item>().getIndex()),0.5f);
			GameObject circle=Instantiate(circle_prefab,Vector3.zero,Quaternion.identity)as GameObject;
			circle.transform.SetParent(GameObject.Find("pivot").transform);
			circle.transform.localScale=new Vector2(1,1);
			circle.transform.localPosition=new Vector2(item.transform.localPosition.x,item.transform.localPosition.y);
			Destroy(item);
			destroy_count++;
			// With 12 entries, 8 pairs are still listed after the fourth find, 4 after the eighth,
			// and none after the twelfth. So the refill at 12 finds fewer than four pairs and
			// reveals nothing.
			if(destroy_count==4){
				initializeItems(isTextItems);
				destroy_count=0;
			}
			// A find made while paused, such as after time ran out, does not trigger the win.
			if(destroyed_count==12 && !pause){
				musicSource.Stop();
				playSound(SoundEffect.Win);
				pause=true;
				// Elapsed time is truncated and saved plus 1, and it is saved only when it beats
				// the stored value. A missing value defaults to the time limit. For example, a
				// limit of 120 and 80.4 s left give an elapsed time of 39, so 40 is saved.
				if(PlayerPrefs.GetInt("level_"+Level_Manager.getIndex()+"_score",(int)Level_Manager.getTimer())>(int)(Level_Manager.getTimer()-timer)){
					PlayerPrefs.SetInt("level_"+Level_Manager.getIndex()+"_score",(int)(Level_Manager.getTimer()-timer)+1);
				}
				showBackgroundWin();
				Level_Manager.unlockNextLevel();
			}	
		}

		// Инициализация вопросов и ответов.
		private void initializeItems(bool isTextItems){
		// The parameter hides the field of the same name; the caller passes the field.
		int start_x=0;
		int start_y=0;
		int step=0;

		if(isTextItems==false){

		// In picture mode there are two columns, at x=-25 for the first two tiles and x=70 for the
		// next two. Because start_y is decreased before use, the y values are 190 and 100.
		start_x=-25;
		start_y=280;
		step=90;

		}else{
		// In text mode there is one column at x=10, with y values 220, 170, 120 and 70.
		start_x=10;
		start_y=270;
		step=50;

		}
		
			System.Random random=new System.Random();
			// When fewer than four pairs are left, none of them is revealed.
			if(items_1.Count>=4 && items_2.Count>=4){
				for(int i=0;i<4;i++){
					
					if(i==2 && isTextItems==false){
					start_y=280;
					start_x=70;
					}

					// One random index picks the same pair from both lists, because the lists are
					// aligned.
					int x=random.Next(items_2.Count);
					items_2[x].SetActive(true);
					items_1[x].SetActive(true);
					items_2[x].transform.localPosition=new Vector2(start_x,start_y=start_y-step);
					
				if(isTextItems==false){
					// Snaps the tile to invisible and then fades it in over 0.5 s.
					items_2[x].GetComponent<Image>().CrossFadeAlpha(0,0,true);
					items_2[x].GetComponent<Image>().CrossFadeAlpha(1,0.5f,true);
				}else{
					items_2[x].transform.GetChild(0).GetComponent<Text>().CrossFadeAlpha(0,0,true);
					items_2[x].transform.GetChild(0).GetComponent<Text>().CrossFadeAlpha(1,0.5f,true);	
				}

					
					// Removing at the same index in both lists keeps them aligned. Revealed pairs
					// stop being tracked here.
					items_2.RemoveAt(x);
					items_1.RemoveAt(x);
				}
			}
		}
		// Отобразить таймер оставшегося времени.
		private void setTimer(float time){
			// Works from the timer field. Below zero, the lose sequence runs only once, guarded by
			// gameover, and it sets pause so the clock stops falling.
			if(timer>=0){
			timer_game.GetComponent<Text>().text=Level_Manager.convertTime((int)timer);
			}else{
				if(!gameover){ // Окончать игру, при нулевом таймере (Проигрыш) единожды.
					musicSource.Stop();
					playSound(SoundEffect.Lose);
					showBackgroundLose();
					gameover=true;
					// The cast truncates toward zero, so a value such as -0.5 is shown as 0.
					timer_game.GetComponent<Text>().text=Level_Manager.convertTime((int)timer);
					pause=true;	
				}
			}
		}
		
		// Вычитание времени за промах.
		public void missClick(){
			// Ignored while paused or during a pinch. A penalty can push the clock below zero, and
			// setTimer then ends the round on the next frame.
			if(!pause && !isZoom){
			playSound(SoundEffect.MissClick);
			timer-=3;
			GameObject missClick=Instantiate(missClick_line)as GameObject;
			missClick.transform.SetParent(GameObject.Find("line").transform);
			missClick.transform.localScale=new Vector2(1,1);
			// The penalty mark is placed at the right edge of timer_line, minus 4, under the
			// object named "line".
			missClick.transform.localPosition=new Vector2((timer_line.GetComponent<RectTransform>().rect.width/2)-4,0);
		   }
		}
		
		// Показать фон выигрыша.
		private void showBackgroundWin(){
			background_win.SetActive(true);
			background_win.GetComponent<Image>().CrossFadeAlpha(0,0,false);
			background_win.GetComponent<Image>().CrossFadeAlpha(1,0.5f,false);
			background_win.transform.GetChild(0).GetComponent<Text>().text=LanguageManager.Instance.GetTextValue("background_win_text1");
			// The score written in destroyItems is already stored when this runs, so the best time
			// shown below includes this clear.
			background_win.transform.GetChild(1).GetComponent<Text>().text=LanguageManager.Instance.GetTextValue("background_win_text2")+" "+Level_Manager.convertTime((int)Level_Manager.getTimer()-(int)timer);
			background_win.transform.GetChild(3).GetComponent<Text>().text=LanguageManager.Instance.GetTextValue("background_win_text4")+" "+Level_Manager.convertTime(PlayerPrefs.GetInt("level_"+Level_Manager.getIndex()+"_score",0));
			
			// The ratio is (elapsed + 1) / limit. Up to 0.37 shows children 8 to 10, up to 0.55
			// shows 8 and 9, up to 0.78 shows 8, and above that none. For example, a limit of 100
			// with 60 s left gives 0.41, which shows two children.
			if(((Level_Manager.getTimer()-timer+1)/Level_Manager.getTimer())<=0.37f){
				background_win.transform.GetChild(8).gameObject.SetActive(true);
				background_win.transform.GetChild(9).gameObject.SetActive(true);
				background_win.transform.GetChild(10).gameObject.SetActive(true);
			}else if(((Level_Manager.getTimer()-timer+1)/Level_Manager.getTimer())<=0.55f){
				background_win.transform.GetChild(8).gameObject.SetActive(true);
				background_win.transform.GetChild(9).gameObject.SetActive(true);
			}else if(((Level_Manager.getTimer()-timer+1)/Level_Manager.getTimer())<=0.78f){
				background_win.transform.GetChild(8).gameObject.SetActive(true);
			}
		}
		
		// Показать фон проигрыша.
		private void showBackgroundLose(){
			background_lose.SetActive(true);
			background_lose.GetComponent<Image>().CrossFadeAlpha(0,0,false);
			background_lose.GetComponent<Image>().CrossFadeAlpha(1,0.5f,false);
			background_lose.transform.GetChild(0).GetComponent<Text>().text=LanguageManager.Instance.GetTextValue("background_lose_text1");
		}
		
		// Фон выхода.
		public void button_back(){
			
			// Acts as a toggle: the first call opens the overlay and pauses.
			if(!background_exit.activeSelf){
			background_exit.SetActive(true);
			background_exit.transform.GetChild(0).GetComponent<Text>().text=LanguageManager.Instance.GetTextValue("exit_text");
			background_exit.GetComponent<Image>().CrossFadeAlpha(0,0,false);
			background_exit.GetComponent<Image>().CrossFadeAlpha(1,0.5f,false);
			pause=true;	
			}else{
			background_exit.SetActive(false);
			// When the overlay closes, the game stays paused only if the round is lost or won, or
			// the pause overlay is open.
			pause=gameover||background_win.activeSelf||background_pause.activeSelf;
			}
		}
		
		// Фон паузы.
		public void button_pause(){
			if(!background_pause.activeSelf){
				pauseOn();
			}else{
				pauseOff();
			}
		}

		/// <summary>
		/// Also used by clickRewardVideoBkg; it pauses the music as well as setting the flag.
		/// </summary>
		public void pauseOn(){
			musicSource.Pause();
			background_pause.SetActive(true);
			background_pause.transform.GetChild(0).GetComponent<Text>().text=LanguageManager.Instance.GetTextValue("continue");
			background_pause.GetComponent<Image>().CrossFadeAlpha(0,0,false);
			background_pause.GetComponent<Image>().CrossFadeAlpha(1,0.5f,false);
			pause=true;
		}

		public void pauseOff(){
				musicSource.UnPause();
				background_pause.SetActive(false);
				// Clears pause unconditionally, whatever other overlay is showing.
				pause=false;
		}
		
		public void button_repeat(){
			// Reloading the scene replays the same level, because Start reads the index from
			// Level_Manager again.
			SceneLoader.loadScene(SceneLoader.Scenes.Level);
		}
		
		// Выйти к выбору уровня.
		public void button_ExitYes(){
			SceneLoader.loadScene(SceneLoader.Scenes.Selectlevel);
		}
		
		// загрузка следующего уровня.
		public void loadNextLevel(){
			Level_Manager.loadNextLevel(background_game_completed);
		}
		
		// Выйти в главное меню.
		public void loadStartMenu(){
			SceneLoader.loadScene(SceneLoader.Scenes.MainMenu);
		}
		
		// Создание рандомных бликов на фоне уровня.
		IEnumerator randomShine(){
			while(true){
				if(pause){ yield return null; continue; }
				int i=UnityEngine.Random.Range(0,shine_list.Length);
				float x=float.Parse(shine_list[i].Split(' ')[0]);
				float y=float.Parse(shine_list[i].Split(' ')[1]);
				GameObject shine=Instantiate(shine_prefab,Vector3.zero,Quaternion.identity)as GameObject;
				shine.transform.SetParent(pivot.transform);
				shine.transform.localScale=new Vector2(0.4f,0.4f);
				shine.transform.localPosition=new Vector2(x,y);
				Destroy(shine,4f);
				yield return new WaitForSeconds(10f);
			}
		}
		
		private void playMusic(){
			if(musicEnabled){
				int id;
				
				do{
					// Picks one of the four music clips, never the one Level_Manager recorded
					// last, so two levels in a row do not start with the same track.
					id=UnityEngine.Random.Range(0,4);
				}while (id==Level_Manager.getLastMusic());

				Level_Manager.setLastMusic(id);
				musicSource.clip=AudioClips[id];
				musicSource.Play();
			}
		}
		
		private void playSound(SoundEffect sound){ 
			if(soundEnabled){
				AudioClip clip=null;
				switch(sound){
					case SoundEffect.Win: clip=AudioClips[4]; break;
					case SoundEffect.Lose: clip=AudioClips[5]; break;
					case SoundEffect.Found: clip=AudioClips[6]; break;
					case SoundEffect.MissClick: clip=AudioClips[7]; break;
					case SoundEffect.UseHint: clip=AudioClips[8]; break;
				}
				// Sound effects play at 0.6 volume over the music source.
				soundSource.PlayOneShot(clip,0.6f);
			}
		}

		public void showHint(){
			// With hints left and the game running, the first active pivot child with exactly one
			// child gets the hint. Attaching the hint raises that count to two, so the same object
			// is never chosen twice.
			if(PlayerPrefs.GetInt("countHints",0) > 0 && !pause){
				GameObject pivot=GameObject.Find("pivot");
				GameObject ansItem=null;
				for(int i=0; i<pivot.transform.childCount; i++){
					if(pivot.transform.GetChild(i).gameObject.activeSelf && pivot.transform.GetChild(i).childCount == 1){
						ansItem=pivot.transform.GetChild(i).gameObject;
						break;
					}
				}

				if(ansItem != null){
					PlayerPrefs.SetInt("countHints",PlayerPrefs.GetInt("countHints",0)-1);
					countHints_text.text=PlayerPrefs.GetInt("countHints",0).ToString();
					GameObject hint=Instantiate(hint_prefab,Vector3.zero,Quaternion.identity)as GameObject;
					hint.transform.SetParent(ansItem.transform);
					hint.transform.localScale=Vector3.one;
					hint.transform.localPosition=new Vector3(0f,0f,-1f);
					StartCoroutine(animHint(hint));
					playSound(SoundEffect.UseHint);
				}
			}else if(PlayerPrefs.GetInt("countHints",0) == 0 && ADS.rewardedVideo.IsLoaded()){
				clickRewardVideoBkg();
			}
		}

		/// <summary>
		/// Shrinks by 0.03 per frame from 3 to 1, which takes about 67 frames, or roughly 1.1 s at
		/// 60 fps. It stops early if the hint is destroyed together with its parent.
		/// </summary>
		IEnumerator animHint(GameObject hint){
			float scale=3f;
			hint.transform.localScale=new Vector3(scale,scale,scale);
			while(hint != null && hint.transform.localScale.x>1f){
				scale-=0.03f;
				hint.transform.localScale=new Vector3(scale,scale,scale);
				yield return null;
			}
		}

		public void showHintAddBtn(){
			// Swaps the hint button sprite and shows its second child as an add-more prompt.
			countHints_text.transform.parent.GetComponent<Image>().sprite=btnHintAdd1;
			countHints_text.transform.parent.GetChild(1).gameObject.SetActive(true);
		}

		public void closeHintAddBtn(){
			countHints_text.transform.parent.GetComponent<Image>().sprite=btnHint1;
			countHints_text.transform.parent.GetChild(1).gameObject.SetActive(false);
		}

		/// <summary>
		/// Every 3 seconds it syncs the displayed count with PlayerPrefs, so stored changes made
		/// outside this class appear. It shows the add-more prompt only when no hints remain and a
		/// rewarded video is loaded.
		/// </summary>
		IEnumerator hintStateChecker(){
			while(true){
				yield return new WaitForSeconds(3f);
				int countHints=PlayerPrefs.GetInt("countHints",0);
				countHints_text.text=countHints.ToString();
				if(countHints == 0 && ADS.rewardedVideo.IsLoaded()){
					showHintAddBtn();
				}else{
					closeHintAddBtn();
				}
			}
		}

		// Фон показа рекламы.
		public void clickRewardVideoBkg(){
			// Acts as a toggle. Opening pauses through pauseOn, and closing always unpauses
			// through pauseOff, even when another overlay is still open.
			if(!background_rewardVideo.activeSelf){
				background_rewardVideo.SetActive(true);
				background_rewardVideo.transform.GetChild(0).GetComponent<Text>().text=LanguageManager.Instance.GetTextValue("showRewardVideoAsk");
				pauseOn();
				pause=true;	
			}else{
				background_rewardVideo.SetActive(false);
				pauseOff();
				pause=false;
			}
		}
		
		/// <summary>
		/// Calls the toggle, which closes the overlay if it is open, hides the add prompt, and then
		/// asks ADS for the video.
		/// </summary>
		public void showVideoRewardAds(){
			clickRewardVideoBkg();
			closeHintAddBtn();
			ADS.getVideoAds();
		}
	}
