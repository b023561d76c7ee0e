/*
 * Runs one level's interface and round state. Start shows the briefing panel for 7 seconds and
 * removes the wait panel after 5 seconds, while Update counts down a timer. The round ends through
 * GameOver or LevelComplete, and isFinished makes sure only the first of these takes effect. Each
 * ending fades the screen, swaps the gameplay dialog for a result dialog, shows ads and freezes
 * time 2 seconds later. Pause and resume switch Time.timeScale between 0 and 1. Level progress and
 * cash are saved through Preferences.Instance and PlayerPrefs before a scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {




	public GameObject dailPause;
	public GameObject dailGamePlay;
	public GameObject dailGameOver;
	public GameObject dialLevelComplete;
	public GameObject pnWait;
	public GameObject pnWait2;
	public GameObject pnSetting;
	public GameObject nextBtn;

    public GameObject hrnBtn;
    public GameObject sirenBtn;

    public RectTransform msnPanel;
	public Text gameMsgs;
	private Vector2 orgPos;
	private Vector2 newPos = new Vector2(0,1500);
	private Image playerHealth;
	private float currentHealth;
	private float totalHealth;
	private string lastMsg;

    public AudioClip btnSound;
    private AudioSource _audiosrc;


    /// <summary>
    /// Awake sets this to the most recently woken GameManager, so other scripts can call its
    /// methods without holding a reference.
    /// </summary>
    public static GameManager instance;

    void Awake()
    {

        instance = this;


        DraverelTechAds.Instance.HideBanner();
        DraverelTechAds.Instance.ShowInterstitial();

    }


    void Start ()
	{
        pnWait2.SetActive(true);
        Time.timeScale = 1;
		dailGamePlay.SetActive (true);
		currentHealth = 1;
		totalHealth = 1;
		isFinished = false;

		// Only levels above 20 get a fixed 120-second limit. Other levels keep the m_leftTime
		// value set on the component, and if that value is 0 the countdown never runs.
		if (Preferences.Instance.Level > 20) 
		{
			m_leftTime = 120;
			
		}

		orgPos = msnPanel.transform.position;
		// The starting text is saved so ShowMsnBriefing can show it again. KilledPerson overwrites
		// lastMsg, so every later briefing shows that message instead.
		lastMsg = gameMsgs.text;
			msnPanel.gameObject.SetActive(true);
		StartCoroutine(HideMsnBrfLate());

        // WaitOver runs 5 seconds after Start, so the wait panel clears while the briefing is
        // still visible until the 7-second mark.
        Invoke("WaitOver", 5);


    }

	IEnumerator HideMsnBrfLate ()
	{
        yield return new WaitForSeconds(7);
        msnPanel.gameObject.SetActive (false);
	}

	public void ShowMsnBriefing()
	{
		gameMsgs.text = string.Empty;
		// Shows the stored briefing text, lastMsg, and hides it again 7 seconds later.
		gameMsgs.text = lastMsg;
		msnPanel.gameObject.SetActive (true);
		StartCoroutine(HideMsnBrfLate());
	}

    void WaitOver()
    {
        pnWait2.SetActive(false);
        FadeScreen();
    }


	public void HideMsnBriefingNow()
	{
		msnPanel.gameObject.SetActive (false);
	}
	public void BtnPause()
	{
		Time.timeScale = 0;
		dailPause.SetActive (true);
		dailGamePlay.SetActive (false);
		DraverelTechAds.Instance.ShowVideoAd();
		DraverelTechAds.Instance.ShowBanner();
	}

	public void BtnResume ()
	{
		Time.timeScale = 1;
		dailGamePlay.SetActive (true);
		dailPause.SetActive (false);
		DraverelTechAds.Instance.HideBanner();
    }

	public void NextBtn()
	{
		dialLevelComplete.SetActive (false);
        FadeScreen();
        // Level goes up by one, and UnlockLevel when Level passes it, before the Loading scene starts.
        Preferences.Instance.Level++;
		if (Preferences.Instance.Level > Preferences.Instance.UnlockLevel)
			Preferences.Instance.UnlockLevel++;
		SceneManager.LoadScene("Loading");
	}

	public void BtnMainMenu()
	{
        FadeScreen();
		SceneManager.LoadScene ("MainMenu");
	}


	public void GameOver ()
	{
		// This guard makes a second ending call do nothing, whether it comes from the timer, from
		// damage or from LevelComplete.
		if (isFinished == false) {
			FadeScreen();
			isFinished = true;
			print ("Game Over");
			dailGamePlay.SetActive (false);
			dailGameOver.SetActive (true);
			StartCoroutine (WaitGameOver ());
		}
	}

	IEnumerator WaitGameOver ()
	{
		yield return new WaitForSeconds (0);
			DraverelTechAds.Instance.ShowVideoAd();
			DraverelTechAds.Instance.ShowBanner();
		// WaitForSeconds uses scaled time, so the round keeps running for 2 seconds after the ads
		// before it freezes.
		yield return new WaitForSeconds (2);
		Time.timeScale = 0;
	}

	public void BtnReplay ()
	{
		SceneManager.LoadScene("Loading");
	}

	//Complete Callback

	public void LevelComplete ()
	{
		if (isFinished == false) {
            FadeScreen();
            isFinished = true;
			dailGamePlay.SetActive (false);
			dialLevelComplete.SetActive (true);
			isLC = true;

            // Finishing level 1 writes gun1 as 1 to PlayerPrefs.
            if (Preferences.Instance.Level == 1)
            {
                PlayerPrefs.SetInt("gun1", 1);
            }

            // The reward grows with the level: level 5 adds 100 + 5 * 70 = 450 to Total_Cash.
            PlayerPrefs.SetInt("Total_Cash", PlayerPrefs.GetInt("Total_Cash") + (100 + Preferences.Instance.Level * 70));

            // At level 38 the Next button is hidden, so NextBtn cannot advance past it.
            if (Preferences.Instance.Level == 38)
            {
                nextBtn.SetActive(false);
            }

            StartCoroutine (WaitLevelComplete ());


		}
	}

	IEnumerator WaitLevelComplete ()
	{
		yield return new WaitForSeconds (0);
        DraverelTechAds.Instance.ShowVideoAd();
        DraverelTechAds.Instance.ShowBanner();
		yield return new WaitForSeconds (2);
		Time.timeScale = 0;
	}



	//Area for other Callbacks

	public void BtnMoreGames ()
	{
	}

	public void BtnRateGame ()
	{
	}

	//HUD & Damaging System

	public void DamagingCar (float damage)
	{
		// Health starts at 1, so damage is a fraction of full health. For example, three hits of
		// 0.4 take it to 0.2 and then to -0.2, which calls GameOver.
		currentHealth -= damage;
		if (currentHealth <= 0) {
			GameOver ();
			return;
		}
	}

	public void KilledPerson ()
	{
		lastMsg = "Oh no.. You hit a person";
		ShowMsnBriefing ();
	}


	//Countdown Timer
	public Text m_text;
	public float m_leftTime;
	int Minutes;
	int Seconds;

	bool isFinished;
	bool isLC;

	void Update ()
	{
		// isLC stops the countdown once the level is complete. After a timeout, m_leftTime is at
		// or below 0, so this check stops further ticks.
		if (m_leftTime > 0 && isLC == false) {
			m_leftTime -= Time.deltaTime;
			Minutes = GetLeftMinutes ();
			Seconds = GetLeftSeconds ();
			if (m_leftTime > 0) {
				// With 125.7 seconds left, this shows 2 minutes and 5 seconds as "2:05".
				m_text.text = Minutes + ":" + Seconds.ToString ("00");
			} 
			else {
				GameOver ();
			}
		}
	}

	float GetInitialTime ()
	{
		// This rebuilds a seconds total from the last whole minutes and seconds: 2 and 5 give 125.
		return Minutes * 60 + Seconds;
	}

	int GetLeftMinutes ()
	{
		return Mathf.FloorToInt (m_leftTime / 60);
	}

	int GetLeftSeconds ()
	{
		return Mathf.FloorToInt (m_leftTime % 60);
	}



    public void FadeScreen()
    {
        // This needs an Animator on pnWait that has a state named FadeScreen.
        pnWait.GetComponent<Animator>().Play("FadeScreen");
    }
}
