// The start: does the engine's part for one level, with the objects wired as the inspector would,
// then runs frames and calls GameManager's methods by name from typed commands.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program {

	public static GameManager LoadLevel (int level)
	{
		SceneManager.LoadScene ("Level" + level);
		Preferences.Instance.Level = level;
		GameManager manager = new GameObject ("GameManager").AddComponent<GameManager> ();
		manager.dailPause = new GameObject ("dailPause");
		manager.dailGamePlay = new GameObject ("dailGamePlay");
		manager.dailGameOver = new GameObject ("dailGameOver");
		manager.dialLevelComplete = new GameObject ("dialLevelComplete");
		manager.pnWait = new GameObject ("pnWait");
		manager.pnWait.AddComponent<Animator> ();
		manager.pnWait2 = new GameObject ("pnWait2");
		manager.nextBtn = new GameObject ("nextBtn");
		manager.nextBtn.SetActive (true);
		manager.msnPanel = new GameObject ("msnPanel").AddComponent<RectTransform> ();
		manager.gameMsgs = new GameObject ("gameMsgs").AddComponent<Text> ();
		manager.gameMsgs.text = "Drive to the checkpoint before the time runs out";
		manager.m_text = new GameObject ("m_text").AddComponent<Text> ();
		manager.m_leftTime = 90;
		manager.SendMessage ("Awake");
		manager.SendMessage ("Start");
		return manager;
	}

	static void Main (string[] args)
	{
		GameManager manager = LoadLevel (args.Length > 0 ? int.Parse (args[0]) : 1);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			float? number = words.Length > 1 ? float.Parse (words[1], CultureInfo.InvariantCulture) : null;
			if (words[0] == "wait")
				Engine.Run (number.Value);
			else
				manager.SendMessage (words[0], number);
		}
	}
}
