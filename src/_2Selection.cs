/*
 * Runs the level selection screen. It shows the saved coins, and when a level button is clicked it
 * copies that button's level settings into GameManager, resets the per-level counters and state,
 * then loads scene 2 through callingAds. A locked button only opens its own popup instead. Escape
 * returns to scene 0, and the screen orientation is reapplied every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;




public class _2Selection : MonoBehaviour
{

	public Text CoinsText;

	// Use this for initialization
	void Start ()
	{
		Camera.main.aspect = 1.5f;
		// These three keys are set to 1 every time this screen opens, whatever their earlier
		// values.
		PlayerPrefs.SetInt ("door1", 1);
		PlayerPrefs.SetInt ("door2", 1);
		PlayerPrefs.SetInt ("ChefDoor", 1);

		CoinsText.text = "" + PlayerPrefs.GetInt ("Coins");
		

	}

	public void SelectingButton ()
	{
		GameObject.Find ("LevelSelectionBtn").GetComponent<AudioSource> ().Play ();

		// The clicked button is read from the EventSystem, so this must be called from a UI button
		// that carries an unlockingLevels component.
		GameObject selecte = EventSystem.current.currentSelectedGameObject;

		if (!selecte.GetComponent<unlockingLevels> ().Unlocking) {

			GameManager.Instance.levelNumber = selecte.GetComponent<unlockingLevels> ().levelNumber;

			GameManager.Instance.NumberOfCustomers = selecte.GetComponent<unlockingLevels> ().NumberOfCustomers;
			GameManager.Instance.customerTobeServed = selecte.GetComponent<unlockingLevels> ().customerTobeServed;
			GameManager.Instance.CashPerCustomer = selecte.GetComponent<unlockingLevels> ().CashPerCustomer;
			GameManager.Instance.CashPerActivity = selecte.GetComponent<unlockingLevels> ().CashPerActivity;
			GameManager.Instance.AverageTask = selecte.GetComponent<unlockingLevels> ().AverageTask;
			GameManager.Instance.TimeInLevel = selecte.GetComponent<unlockingLevels> ().TimeInLevel;

			GameManager.Instance.CanTap = true;
			GameManager.Instance.forCustomers = true;
			GameManager.Instance.isOncounter = false;
			GameManager.Instance.isRoomAvailble = true;
			GameManager.Instance.generatingDemand = 0;
			GameManager.Instance.demandTapped = -1;
			GameManager.Instance.doorOfDemand = null;

			GameManager.Instance.HappyCounter = 0;
			GameManager.Instance.UnhappyCounter = 0;
			GameManager.Instance.servedCounter = 0;
			GameManager.Instance.CustomerGeneratedInScene = 0;

			// The tutorial flag is consumed by the first level ever chosen: that level's
			// IsTutorial value is used once, and every later selection runs without the tutorial
			// because the key is then 1.
			if (PlayerPrefs.GetInt ("Tutorial") == 1)
				GameManager.Instance.IsTutorial = false;
			else 
			{
				PlayerPrefs.SetInt ("Tutorial", 1);
				GameManager.Instance.IsTutorial = selecte.GetComponent<unlockingLevels> ().IsTutorial;
			}

			callingAds (selecte.GetComponent<unlockingLevels> ().levelNumber);

		} else {
			selecte.GetComponent<unlockingLevels> ().PopUp.SetActive (true);
		}

	}

	void Update()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel (0);
		}

	}
	public void BtnSound ()
	{
		GameObject.Find ("GamePlayBtn").GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// The order of the tests decides the branch: level 1 first, then even levels, then other
	/// multiples of 3. For example, 6 takes the even branch, 9 takes the multiple-of-3 branch, and
	/// 5 loads with no ad call. Every branch ends by loading scene 2.
	/// </summary>
	public void callingAds(int level)
	{
		if (level == 1) {
			print (1);
			TsAdsManager.showfb ();
			Application.LoadLevel (2);
		} 
		else if (level % 2 == 0) {
			print (2);
			GameObject.Find ("Canvas").GetComponent<ShowImage> ().showimage ();
			Application.LoadLevel (2);
		} 
		else if (level % 3 == 0) {
			print (3);
			TsAdsManager.showvungleAds ();
			Application.LoadLevel (2);
		} 
		else 
		{
			print (4);
			Application.LoadLevel (2);
		}
	}
}
