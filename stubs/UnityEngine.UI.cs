// Stand-in for Unity's UI and EventSystems: the values the game sets, nothing drawn.
namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color32 color;
		/// <summary>
		/// This stub does nothing here, while Unity fades the graphic's alpha over the duration.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale){}
	}
	public class Image : Graphic { public Sprite sprite, overrideSprite; }
	public class Text : Graphic { public string text; }
	public class ScrollRect : Behaviour {}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {}
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}
