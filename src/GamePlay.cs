/*
 * Runs one level: it optionally shows a rate prompt, spawns customers onto free sofa slots, counts
 * down a timer, credits coins for served demands, and finally shows a win or fail popup. Spawning
 * chains itself through Invoke. A spawn may schedule another after 5–8 seconds, and each happy or
 * unhappy outcome schedules one too, until GameManager's customer count is reached. Counters and
 * the tap lock live on GameManager and are shared with other scripts. The results screen comes
 * from the timer running out or from the served and happy counts, and time freezes 3 seconds after
 * it opens.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class GamePlay : MonoBehaviour
{
	public GameObject[] customers;

	private int customerGeneratedinScene;
	/// <summary>
	/// Coins earned in this level only, shown on the results screen; PlayerPrefs "Coins" holds the
	/// running total.
	/// </summary>
	private int coinsEarnedInLevel;
	public GameObject TableCoins;

	[Space(20)]
	public Sprite[] demands;

	[Space(20)]
	public Text timerText;
	public Text CoinsText;
	public Text customerText;
	public bool forTimer;
	private float timerCount;

	[Space(20)]
	public GameObject LevelFinishPopup;
	public GameObject PausePopup;
	public Text[] forLevelComplete;
	public Sprite LevelComplete;
	public Sprite LevelFail;
	public GameObject rateusPopup;

	//this list is for generated customer
	public List<GameObject> GeneratedCustomer = new List<GameObject>();

	//this array is for sofa true means occupied
	public bool[] sofa = new bool[4];

	// Use this for initialization
	void Start()
	{
		Camera.main.aspect = 1.5f;
		CoinsText.text = "" + PlayerPrefs.GetInt("Coins");
		customerText.text = GameManager.Instance.HappyCounter + "/" + GameManager.Instance.customerTobeServed;
		timerCount = GameManager.Instance.TimeInLevel;
		customerGeneratedinScene = 0;

		// The rate prompt appears only when online, on every third level, and before the player
		// has rated. For example, level 6 with Rateus 0 waits for rated or later before spawning.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{	
			if (GameManager.Instance.levelNumber % 3 == 0)
			{
				if (PlayerPrefs.GetInt("Rateus") == 0)
				{
					rateusPopup.SetActive(true);
				}
				else
				{
					generatingCustomer();
					if (!GameManager.Instance.IsTutorial)
						forTimer = true;
				}
			}
			else
			{
				generatingCustomer();
				if (!GameManager.Instance.IsTutorial)
					forTimer = true;
			}
		}
		else
		{
			generatingCustomer();
			if (!GameManager.Instance.IsTutorial)
				forTimer = true;
		}
	}

	/// <summary>
	/// Stores the Rateus flag so the prompt never reappears, then starts the level through later.
	/// </summary>
	public void rated()
	{
		TsAdsManager.RateUs();
		rateusPopup.SetActive(false);
		    PlayerPrefs.SetInt("Rateus", 1);
		later();
	}

	/// <summary>
	/// Starts the level the same way Start does when no prompt is shown; the timer never runs in
	/// the tutorial.
	/// </summary>
	public void later()
	{
		generatingCustomer();
		rateusPopup.SetActive(false);
		if (!GameManager.Instance.IsTutorial)
			forTimer = true;
	}


	// Update is called once per frame
	void Update()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if (forTimer)
		{
			// The countdown runs while at least one second remains, so 75.4 displays 01:15. Once
			// it drops below one, the results screen opens once and clearing forTimer stops the
			// repeat.
			if (timerCount >= 1)
			{
				timerCount = timerCount - Time.deltaTime;
				float minuts = Mathf.FloorToInt(timerCount / 60);
				float seconds = Mathf.FloorToInt(timerCount % 60);
				timerText.GetComponent<Text>().text = string.Format("{0:00}:{1:00}", minuts, seconds);
			}
			else
			{

				settingUi();
				forTimer = false;
			}
		}
	}

	//This method is used for coin generation when demand is satisfied by player
	public void CoinsGeneration(int services)
	{
		GameObject.Find("CoinMovingSound").GetComponent<AudioSource>().Play();
		// Payout is services times CashPerActivity plus a flat CashPerCustomer; for example, 2
		// services at 10 plus 5 gives 25.
		int cash = services * GameManager.Instance.CashPerActivity;
		cash += GameManager.Instance.CashPerCustomer;
		// Makes the table coins opaque again so the tween below can fade them out over 2 seconds
		// after a 1 second delay.
		TableCoins.GetComponent<SpriteRenderer>().color = Color.white;

		coinsEarnedInLevel = coinsEarnedInLevel + cash;

		cash = PlayerPrefs.GetInt("Coins") + cash;
		PlayerPrefs.SetInt("Coins", cash);

		CoinsText.text = "" + PlayerPrefs.GetInt("Coins");
		TableCoins.GetComponent<SpriteRenderer>().DOColor(new Color(1.0f, 1.0f, 1.0f, 0.0f), 2).SetDelay(1).OnComplete(() =>
		{

		});

	}

	public void MainMenu()
	{
		// Restores time scale, because pause and the end screen set it to 0 and the value persists
		// into the next scene.
		Time.timeScale = 1f;
		Application.LoadLevel(0);
	}

	public void pause()
	{
		PausePopup.SetActive(true);
		GameManager.Instance.CanTap = false;
		Time.timeScale = 0;
		// Mutes each spawned customer while paused; Resume sets the volume back to 1.
		for (int i = 0; i < GeneratedCustomer.Count; i++)
		{
			GeneratedCustomer[i].GetComponent<AudioSource>().volume = 0;
		}
	}

	public void Resume()
	{
		PausePopup.SetActive(false);
		GameManager.Instance.CanTap = true;
		Time.timeScale = 1f;
		for (int i = 0; i < GeneratedCustomer.Count; i++)
		{
			GeneratedCustomer[i].GetComponent<AudioSource>().volume = 1;
		}
	}

	public void Restart()
	{
		// Zeroes GameManager counters and clears the demand selection so the reloaded level starts
		// fresh.
		Time.timeScale = 1f;
		GameManager.Instance.CanTap = true;
		GameManager.Instance.forCustomers = true;
		GameManager.Instance.isRoomAvailble = true;
		GameManager.Instance.generatingDemand = 0;
		GameManager.Instance.demandTapped = -1;
		GameManager.Instance.doorOfDemand = null;
		GameManager.Instance.HappyCounter = 0;
		GameManager.Instance.UnhappyCounter = 0;
		GameManager.Instance.servedCounter = 0;
		GameManager.Instance.CustomerGeneratedInScene = 0;
		GameManager.Instance.isOncounter = false;
		Application.LoadLevel(2);
	}


	//This is for generating the customer and each one is checking that maximum number of customers is not created
	public void generatingCustomer()
	{
		print("generated in scene " + GameManager.Instance.NumberOfCustomers);
		print("generated in scene " + GameManager.Instance.CustomerGeneratedInScene);
		// Spawning stops once CustomerGeneratedInScene equals NumberOfCustomers.
		if (GameManager.Instance.NumberOfCustomers != GameManager.Instance.CustomerGeneratedInScene)
		{
			GameManager.Instance.CustomerGeneratedInScene++;
			int randomNo = Random.Range(0, customers.Length);
			GameObject child = Instantiate(customers[randomNo], new Vector3(-5.56f, -1.31f, 0), Quaternion.identity);
			GeneratedCustomer.Add(child);
			// Takes the first free sofa slot; if all four are occupied, no slot is assigned here.
			for (int i = 0; i < sofa.Length; i++)
			{
				if (!sofa[i])
				{
					sofa[i] = true;
					child.GetComponent<Customer>().sofaNumber = i;
					break;
				}
			}

			// The integer Range excludes 3, so there is a two-in-three chance of chaining another
			// spawn.
			int num = Random.Range(0, 3);
			if (num == 1 || num == 2)
			{
				float timeGenearted = Random.Range(5.0f, 8.0f);
				Invoke("generatingCustomer", timeGenearted);
			}
		}
	}

	//when customer goes unhappy
	public void afterCustomerwentUnhappy()
	{
		GameManager.Instance.servedCounter++;
		GameManager.Instance.UnhappyCounter++;
		print("served " + GameManager.Instance.servedCounter);
		// The level ends when the served count reaches the total number of customers; otherwise
		// another spawn is queued.
		if (GameManager.Instance.servedCounter == GameManager.Instance.NumberOfCustomers)
		{
			settingUi();
		}
		else
		{
			float timeGenearted = Random.Range(5.0f, 8.0f);
			Invoke("generatingCustomer", timeGenearted);
		}
	}

	//when he is happy
	public void afterCustomerwentHappy()
	{
		GameManager.Instance.servedCounter++;
		GameManager.Instance.HappyCounter++;
		customerText.text = GameManager.Instance.HappyCounter + "/" + GameManager.Instance.customerTobeServed;

		print("served " + GameManager.Instance.servedCounter);
		print("customer " + GameManager.Instance.NumberOfCustomers);
		// Also ends early once the happy count reaches the target, even if customers remain.
		if (GameManager.Instance.servedCounter == GameManager.Instance.NumberOfCustomers || GameManager.Instance.customerTobeServed == GameManager.Instance.HappyCounter)
		{
			settingUi();
		}
		else
		{
			float timeGenearted = Random.Range(5.0f, 8.0f);
			Invoke("generatingCustomer", timeGenearted);
		}
	}

	public void settingUi()
	{
		// Stops customer audio and disables room, chef, sweeper and laundry colliders so taps
		// behind the popup do nothing.
		for (int i = 0; i < GeneratedCustomer.Count; i++)
		{
			GeneratedCustomer[i].GetComponent<AudioSource>().Stop();
		}
		for (int j = 0; j < GameObject.Find("keygride").GetComponent<keyAssiging>().Rooms.Count; j++)
		{
			GameObject.Find("keygride").GetComponent<keyAssiging>().Rooms[j].GetComponent<BoxCollider2D>().enabled = false;
		}
		GameObject.Find("ChefDoor").GetComponent<BoxCollider2D>().enabled = false;
		GameObject.Find("SweeperDoor").GetComponent<BoxCollider2D>().enabled = false;
		GameObject.Find("LaundryDoor").GetComponent<BoxCollider2D>().enabled = false;

		// Slots 0–4 show the target, happy, unhappy, coins from this level and total coins.
		forLevelComplete[0].text = "" + GameManager.Instance.customerTobeServed;
		forLevelComplete[1].text = "" + GameManager.Instance.HappyCounter;
		forLevelComplete[2].text = "" + GameManager.Instance.UnhappyCounter;
		forLevelComplete[3].text = "" + coinsEarnedInLevel;
		forLevelComplete[4].text = "" + PlayerPrefs.GetInt("Coins");
		// Only reaching the happy target wins. Level 4, for example, writes Star41, Star42 and
		// Star43, then unlocks Level5.
		if (GameManager.Instance.customerTobeServed == GameManager.Instance.HappyCounter)
		{
			LevelFinishPopup.transform.GetChild(2).GetChild(0).gameObject.GetComponent<Image>().sprite = LevelComplete;
			GameObject.Find("CompletionParticles").GetComponent<ParticleSystem>().Play();
			GameObject.Find("youDidit").GetComponent<AudioSource>().Play();

			PlayerPrefs.SetInt("Star" + GameManager.Instance.levelNumber + "" + 1, 1);
			PlayerPrefs.SetInt("Star" + GameManager.Instance.levelNumber + "" + 2, 1);
			PlayerPrefs.SetInt("Star" + GameManager.Instance.levelNumber + "" + 3, 1);

			PlayerPrefs.SetInt("Level" + (GameManager.Instance.levelNumber + 1),1);
		}		
		else
		{
			LevelFinishPopup.transform.GetChild(2).GetChild(0).gameObject.GetComponent<Image>().sprite = LevelFail;
			GameObject.Find("dont give up").GetComponent<AudioSource>().Play();
		}
		LevelFinishPopup.SetActive(true);

		GameManager.Instance.CanTap = false;
		GameManager.Instance.forCustomers = false;
		// Invoke uses scaled time, so the freeze comes 3 seconds later and lets the particles and
		// sounds play first.
		Invoke("waitforParticles",3f);

	}
	void waitforParticles(){
		Time.timeScale = 0f;
	}

	public void Nextlevel()
	{
		// Loads scene 1 and undoes the freeze set by waitforParticles.
		Application.LoadLevel(1);
		Time.timeScale = 1f;
	}
}
