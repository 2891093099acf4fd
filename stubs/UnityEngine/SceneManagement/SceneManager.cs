// Stand-in for UnityEngine.SceneManagement: scenes are the start's lists of classes, built by the Player.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0 }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Player.activeScene };
		public static void LoadScene(string sceneName) => Player.RequestScene(sceneName, null);
		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			Player.RequestScene(sceneName, op);
			return op;
		}
	}
}
