// Stand-in for the ad network: shows nothing and writes which ad would show; the video is ready and watched to the end.
using System;

namespace AdNetwork {
	public class Interstitial {
		public void Show(){ Console.WriteLine("ad: interstitial"); }
	}
	public class RewardedVideo {
		public bool loaded=true; // Только тест ставит false.
		public bool IsLoaded(){ return loaded; }
		public void Show(Action<bool> finished){
			Console.WriteLine("ad: rewarded video");
			finished(true);
		}
	}
}
