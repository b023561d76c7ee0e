/*
 * Checks GameManager by what it prints through the stub engine: the constructor points Console at
 * a StringWriter and loads level 2 afresh for each test, and Saw asserts that the log ends with
 * the given lines. Game time passes only inside Engine.Run, in frames of 0.125 s times
 * Time.timeScale, so each test's Run calls decide when waits and Invokes fire. PlayerPrefs and
 * Time.timeScale are static and survive LoadLevel, which clears only behaviours and waiting
 * routines, so values such as Total_Cash carry over between tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Engine state is static: one class.
public class GameManagerTests {

	StringWriter log = new StringWriter ();
	GameManager game;

	public GameManagerTests ()
	{
		Console.SetOut (log);
		game = Program.LoadLevel (2);
	}

	void Saw (string lines) => Assert.EndsWith (lines, log.ToString ());

	[Fact]
	public void LevelStartShowsWaitPanelAndBriefing ()
	{
		Time.timeScale = 0;
		game = Program.LoadLevel (21);
		Assert.Equal (1, Time.timeScale);
		// LoadLevel sets 90 s before Awake and Start, so 120 shows that they set the time for
		// level 21.
		Assert.Equal (120, game.m_leftTime);
		Saw ("ad: banner hidden\nad: interstitial\npnWait2 shown\ndailGamePlay shown\nmsnPanel shown\n");
		Engine.Run (5);
		Saw ("pnWait2 hidden\npnWait plays FadeScreen\n");
		Engine.Run (2);
		Saw ("msnPanel hidden\n");
	}

	[Fact]
	public void CountdownShowsTimeLeftAndEndsGameAtZero ()
	{
		game.m_leftTime = 125.825f;
		Engine.Run (0.125f);
		// 125.825 less one 0.125 s frame is 125.7, whose 125 whole seconds read 2:05.
		Assert.Equal ("2:05", game.m_text.text);
		game.m_leftTime = 0.25f;
		Engine.Run (0.25f);
		Saw ("m_text: 0:00\npnWait plays FadeScreen\nGame Over\ndailGamePlay hidden\ndailGameOver shown\n");
	}

	[Fact]
	public void PauseHoldsClockUntilResume ()
	{
		game.BtnPause ();
		Saw ("dailPause shown\ndailGamePlay hidden\nad: video\nad: banner\n");
		Engine.Run (3);
		Assert.Equal (90, game.m_leftTime);
		game.BtnResume ();
		Assert.Equal (1, Time.timeScale);
		Saw ("dailGamePlay shown\ndailPause hidden\nad: banner hidden\n");
	}

	[Fact]
	public void DamageEndsGameWhenHealthReachesZero ()
	{
		game.DamagingCar (0.4f);
		Assert.False (game.dailGameOver.activeSelf);
		game.DamagingCar (0.6f);
		Assert.True (game.dailGameOver.activeSelf);
	}

	[Fact]
	public void GameOverHappensOnceAndFreezesTwoGameSecondsLater ()
	{
		game.GameOver ();
		game.GameOver ();
		game.LevelComplete ();
		Saw ("Game Over\ndailGamePlay hidden\ndailGameOver shown\n");
		Engine.Run (2);
		Assert.Contains ("ad: video\nad: banner\n", log.ToString ());
		Assert.Equal (1, Time.timeScale);
		// Two seconds are 16 frames: the ads come in the last of them, and the freeze only one
		// frame later.
		Engine.Run (0.125f);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void LevelCompletePaysOnceStopsClockAndFreezes ()
	{
		int cash = PlayerPrefs.GetInt ("Total_Cash");
		game.LevelComplete ();
		game.LevelComplete ();
		game.GameOver ();
		Saw ("pnWait plays FadeScreen\ndailGamePlay hidden\ndialLevelComplete shown\nPlayerPrefs Total_Cash = " + (cash + 240) + "\n");
		game.m_leftTime = 0.1f;
		Engine.Run (2);
		Saw ("ad: video\nad: banner\n");
		// The clock has stopped, since 0.1 s would have run out in the first frame.
		Assert.Equal (0.1f, game.m_leftTime);
		Assert.Equal (1, Time.timeScale);
		Engine.Run (0.125f);
		Assert.Equal (0, Time.timeScale);
		Program.LoadLevel (1).LevelComplete ();
		Assert.Equal (1, PlayerPrefs.GetInt ("gun1"));
		Program.LoadLevel (38).LevelComplete ();
		Saw ("nextBtn hidden\n");
	}

	[Fact]
	public void NextBtnLoadsNextLevel ()
	{
		Preferences.Instance.UnlockLevel = 2;
		game.LevelComplete ();
		game.NextBtn ();
		Saw ("dialLevelComplete hidden\npnWait plays FadeScreen\nPlayerPrefs Level = 3\nPlayerPrefs UnlockLevel = 3\nscene Loading\n");
		Program.LoadLevel (2).NextBtn ();
		Assert.Equal (3, Preferences.Instance.UnlockLevel);
	}

	[Fact]
	public void BtnReplayLoadsLevelAgain ()
	{
		game.BtnReplay ();
		Saw ("\nscene Loading\n");
	}

	[Fact]
	public void BtnMainMenuFadesToMainMenu ()
	{
		game.BtnMainMenu ();
		Saw ("pnWait plays FadeScreen\nscene MainMenu\n");
	}

	[Fact]
	public void KilledPersonShowsMessageForSevenSeconds ()
	{
		// Eight seconds let the start briefing hide first; SetActive prints only on a change, so
		// msnPanel shown appears anew.
		Engine.Run (8);
		game.KilledPerson ();
		Saw ("gameMsgs: Oh no.. You hit a person\nmsnPanel shown\n");
		Engine.Run (7);
		Saw ("msnPanel hidden\n");
	}

	[Fact]
	public void BriefingShowsStoredTextAgainAndHidesAtOnce ()
	{
		string briefing = game.gameMsgs.text;
		Engine.Run (8);
		game.ShowMsnBriefing ();
		Saw (": " + briefing + "\nmsnPanel shown\n");
		game.HideMsnBriefingNow ();
		Saw ("msnPanel hidden\n");
	}
}
