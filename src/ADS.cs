	/*
	 * Shows ads through two shared ad objects. A rewarded video that is watched to the end adds
	 * one hint to countHints in PlayerPrefs, counting from 0 when no value is stored yet.
	 */
	using UnityEngine;
	using AdNetwork;
	
	// Реклама.
	public static class ADS {
		
		public static RewardedVideo rewardedVideo=new RewardedVideo(); // Видео за подсказку.
		private static Interstitial interstitial=new Interstitial(); // Межстраничная реклама.
		
		public static void getAds(){
			interstitial.Show();
		}
		
		// Досмотревший видео получает подсказку.
		public static void getVideoAds(){
			rewardedVideo.Show(finished=>{
				if(finished){
					PlayerPrefs.SetInt("countHints",PlayerPrefs.GetInt("countHints",0)+1);
				}
			});
		}
	}
