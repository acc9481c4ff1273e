using UnityEngine;

/// <summary>
/// A level button of the level selection. Holds the level's settings, which _2Selection copies into
/// GameManager, and whether the level is still locked.
/// </summary>
public class unlockingLevels : MonoBehaviour
{
	public int levelNumber;
	public int NumberOfCustomers;
	public int customerTobeServed;
	public int CashPerCustomer;
	public int CashPerActivity;
	public int AverageTask;
	public int TimeInLevel;
	public bool IsTutorial;
	public GameObject PopUp;

	// True while the level is locked, so _2Selection shows PopUp instead of loading it.
	public bool Unlocking;

	void Start ()
	{
		// "Level" + number is set to 1 when the level is unlocked: by MainMenu for level 1, by a
		// win for the next level.
		Unlocking = PlayerPrefs.GetInt ("Level" + levelNumber) != 1;
	}
}
