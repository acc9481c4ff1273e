/*
 * Builds the three scenes that Engine loads by index: 0 the main menu, 1 the level selection and 2
 * the gameplay. Each builder runs after the previous scene's unkept objects are cleared. Small
 * helpers create objects under a parent at a local offset and attach sprites named after their
 * object, buttons wired to a script method, labels, silent sound sources, animators and box
 * colliders. Each scene then fills its scripts' public fields with these objects. The child order
 * inside doors, guests and the finish popup is fixed because other code reaches those parts by
 * index.
 */
using System.Collections.Generic;
using System.Linq;
using Anima2D;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes as the Unity editor would hold them: the objects that the scripts
/// find, reference or tap, with blank placeholder art.
/// </summary>
public static class Scenes
{
	/// <summary>The stand-in ad server in stubs/adserver, on this machine.</summary>
	public static string AdServer = "http://127.0.0.1:8765";

	// Per level: customers, happy target, cash per customer, cash per request, average requests,
	// seconds. Level 1 is the tutorial.
	static readonly int[,] levels =
	{
		{ 1, 1, 20, 10, 2, 180 },
		{ 6, 2, 20, 10, 2, 150 },
		{ 6, 3, 25, 10, 2, 180 },
		{ 7, 3, 25, 15, 3, 210 },
		{ 8, 4, 30, 15, 3, 240 },
		{ 8, 4, 30, 15, 3, 240 },
	};

	public static void Register()
	{
		Engine.AddScene(0, MainMenuScene);
		Engine.AddScene(1, SelectionScene);
		Engine.AddScene(2, GameplayScene);
	}

	/// <summary>
	/// The parent is set before the local position, so x and y are offsets from the parent;
	/// activity is set last and applies to this object, its children following through
	/// activeInHierarchy.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		g.SetActive(active);
		return g;
	}

	static SpriteRenderer Picture(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		SpriteRenderer renderer = Make(name, parent, x, y, active).AddComponent<SpriteRenderer>();
		// The sprite takes the object's name, which is what Host.Look prints for it.
		renderer.sprite = new Sprite { name = name };
		return renderer;
	}

	static GameObject Button(string name, UnityAction action, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject button = Make(name, parent, x, y);
		button.AddComponent<Button>().onClick.AddListener(action);
		return button;
	}

	static Text Label(string name, GameObject parent = null)
	{
		return Make(name, parent).AddComponent<Text>();
	}

	/// <summary>
	/// Each sound gets its own root object with an AudioSource that is not playing.
	/// </summary>
	static void Sounds(params string[] names)
	{
		foreach (string name in names)
			Make(name).AddComponent<AudioSource>();
	}

	static GameObject Animated(GameObject g, bool enabled = false)
	{
		g.AddComponent<Animator>().enabled = enabled;
		return g;
	}

	static BoxCollider2D Collider(GameObject g, float width, float height)
	{
		BoxCollider2D collider = g.AddComponent<BoxCollider2D>();
		collider.size = new Vector2(width, height);
		return collider;
	}

	static void MainMenuScene()
	{
		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.character = Animated(Picture("Character", null, -8, -0.5f).gameObject);
		menu.logo = Animated(Picture("Logo", null, -1.89f, 5).gameObject);
		GameObject canvas = Make("MenuCanvas");
		menu.playbtn = Animated(Button("Play", menu.Play, canvas, -132, -600));
		menu.rateusbtn = Animated(Button("RateUs", menu.rateus, canvas, -314, -600));
		menu.policybtn = Button("Policy", menu.policy_Btn, canvas, -600, 250);
		menu.policyPopup = Make("PolicyPopup", canvas, active: false);
		Button("OK", menu.policy_ok, menu.policyPopup);
		menu.exitPopup = Make("ExitPopup", canvas, active: false);
		Button("Yes", menu.yes, menu.exitPopup);
		Button("No", menu.no, menu.exitPopup);
		menu.loadingscene = Make("LoadingScreen", active: false);
		menu.loadingbar = Picture("LoadingBar", menu.loadingscene).gameObject;
		// Zero width, so Look prints LoadingBar without a size until the width grows.
		menu.loadingbar.GetComponent<SpriteRenderer>().size = new Vector2(0, 0.2f);
		Sounds("letsplay", "GamePlayBtn");

		GameObject music = Make("BgSound");
		// The music is already playing when BgSoundController is added, since AddComponent runs
		// the controller's Awake straight away.
		music.AddComponent<AudioSource>().Play();
		music.AddComponent<BgSoundController>();

		TsAdsManager ads = Make("TsAdsManager").AddComponent<TsAdsManager>();
		// These fields, like LoadImage.AdServer below, are set after AddComponent has already run
		// Awake, so only Start and later calls see them.
		ads.PSUnityID = "1000001";
		ads.PSVungleAd = "vungle-app-id";
		ads.PSPlacementID = "vungle-placement";
		ads.GooglePackage = "com.example.hotel";
		Make("LoadImage").AddComponent<LoadImage>().AdServer = AdServer;
	}

	static void SelectionScene()
	{
		_2Selection selection = Make("LevelSelection").AddComponent<_2Selection>();
		selection.CoinsText = Label("Coins");
		Sounds("LevelSelectionBtn", "GamePlayBtn");

		GameObject canvas = Make("Canvas");
		for (int i = 0; i < levels.GetLength(0); i++)
		{
			// popup is declared inside the loop, so each Close lambda captures its own level's
			// popup rather than the last one.
			GameObject popup = Make("Locked" + (i + 1), canvas, active: false);
			Button("Close", () => { selection.BtnSound(); popup.SetActive(false); }, popup);
			// Buttons sit 120 apart starting at -300: Level1 at -300, Level6 at 300.
			unlockingLevels level = Button("Level" + (i + 1), selection.SelectingButton, canvas, -300 + 120 * i).AddComponent<unlockingLevels>();
			level.levelNumber = i + 1;
			level.NumberOfCustomers = levels[i, 0];
			level.customerTobeServed = levels[i, 1];
			level.CashPerCustomer = levels[i, 2];
			level.CashPerActivity = levels[i, 3];
			level.AverageTask = levels[i, 4];
			level.TimeInLevel = levels[i, 5];
			level.IsTutorial = i == 0;
			level.PopUp = popup;
		}

		ShowImage ad = canvas.AddComponent<ShowImage>();
		// ImageAd is made at root level, so when ShowImage keeps it across a scene load its
		// AdImage and CloseAd children stay with it.
		ad.adPanel = Make("ImageAd", active: false);
		// The ad picture is itself a button, so clicking AdImage opens the link.
		ad.adImage = Button("AdImage", ad.openLink, ad.adPanel).AddComponent<RawImage>();
		Button("CloseAd", ad.closeAd, ad.adPanel);
	}

	// A door: 0 open, 1 closed, 2 lock, 3 the request bubble with its timer bar in child 1.
	static doorTapping Door(string name, float x, float y, GameObject unlockDialog)
	{
		GameObject door = Make(name, null, x, y);
		Collider(door, 0.5f, 0.8f);
		doorTapping tapping = door.AddComponent<doorTapping>();
		tapping.UnlockAt = unlockDialog;
		Picture("Open", door, active: false);
		Picture("Closed", door);
		Picture("Lock", door);
		GameObject request = Picture("Request", door, 0.35f, 0.6f, false).gameObject;
		Collider(request, 0.3f, 0.3f);
		request.AddComponent<demandTapping>();
		request.AddComponent<AudioSource>();
		// Bubble is made before TimerBar, which makes the timer bar child 1 of the request.
		Make("Bubble", request);
		Picture("TimerBar", request, 0.2f).size = new Vector2(0.05f, 0.44f);
		return tapping;
	}

	// A view of the guest whose child 0 holds the sprite meshes.
	static GameObject Body(string name, GameObject guest, bool active)
	{
		GameObject view = Picture(name, guest, active: active).gameObject;
		GameObject meshes = Make("Meshes", view);
		// Three meshes with sorting orders 1, 2 and 3, all under child 0 of the view.
		for (int i = 1; i <= 3; i++)
			Make("Mesh" + i, meshes).AddComponent<SpriteMeshInstance>().sortingOrder = i;
		return view;
	}

	static GameObject Guest()
	{
		GameObject guest = Make("Customer");
		// Marked as a prefab before any component is added, so AddComponent sends no Awake to the
		// prefab's Customer; Instantiate sends Awake to each copy instead, and the prefab stays
		// out of Engine.Scene, so Look and GameObject.Find skip it.
		Engine.MakePrefab(guest);
		guest.AddComponent<Customer>();
		guest.AddComponent<AudioSource>();
		Body("Side", guest, true);
		GameObject front = Animated(Picture("Front", guest, active: false).gameObject, true);
		Collider(front, 0.5f, 0.9f).enabled = false;
		Animated(Body("Back", guest, false), true);
		Collider(Picture("Seated", guest, active: false).gameObject, 0.6f, 0.5f);
		// RoomImage and CheckoutSign start at zero alpha, which Look treats as hidden.
		Picture("RoomImage", guest, 0, 0.9f).color = new Color(1, 1, 1, 0);
		GameObject patience = Make("Patience", guest, 0, 0.5f, false);
		Picture("PatienceBar", patience).size = new Vector2(0.31f, 0.05f);
		Picture("CheckoutSign", guest, 0, 0.9f).color = new Color(1, 1, 1, 0);
		return guest;
	}

	static void GameplayScene()
	{
		Sounds("GamePlayBtn", "TaskDone", "CoinMovingSound", "sad sound effect", "CustomerDone", "youDidit", "dont give up");
		Picture("Indicator").color = new Color(1, 1, 1, 0);
		Make("CompletionParticles").AddComponent<ParticleSystem>();

		GameObject unlockDialog = Make("UnlockDialog", active: false);
		List<GameObject> rooms = new List<GameObject>();
		Sprite[] roomImages = new Sprite[6];
		float[] columns = { -1.58f, -0.61f, 0.381f };
		for (int i = 0; i < 6; i++)
		{
			// Doors 1 to 3 form the lower row at y 0.308 and doors 4 to 6 the upper row at 1.592,
			// in column i % 3; door5 (i = 4), for example, sits at -0.61, 1.592.
			rooms.Add(Door("door" + (i + 1), columns[i % 3], i < 3 ? 0.308f : 1.592f, unlockDialog).gameObject);
			// Named key1 to key6, lining up with Rooms by index.
			roomImages[i] = new Sprite { name = "key" + (i + 1) };
		}
		// One UnlockDialog is shared by all nine doors, and its close button is wired to door1's
		// doorTapping only.
		Button("CloseUnlock", rooms[0].GetComponent<doorTapping>().settingLocktoFalse, unlockDialog);

		// Staff doors and their staff, in the order of GamePlay.demands.
		string[] staff = { "Chef", "Sweeper", "Laundry" };
		for (int i = 0; i < staff.Length; i++)
		{
			// Staff stand 0.75 apart from x -1.57: Chef at -1.57, Sweeper at -2.32, Laundry at
			// -3.07. They start inactive, and numberofService is their index into
			// GamePlay.demands.
			GameObject member = Animated(Picture(staff[i], null, -1.57f - 0.75f * i, -1.38f, false).gameObject, true);
			member.AddComponent<serviceTapped>().numberofService = i;
			Collider(member, 0.5f, 0.6f);
			// Staff doors sit at -3, -3.8 and -4.6 and are not added to rooms, so the desk's Rooms
			// holds only the six guest doors.
			Door(staff[i] + "Door", -3 - 0.8f * i, 0.308f, unlockDialog).character = member;
		}

		keyAssiging desk = Animated(Picture("keygride", null, 1.45f, -1.16f).gameObject).AddComponent<keyAssiging>();
		Collider(desk.gameObject, 0.6f, 0.5f);
		desk.Rooms = rooms;
		desk.UnlockedRooms = new List<GameObject>();
		desk.recepitionist = Animated(Picture("Receptionist", null, 1.9f, -0.9f).gameObject);
		desk.roomImages = roomImages;

		GamePlay play = Make("GamePlay").AddComponent<GamePlay>();
		play.customers = new[] { Guest() };
		play.TableCoins = Picture("TableCoins", null, 0.35f, -1).gameObject;
		play.TableCoins.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		play.demands = new[] { new Sprite { name = "food" }, new Sprite { name = "cleaning" }, new Sprite { name = "laundry" } };
		play.timerText = Label("Timer");
		play.CoinsText = Label("Coins");
		play.customerText = Label("Customers");
		play.LevelComplete = new Sprite { name = "level complete" };
		play.LevelFail = new Sprite { name = "level failed" };

		play.LevelFinishPopup = Make("FinishPopup", active: false);
		Make("Title", play.LevelFinishPopup);
		Make("Stars", play.LevelFinishPopup);
		Make("Result", play.LevelFinishPopup);
		// GetChild(2) is Result, since Title, Stars and Result were added in that order.
		Make("ResultImage", play.LevelFinishPopup.transform.GetChild(2).gameObject).AddComponent<Image>();
		// The labels keep this order in forLevelComplete, from Target at 0 through Total at 4.
		play.forLevelComplete = new[] { "Target", "Happy", "Unhappy", "Earned", "Total" }.Select(n => Label(n, play.LevelFinishPopup)).ToArray();
		Button("NextLevel", play.Nextlevel, play.LevelFinishPopup);
		// Restart and MainMenu exist in both popups. GameObject.Find returns the first active
		// match, so Host.Click reaches the copy in whichever popup is open, or the finish popup's
		// when both are.
		Button("Restart", play.Restart, play.LevelFinishPopup);
		Button("MainMenu", play.MainMenu, play.LevelFinishPopup);

		play.PausePopup = Make("PausePopup", active: false);
		Button("Resume", play.Resume, play.PausePopup);
		Button("Restart", play.Restart, play.PausePopup);
		Button("MainMenu", play.MainMenu, play.PausePopup);
		Button("Pause", play.pause);

		play.rateusPopup = Make("RatePopup", active: false);
		Button("Rate", play.rated, play.rateusPopup);
		Button("Later", play.later, play.rateusPopup);
	}
}
