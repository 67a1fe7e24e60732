	/*
	 * Holds the index of one question or answer. When the item is not locked, a click is handed on
	 * with its GameObject to destroyItems of the first Level found in the scene.
	 */
	using UnityEngine;
	using UnityEngine.EventSystems;
	
	// Вопрос на картинке или ответ на панели.
	public class Item : MonoBehaviour, IPointerClickHandler {
		
		private int index; // Номер вопроса и его ответа.
		private bool lockClick; // Запрет нажатия (у ответов).
		
		public void setIndex(int index){
			this.index=index;
		}
		
		public int getIndex(){
			return index;
		}
		
		public void setLockClick(){
			lockClick=true;
		}
		
		// Нажатие на вопрос.
		public void OnPointerClick(PointerEventData eventData){
			if(!lockClick){
				// The Level is looked up again on every click, so no reference is kept. If no
				// Level were in the scene, the call would fail on null.
				FindObjectOfType<Level>().destroyItems(gameObject);
			}
		}
	}
