/// <summary>
/// Loads the game's scenes by name.
/// </summary>
public class SceneManager
{
	public enum Scenes { preloading, game, mainMenu, selection }

	private static SceneManager instance;

	public static SceneManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SceneManager();
			}
			return instance;
		}
	}

	public void LoadScene(Scenes scene, bool hideTransition)
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene((int)scene);

		if (hideTransition)
		{
			UIStateManager.Instance.HideTransition();
		}
	}
}
