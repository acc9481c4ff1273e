using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Play
{
	static Vector3 Position(string name)
	{
		return Find(name).transform.position;
	}

	[Fact]
	public void LevelStartShowsTheCountersSeatsGuestsAndUnlockedPlaces()
	{
		PlayerPrefs.SetInt("Coins", 40);
		Customer guest = Seated();
		Assert.Equal("40", Get<Text>("Coins").text);
		Assert.Equal("0/2", Get<Text>("Customers").text);
		// Pick and Seated advance about 10.2 seconds in all, so 02:19 is what is left of level 2's
		// countdown at that point.
		Assert.Equal("02:19", Get<Text>("Timer").text);
		Assert.Equal(new Vector3(-0.72f, -2.11f, 0), guest.transform.position);
		Assert.True(guest.transform.GetChild(3).gameObject.activeSelf);
		// Opening the level selection unlocks door1 and door2 but not door3, so child 2 shows on
		// door3 and stays hidden on door1.
		Assert.False(Find("door1").transform.GetChild(2).gameObject.activeSelf);
		Assert.True(Find("door3").transform.GetChild(2).gameObject.activeSelf);
		// ChefDoor is unlocked on opening the selection but SweeperDoor is not set here, so only
		// the Chef is placed.
		Assert.NotNull(Find("Chef"));
		Assert.Null(Find("Sweeper"));
	}

	[Fact]
	public void TappedGuestWalksToTheDeskWhichWaitsForAKey()
	{
		Customer guest = AtDesk();
		Assert.Equal(new Vector3(0.92f, -1.38f, 0), guest.transform.position);
		// The keygride animator runs while the guest waits for its key, and forCustomers stays
		// false until the desk is free again.
		Assert.True(Get<Animator>("keygride").enabled);
		Assert.False(GameManager.Instance.forCustomers);
	}

	[Fact]
	public void DeskTapGivesAFreeRoomASecondLater()
	{
		Customer guest = AtDesk();
		Tap(1.45f, -1.16f);
		// The key comes between 0.9 and 1.1 seconds after the desk tap.
		Wait(0.9f);
		Assert.Null(guest.room);
		Wait(0.2f);
		// Only door1 and door2 are unlocked by default, so the room index is 0 or 1, and the key
		// sprite is named after the index plus one: room 1 gives key2.
		Assert.InRange(guest.roomNumber, 0, 1);
		SpriteRenderer image = guest.transform.GetChild(4).GetComponent<SpriteRenderer>();
		Assert.Equal("key" + (guest.roomNumber + 1), image.sprite.name);
		Assert.Equal(1, image.color.a);
		Assert.True(guest.room.GetComponent<doorTapping>().canTapped);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(3)]
	public void DoorTapWalksTheGuestToItsRoomWhoseDoorOpensAndCloses(int room)
	{
		// Unlocking door4 and marking the other unlocked doors occupied leaves one free room;
		// door3 stays locked, so index 2 is never tried. For room 3 this marks door1 and door2, so
		// the key must be for door4.
		PlayerPrefs.SetInt("door4", 1);
		Customer guest = AtDesk();
		foreach (int other in new[] { 0, 1, 3 }.Where(other => other != room))
			Find("door" + (other + 1)).GetComponent<doorTapping>().isOccupied = true;
		Tap(1.45f, -1.16f);
		Wait(1.1f);
		GameObject door = guest.room;
		Assert.Equal("door" + (room + 1), door.name);
		Tap(door.transform.position);
		// Child 0 of the door turns on once the guest arrives, which then stands at the door's x
		// and within 0.06 of its y.
		Assert.True(Until(() => door.transform.GetChild(0).gameObject.activeSelf, 40));
		Assert.Equal(door.transform.position.x, guest.transform.position.x);
		Assert.Equal(door.transform.position.y, guest.transform.position.y, 0.06f);
		Wait(1.1f);
		Assert.True(door.transform.GetChild(1).gameObject.activeSelf);
		Assert.True(Until(() => Request(door).activeSelf, 10));
	}

	[Fact]
	public void MatchingStaffWorksAtTheDoorForThreeSecondsAndTheRequestCounts()
	{
		Customer guest = AtDesk();
		GameObject door = Requesting(guest);
		// Selecting the request and then the matching staff spot, service 0 at (-1.57, -1.38),
		// sends the Chef to the door playing Working and hides the request.
		Tap(Request(door).transform.position);
		Tap(Staff(0));
		Assert.Equal(door.transform.position, Position("Chef"));
		Assert.Equal("Working", Get<Animator>("Chef").state);
		Assert.False(Request(door).activeSelf);
		// The served count rises only when the three-second job ends: still 0 at 2.8 seconds, 1 at
		// 3.1, with the Chef back at its spot.
		Wait(2.8f);
		Assert.Equal(0, guest.properlySeverdDemand);
		Wait(0.3f);
		Assert.Equal(Staff(0), Position("Chef"));
		Assert.Equal(1, guest.properlySeverdDemand);
		Assert.True(Until(() => Request(door).activeSelf || Out(guest), 11));
	}

	[Fact]
	public void WrongStaffDropsTheSelection()
	{
		PlayerPrefs.SetInt("SweeperDoor", 1);
		GameObject door = Requesting(AtDesk());
		int wanted = Request(door).GetComponent<demandTapping>().demandNumber;
		Tap(Request(door).transform.position);
		// Staff(1 - wanted) is the other service, e.g. (-2.32, -1.38) for request 0. The wrong tap
		// clears demandTapped to -1, so the later right tap has no selection and moves nobody.
		Tap(Staff(1 - wanted));
		Assert.Equal(-1, GameManager.Instance.demandTapped);
		Tap(Staff(wanted));
		Assert.True(Request(door).activeSelf);
		Assert.Equal(Staff(wanted), Position(wanted == 0 ? "Chef" : "Sweeper"));
	}

	[Fact]
	public void UnansweredRequestExpiresAndTheNextFollows()
	{
		Customer guest = AtDesk();
		GameObject door = Requesting(guest);
		// The request is still up after 43 seconds and gone within 2 more; then the next request
		// or the guest's exit follows within 11.
		Wait(43);
		Assert.True(Request(door).activeSelf);
		Assert.True(Until(() => !Request(door).activeSelf, 2));
		Assert.True(Until(() => Request(door).activeSelf || Out(guest), 11));
	}

	[Fact]
	public void CheckoutPaysForTheServedRequestsAndTheGuestLeavesHappy()
	{
		PlayerPrefs.SetInt("Coins", 5);
		Customer guest = AtDesk();
		GameObject door = Requesting(guest);
		CheckOut(guest, door);
		Assert.False(door.GetComponent<doorTapping>().isOccupied);
		Assert.True(Until(() => PlayerPrefs.GetInt("Coins") != 5, 25));
		Assert.Equal(new Vector3(0.35f, -1.38f, 0), guest.transform.position);
		// Checkout at level 2 pays 10 per served request plus 20 for the guest: two served
		// requests turn 5 coins into 45.
		int coins = 5 + guest.properlySeverdDemand * 10 + 20;
		Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("" + coins, Get<Text>("Coins").text);
		Assert.True(Until(() => GameManager.Instance.HappyCounter == 1, 8));
		Assert.Equal("1/2", Get<Text>("Customers").text);
		Assert.Equal(-5.56f, guest.transform.position.x);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ImpatientGuestLeavesUnhappyAndFreesItsPlace(bool atDesk)
	{
		Customer guest = atDesk ? AtDesk() : Seated();
		// After 98 seconds the guest has not given up; within 3 more its child 0 shows and it
		// frees the desk or sofa 0, and within 12 it has left and counts as unhappy.
		Wait(98);
		Assert.Equal(0, GameManager.Instance.UnhappyCounter);
		Assert.True(Until(() => guest.transform.GetChild(0).gameObject.activeSelf, 3));
		Assert.True(atDesk ? GameManager.Instance.forCustomers : !Get<GamePlay>("GamePlay").sofa[0]);
		Assert.True(Until(() => GameManager.Instance.UnhappyCounter == 1, 12));
		Assert.Equal(-5.56f, guest.transform.position.x);
		// A desk tap afterwards hands the departed guest no key.
		Tap(1.45f, -1.16f);
		Wait(1.1f);
		Assert.Null(guest.room);
	}

	[Fact]
	public void WinningShowsThePopupSavesStarsAndUnlocksTheNextLevel()
	{
		// One checked-out guest wins level 1: three stars and the Level2 unlock are saved, and
		// time stops between 2.9 and 3.1 seconds after the popup.
		Customer guest = AtDesk(1);
		CheckOut(guest, Requesting(guest));
		Assert.True(Until(() => Find("FinishPopup") != null, 40));
		Assert.Equal("level complete", Get<GamePlay>("GamePlay").LevelFinishPopup.transform.GetChild(2).GetChild(0).GetComponent<Image>().sprite.name);
		Assert.True(Get<ParticleSystem>("CompletionParticles").isPlaying);
		Assert.True(Get<AudioSource>("youDidit").isPlaying);
		Assert.All(new[] { "Star11", "Star12", "Star13", "Level2" }, key => Assert.Equal(1, PlayerPrefs.GetInt(key)));
		Wait(2.9f);
		Assert.Equal(1, Time.timeScale);
		Wait(0.2f);
		Assert.Equal(0, Time.timeScale);
		Click("NextLevel");
		Assert.Equal(1, Time.timeScale);
		Click("Level2");
		Wait(0.1f);
		Assert.Equal(2, GameManager.Instance.levelNumber);
	}

	[Fact]
	public void TargetReachedEndsTheLevelBeforeEveryGuestIsHandled()
	{
		Pick(2);
		GamePlay play = Get<GamePlay>("GamePlay");
		// Two direct happy exits reach level 2's target, shown as 0/2 at the start, and end the
		// level at once.
		play.afterCustomerwentHappy();
		Assert.Null(Find("FinishPopup"));
		play.afterCustomerwentHappy();
		Assert.NotNull(Find("FinishPopup"));
		Assert.Equal("2", Get<Text>("Happy").text);
		Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
	}

	[Fact]
	public void CountdownRunningOutShortOfTheTargetFails()
	{
		Pick(2);
		// Pick plus 148.5 seconds is still inside the countdown; one second later it has run out
		// short of the target, so Level3 stays locked, taps are blocked and time stops about 3
		// seconds later.
		Wait(148.5f);
		Assert.Null(Find("FinishPopup"));
		Wait(1);
		Assert.Equal("level failed", Get<Image>("ResultImage").sprite.name);
		Assert.True(Get<AudioSource>("dont give up").isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("Level3"));
		Assert.False(GameManager.Instance.CanTap);
		Wait(3.1f);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LockedDoorOpensTheUnlockDialogAndHoldsTheGameUntilClosed()
	{
		Customer guest = Seated();
		// Tapping this locked door pauses time, blocks taps, mutes the seated guest and turns off
		// the listed door colliders; CloseUnlock undoes each of these.
		Tap(0.381f, 0.308f);
		Assert.NotNull(Find("UnlockDialog"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(GameManager.Instance.CanTap);
		Assert.Equal(0, guest.GetComponent<AudioSource>().volume);
		Assert.All(new[] { "door1", "door6", "ChefDoor", "LaundryDoor" }, door => Assert.False(Get<BoxCollider2D>(door).enabled));
		Click("CloseUnlock");
		Assert.Null(Find("UnlockDialog"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(GameManager.Instance.CanTap);
		Assert.Equal(1, guest.GetComponent<AudioSource>().volume);
		Assert.All(new[] { "door1", "door6", "ChefDoor", "LaundryDoor" }, door => Assert.True(Get<BoxCollider2D>(door).enabled));
	}

	[Fact]
	public void PauseResumeRestartAndMainMenu()
	{
		Seated();
		Click("Pause");
		// With time scale 0 the timer text stays the same over 2 seconds of frames.
		string time = Get<Text>("Timer").text;
		Wait(2);
		Assert.Equal(time, Get<Text>("Timer").text);
		Assert.Equal(0, Time.timeScale);
		Click("Resume");
		Assert.Null(Find("PausePopup"));
		Assert.Equal(1, Time.timeScale);
		GameObject level = Find("GamePlay");
		Click("Pause");
		Click("Restart");
		Assert.NotSame(level, Find("GamePlay"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, GameManager.Instance.CustomerGeneratedInScene);
		Click("Pause");
		Click("MainMenu");
		Assert.NotNull(Find("MainMenu"));
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData("Rate")]
	[InlineData("Later")]
	public void RatingPopupWaitsForItsAnswerThenStartsTheLevel(string answer)
	{
		// Level 3 with Rateus unset and the network reachable shows the rating popup and holds
		// back the first guest until it is answered; only Rate opens the store page and saves
		// Rateus as 1.
		Pick(3);
		Wait(1);
		Assert.NotNull(Find("RatePopup"));
		Assert.Empty(Guests);
		Click(answer);
		Wait(1);
		Assert.Null(Find("RatePopup"));
		Assert.Single(Guests);
		Assert.Equal("02:58", Get<Text>("Timer").text);
		Assert.Equal(answer == "Rate", Log.Contains("[open market://details?id="));
		Assert.Equal(answer == "Rate" ? 1 : 0, PlayerPrefs.GetInt("Rateus"));
	}

	[Fact]
	public void RatingPopupIsSkippedWhenRatedOrOffline()
	{
		PlayerPrefs.SetInt("Rateus", 1);
		Pick(3);
		Assert.Null(Find("RatePopup"));
		PlayerPrefs.SetInt("Rateus", 0);
		Application.internetReachability = NetworkReachability.NotReachable;
		Pick(3);
		Assert.Null(Find("RatePopup"));
		Assert.Single(Guests);
	}

	[Fact]
	public void TutorialPointsAtEachStepAndRunsNoTimers()
	{
		Customer guest = Seated(1, tutorial: true);
		SpriteRenderer pointer = Get<SpriteRenderer>("Indicator");
		Assert.Equal(new Vector3(-0.69f, -2.48f, 0), pointer.transform.position);
		Tap(-0.72f, -2.11f);
		Assert.Equal(0, pointer.color.a);
		// 104.1 seconds at the desk, past the 98 that make a normal guest give up, change nothing
		// in the tutorial, and the timer text stays null.
		Wait(104.1f);
		Assert.Equal(new Vector3(1.45f, -1.16f, 0), pointer.transform.position);
		Assert.Equal(new Vector3(0.92f, -1.38f, 0), guest.transform.position);
		GameObject door = Requesting(guest);
		Assert.Equal("door1", door.name);
		Assert.Equal(new Vector3(-1.57f, 0, 0), pointer.transform.position);
		Wait(50);
		Assert.True(Request(door).activeSelf);
		Tap(Request(door).transform.position);
		Assert.Equal(Staff(0), pointer.transform.position);
		Assert.Equal(1, pointer.color.a);
		Tap(Staff(0));
		Assert.Equal(0, pointer.color.a);
		Assert.True(Until(() => Out(guest), 25));
		Assert.Equal(new Vector3(-1.58f, 0.06f, 0), pointer.transform.position);
		Assert.Null(Get<Text>("Timer").text);
	}
}
