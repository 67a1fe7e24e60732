	/*
	 * Loads a scene by the enum member's text, so each member has to match a scene name exactly.
	 */
	using UnityEngine.SceneManagement;
	
	// Загрузка сцен.
	public static class SceneLoader {
		
		public enum Scenes{MainMenu, Selectlevel, Level};
		
		public static void loadScene(Scenes scene){
			SceneManager.LoadScene(scene.ToString());
		}
	}
