	/*
	 * Keeps the current level number, its time and the last music track in static fields, so they
	 * survive scene loads. Unlocks go to PlayerPrefs under a key built from the next level's
	 * number.
	 */
	using UnityEngine;
	
	// Текущий уровень, его время, открытие и загрузка уровней.
	public static class Level_Manager {
		
		private static int index=1; // Номер текущего уровня.
		private static float timer; // Время уровня в секундах.
		private static int lastMusic=-1; // Последняя музыка.
		
		public static int getIndex(){
			return index;
		}
		
		public static void setIndex(int level){
			index=level;
		}
		
		public static float getTimer(){
			return timer;
		}
		
		public static void setTimer(float time){
			timer=time;
		}
		
		// Время в виде "м:сс", отрицательное - 0:00.
		public static string convertTime(int time){
			if(time<0){
				time=0;
			}
			// Minutes are not padded and seconds always have two digits: 125 gives "2:05", 59
			// gives "0:59", and -3 is first raised to 0, giving "0:00".
			return time/60+":"+(time%60).ToString("00");
		}
		
		// Открыть следующий уровень.
		public static void unlockNextLevel(){
			PlayerPrefs.SetInt("level_"+(index+1)+"_unlocked",1);
		}
		
		// Загрузка следующего уровня, после последнего - фон завершения игры.
		public static void loadNextLevel(GameObject background_game_completed){
			// A next level exists only if its coordinates resource loads. Example: at index 4 with
			// no levels/5/coordinates, index stays 4 and the completion background is shown
			// instead of a scene load.
			if(Resources.Load("levels/"+(index+1)+"/coordinates")!=null){
				index++;
				SceneLoader.loadScene(SceneLoader.Scenes.Level);
			}else{
				background_game_completed.SetActive(true);
			}
		}
		
		public static int getLastMusic(){
			return lastMusic;
		}
		
		public static void setLastMusic(int id){
			lastMusic=id;
		}
	}
