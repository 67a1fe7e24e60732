// Replaces the Smart Localization asset: key=value lines from Resources/Localization/<code>.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SmartLocalization {
	public class LanguageManager {
		public static LanguageManager Instance { get; }=new LanguageManager();
		Dictionary<string, string> texts=new Dictionary<string, string>();
		public void ChangeLanguage(string code){
			var file=Resources.Load<TextAsset>("Localization/"+code);
			if(file==null) return;
			texts=file.text.Split('\n').Select(l=>l.Split('=', 2)).Where(p=>p.Length==2).ToDictionary(p=>p[0].Trim(), p=>p[1].Trim());
		}
		public string GetTextValue(string key){ return texts.GetValueOrDefault(key); }
	}
}
