using UnityEngine;

// The game's settings, kept in PlayerPrefs: the level played and the highest level unlocked.
public class Preferences {

	public static readonly Preferences Instance = new Preferences ();

	public int Level {
		get => PlayerPrefs.GetInt ("Level", 1);
		set => PlayerPrefs.SetInt ("Level", value);
	}

	public int UnlockLevel {
		get => PlayerPrefs.GetInt ("UnlockLevel", 1);
		set => PlayerPrefs.SetInt ("UnlockLevel", value);
	}
}
