// The start: does the engine's part for a level, then runs frames and calls methods as typed.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program {

	public static GameManager LoadLevel (int level)
	{
		// Runs before the GameManager is made, because loading clears the engine's behaviours and
		// waits and would drop the new manager's registration.
		SceneManager.LoadScene ("Level" + level);
		Preferences.Instance.Level = level;
		GameManager manager = new GameObject ("GameManager").AddComponent<GameManager> ();
		// Reflection fills public GameObject fields by name; a name that is no public field makes
		// GetField return null and SetValue throw.
		foreach (string name in new[] { "dailPause", "dailGamePlay", "dailGameOver", "dialLevelComplete", "pnWait", "pnWait2", "nextBtn" })
			typeof (GameManager).GetField (name).SetValue (manager, new GameObject (name));
		manager.pnWait.AddComponent<Animator> ();
		manager.nextBtn.SetActive (true);
		manager.msnPanel = new GameObject ("msnPanel").AddComponent<RectTransform> ();
		manager.gameMsgs = new GameObject ("gameMsgs").AddComponent<Text> ();
		manager.gameMsgs.text = "Reach the finish in time";
		manager.m_text = new GameObject ("m_text").AddComponent<Text> ();
		manager.m_leftTime = 90;
		manager.SendMessage ("Awake");
		manager.SendMessage ("Start");
		return manager;
	}

	static void Main (string[] args)
	{
		GameManager manager = LoadLevel (args.Length > 0 ? int.Parse (args[0]) : 1);
		for (string line; (line = Console.ReadLine ()) != null;) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			// Invariant culture reads 0.5 the same in any locale; a line of one word gives null.
			float? number = words.Length > 1 ? float.Parse (words[1], CultureInfo.InvariantCulture) : null;
			if (words.Length == 0)
				continue;
			if (words[0] == "wait")
				Engine.Run (number.Value);
			else
				manager.SendMessage (words[0], number);
		}
	}
}
