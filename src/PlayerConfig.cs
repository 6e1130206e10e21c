using UnityEngine;

/// <summary>
/// The player's sound and music switches, saved in PlayerPrefs and on by default.
/// </summary>
public class PlayerConfig
{
	private static PlayerConfig instance;

	public static PlayerConfig Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new PlayerConfig();
			}
			return instance;
		}
	}

	public bool Sound
	{
		get { return PlayerPrefs.GetInt("Sound", 1) == 1; }
		set { PlayerPrefs.SetInt("Sound", value ? 1 : 0); }
	}

	public bool Music
	{
		get { return PlayerPrefs.GetInt("Music", 1) == 1; }
		set { PlayerPrefs.SetInt("Music", value ? 1 : 0); }
	}
}
