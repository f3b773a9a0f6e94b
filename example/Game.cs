// The start: plays the engine's part for the game's scripts. It builds the scene in code, sets the
// [SerializeField] fields as loading the scene would, runs the frames, turns typed commands into the
// clicks and trigger events a player causes, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Game
{
	/// <summary>
	/// Length of one frame for the wait command: longer waits are cut into frames of this size (see
	/// Do).
	/// </summary>
	const float FrameSeconds = 0.1f;
	const string Help = "Commands: next, prev, buy, yes, no, ride, start, client N, base, wait S, garage, profile, claim N, close, quit.";

	// Scene name, name key, price, speed, capacity, controllability.
	static readonly object[][] Bikes =
	{
		new object[] { "Scooter", "moto_scooter", 0, 2, 2, 3 },
		new object[] { "Chopper", "moto_chopper", 300, 3, 3, 2 },
		new object[] { "Sport bike", "moto_sport", 800, 4, 4, 4 }
	};

	/// <summary>
	/// Maps a command verb to the name of the button object it clicks, which is looked up by name
	/// in the scene. Buy clicks the lock button. Claim is absent because its button is reached
	/// through its achievement panel.
	/// </summary>
	static readonly Dictionary<string, string> Buttons = new Dictionary<string, string>
	{
		{ "next", "Next button" }, { "prev", "Previous button" }, { "buy", "Lock button" }, { "yes", "Yes button" },
		{ "no", "No button" }, { "ride", "Ride button" }, { "start", "Start button" }, { "garage", "Garage button" },
		{ "profile", "Profile button" }, { "close", "Close button" }
	};

	public Game ()
	{
		// Clears any earlier scene and resets the time scale to 1, so each Game starts from an
		// empty, unpaused scene.
		Engine.Clear ();
		GameObject app = new GameObject ("App");
		app.AddComponent<AppInfo> ();
		app.AddComponent<AdsManager> ();
		GameObject menu = new GameObject ("Menu");
		GameObject game = new GameObject ("Game");
		// The game root starts inactive, so none of its scripts wake until MainMenu.PlayButton
		// turns it on.
		game.SetActive (false);
		Set (menu.AddComponent<MainMenu> (), "_menuPanel", Label ("Main menu", menu, "Pizza delivery").gameObject, "_game", game);
		menu.AddComponent<GameStarter> ();

		GameObject controllers = Make ("Controllers", game);
		// All three controllers share one object because AchievementsManager.AddGold reaches the
		// garage controller by GetComponent on the object of PizzaGameController.Instance.
		PizzaGameController controller = controllers.AddComponent<PizzaGameController> ();
		PizzaGameGarageController garage = controllers.AddComponent<PizzaGameGarageController> ();
		PizzaGameInGameController inGame = controllers.AddComponent<PizzaGameInGameController> ();
		GameObject cameras = Make ("Cameras", game);
		PizzaGameCameraControl cameraControl = cameras.AddComponent<PizzaGameCameraControl> ();
		Set (cameraControl, "_garageCamera", Make ("Garage camera", cameras), "_roadCamera", Make ("Road camera", cameras));
		GameObject cylinder = Make ("Garage cylinder", game);
		cylinder.AddComponent<PizzaGameCylinderSpinner> ();
		// Holder for the road bikes. Being inactive, it keeps them asleep even though each bike is
		// itself active.
		GameObject prefabs = Make ("Prefabs", game, false);
		List<GameObject> garageBikes = new List<GameObject> ();
		GameObject[] roadBikes = new GameObject[Bikes.Length];
		for (int i = 0; i < Bikes.Length; i++)
		{
			// Each row builds two bikes: a hidden garage model under the cylinder and an active
			// road model under the inactive holder.
			garageBikes.Add (Bike (Bikes[i], cylinder, false));
			roadBikes[i] = Bike (Bikes[i], prefabs, true);
		}
		GameObject startPoint = Make ("Start point", game);
		startPoint.transform.position = new Vector3 (0.0f, 0.0f, 50.0f);
		GameObject pizzaBase = Make ("Pizza base", game);
		// The base's collider starts disabled, so the base command is refused until
		// PizzaGameBaseTrigger.ViewTrigger (true) enables it.
		pizzaBase.AddComponent<Collider> ().enabled = false;
		Set (pizzaBase.AddComponent<PizzaGameBaseTrigger> (), "_marker", Make ("Base marker", pizzaBase, false));
		GameObject[] clients = new GameObject[6];
		for (int i = 0; i < clients.Length; i++)
		{
			// Named Client 1 to Client 6 for the client N command. Each point starts hidden, and
			// PizzaGameClientTrigger turns it off again after a delivery there.
			clients[i] = Make ("Client " + (i + 1), game, false);
			clients[i].AddComponent<Collider> ();
			clients[i].AddComponent<PizzaGameClientTrigger> ();
		}

		GameObject ui = Make ("UI", game);
		GameObject garageUI = Make ("Garage", ui);
		GameObject profile = Make ("Profile", garageUI, false);
		Text money = Label ("Money", garageUI);
		// The previous button passes true to NextMoto and the next button passes false.
		AddButton ("Previous button", garageUI, () => garage.NextMoto (true));
		AddButton ("Next button", garageUI, () => garage.NextMoto (false));
		Text bikeName = Label ("Bike name", garageUI), price = Label ("Price", garageUI);
		GameObject[] speed = Bars ("Speed", garageUI), capacity = Bars ("Capacity", garageUI), controllability = Bars ("Controllability", garageUI);
		GameObject lockButton = AddButton ("Lock button", garageUI, () => garage.BuyMoto (true)).gameObject;
		// Ride lock is a child of the ride button. Do refuses ride while the lock's own active
		// flag is set, even though the button itself stays visible.
		GameObject rideLock = Make ("Ride lock", AddButton ("Ride button", garageUI, garage.GoToTony).gameObject);
		// Starts hidden, so yes and no are refused until the garage shows this panel.
		GameObject buyPanel = Make ("Buy panel", garageUI, false);
		Text buyName = Label ("Buy name", buyPanel), buyPrice = Label ("Buy price", buyPanel);
		AddButton ("Yes button", buyPanel, garage.BuyAccept);
		AddButton ("No button", buyPanel, () => garage.BuyMoto (false));
		// Once play has begun, activating the profile wakes ProfileWindow, whose OnEnable refills
		// every achievement panel.
		AddButton ("Profile button", garageUI, () => profile.SetActive (true));
		PizzaGameGarageUI garagePanel = garageUI.AddComponent<PizzaGameGarageUI> ();
		Set (garagePanel, "_buyMotoPriceText", buyPrice, "_buyMotoNameText", buyName, "_buyMotoPanel", buyPanel, "_lockButton", lockButton,
			"_buttonLockGO", rideLock, "_playerMoney", money, "_motoNameText", bikeName, "_motoPriceText", price,
			"_speedPanel", speed, "_capacityPanel", capacity, "_controllabilityPanel", controllability);

		// Reading Achievements loads Achievements.xml at this point, so the file must exist when
		// the scene is built. Sizing the panels from the list keeps ProfileWindow.Setup's index
		// inside it.
		AchievementPanel[] panels = new AchievementPanel[AchievementsManager.Achievements.Count];
		for (int i = 0; i < panels.Length; i++)
		{
			// The claim N command finds panels by this name, counting from 1.
			GameObject panel = Make ("Achievement " + (i + 1), profile);
			panel.AddComponent<Image> ();
			panels[i] = panel.AddComponent<AchievementPanel> ();
			panels[i].nameField = Label ("Name", panel);
			panels[i].descriptionField = Label ("Description", panel);
			panels[i].progressImage = Make ("Progress bar", panel).AddComponent<Image> ();
			panels[i].progressText = Label ("Progress", panel);
			panels[i].lockedColor = new Color (0.5f, 0.5f, 0.5f);
			panels[i].unlockedColor = new Color (1.0f, 0.8f, 0.0f);
			// Made with no listener, since AddButton skips a null action.
			panels[i].rewardButton = AddButton ("Reward button", panel, null);
			Label ("Reward", panels[i].rewardButton.gameObject);
		}
		AddButton ("Close button", profile, () => profile.SetActive (false));
		Set (profile.AddComponent<ProfileWindow> (), "_panels", panels);

		GameObject inGameUI = Make ("In game", ui);
		// The timer and message panels both start hidden.
		GameObject timerPanel = Make ("Timer panel", inGameUI, false);
		GameObject message = Make ("Message panel", inGameUI, false);
		Label ("Message", message);
		PizzaGameInGameUI inGamePanel = inGameUI.AddComponent<PizzaGameInGameUI> ();
		Set (inGamePanel, "_inGameController", inGame, "_timerText", Label ("Timer", timerPanel), "_clienText", Label ("Clients", inGameUI),
			"_pizzaText", Label ("Pizzas", inGameUI), "_timerPanel", timerPanel, "_downPanel", message);
		GameObject tony = Make ("Tony", ui);
		GameObject startPanel = Label ("Start panel", tony, "Tony: the clients are waiting, take the pizzas and go!").gameObject;
		GameObject endPanel = Make ("End panel", tony);
		Set (ui.AddComponent<PizzaGameUI> (), "_miniMap", Make ("Mini map", ui), "_carControlPanel", Make ("Control panel", ui),
			"_inGame", inGameUI, "_inGarage", garageUI, "_tonyPanel", tony, "_pauseButton", Make ("Pause button", ui));
		Set (ui.AddComponent<PizzaGameTonyUI> (), "_startTonyPanel", startPanel, "_startGO", AddButton ("Start button", tony, controller.ToGame).gameObject,
			"_endTonyPanel", endPanel, "_endGO", AddButton ("Garage button", tony, controller.ToGarage).gameObject,
			"_mainPay", Label ("Served", endPanel), "_awardPay", Label ("Time bonus", endPanel), "_finePay", Label ("Fine", endPanel), "_amountPay", Label ("Total", endPanel));

		Set (controller, "_cameraControl", cameraControl, "_garageCylinder", cylinder, "_startPoint", startPoint.transform, "_motoCharacter", roadBikes);
		Set (garage, "_garageUI", garagePanel, "_motoList", garageBikes);
		Set (inGame, "_pizzaGameUI", inGamePanel, "_baseForPizza", pizzaBase, "_clientPoints", clients);
		// Engine.Wake does nothing before the first frame, so nothing has woken yet. This
		// zero-second frame runs the first Awake, OnEnable and Start of each active script only
		// after every Set above has filled its fields. The inactive Game subtree stays asleep.
		Engine.Frame (0.0f);
	}

	// Plays one command and the frame after it; gives the line that refuses it, or null.
	public string Do (string command)
	{
		string[] words = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// A missing word gives an empty string. So client or claim without a number looks up
		// "Client " or "Achievement " with a trailing space, which matches no object and is
		// refused.
		string verb = words.Length > 0 ? words[0] : "";
		string argument = words.Length > 1 ? words[1] : "";
		string buttonName;
		float seconds;
		if (Buttons.TryGetValue (verb, out buttonName) || verb == "claim")
		{
			// For a claim with no such panel, buttonName is still null from the failed lookup.
			// Find (null) matches no object, so the command is refused.
			GameObject panel = verb == "claim" ? Find ("Achievement " + argument) : null;
			GameObject button = panel != null ? panel.GetComponent<AchievementPanel> ().rewardButton.gameObject : Find (buttonName);
			// A button is refused when it is missing or hidden by itself or any ancestor. Ride is
			// also refused while the ride lock's own flag is on.
			if (button == null || !button.activeInHierarchy || (verb == "ride" && Find ("Ride lock").activeSelf))
				return "That button is not on the screen.";
			// A click runs the button's listeners directly; Button.enabled is not consulted.
			button.GetComponent<Button> ().onClick.Invoke ();
		}
		else if (verb == "client" || verb == "base")
		{
			GameObject point = Find (verb == "base" ? "Pizza base" : "Client " + argument);
			// Only root objects are searched, and every bike built above is parented. So a bike is
			// found only once a copy with a Collider sits at the root, where Object.Instantiate
			// leaves its copies.
			Collider bike = Engine.Roots.Select (root => root.GetComponent<Collider> ()).FirstOrDefault (collider => collider != null);
			// The ride is refused when the game is paused (time scale 0), when the point is
			// hidden, or when its collider is disabled.
			if (point == null || bike == null || Time.timeScale == 0.0f || !point.activeInHierarchy || !point.GetComponent<Collider> ().enabled)
				return "No open point there for the bike to ride into.";
			// Calls OnTriggerEnter on each script of the point, passing the bike's collider.
			point.SendMessage ("OnTriggerEnter", bike);
		}
		else if (verb == "wait" && float.TryParse (argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			// For example, wait 0.25 plays frames of 0.1, 0.1 and about 0.05 seconds. A zero or
			// negative wait plays none. Either way the frame below still follows.
			for (; seconds > 0.0f; seconds -= FrameSeconds)
				Engine.Frame (Math.Min (seconds, FrameSeconds));
		}
		else
			return "Unknown command. " + Help;
		// Every accepted command ends with a zero-second frame. It runs Starts that became due
		// through a click or trigger, and then Updates with a deltaTime of 0.
		Engine.Frame (0.0f);
		return null;
	}

	// The active objects as an indented tree, with each Text's text.
	public string Screen ()
	{
		StringBuilder screen = new StringBuilder ();
		foreach (GameObject root in Engine.Roots)
			Print (root, "", screen);
		return screen.ToString ();
	}

	public GameObject Find (string name)
	{
		// Searches depth first from each root in order and returns the first match, inactive
		// objects included. Names such as bar and Name repeat, so only the first of each is
		// reachable this way.
		return Engine.Roots.Select (root => Find (root, name)).FirstOrDefault (found => found != null);
	}

	static GameObject Find (GameObject gameObject, string name)
	{
		if (gameObject.name == name)
			return gameObject;
		foreach (Transform child in gameObject.transform)
		{
			GameObject found = Find (child.gameObject, name);
			if (found != null)
				return found;
		}
		return null;
	}

	static void Print (GameObject gameObject, string indent, StringBuilder screen)
	{
		// An inactive object is left out together with all its children, whatever their own flags.
		if (!gameObject.activeSelf)
			return;
		screen.Append (indent).Append (gameObject.name);
		Text text = gameObject.GetComponent<Text> ();
		if (text != null)
			screen.Append (": ").Append (text.text);
		Image image = gameObject.GetComponent<Image> ();
		if (image != null)
		{
			screen.Append (' ').Append (image.color);
			// For example, a fill of 0.25 prints as filled 25%.
			if (image.fillAmount != 1.0f)
				screen.AppendFormat (CultureInfo.InvariantCulture, " filled {0:0%}", image.fillAmount);
		}
		RectTransform rectTransform = gameObject.transform as RectTransform;
		// In this scene only objects made by AddButton carry a RectTransform, so only they can
		// show a vertical move.
		if (rectTransform != null && rectTransform.anchoredPosition.y != 0.0f)
			screen.AppendFormat (CultureInfo.InvariantCulture, " moved to y {0:0}", rectTransform.anchoredPosition.y);
		// Only the turn about the vertical axis is shown, for example turned 90°.
		float turn = gameObject.transform.rotation.eulerAngles.y;
		if (turn != 0.0f)
			screen.AppendFormat (CultureInfo.InvariantCulture, " turned {0:0}°", turn);
		screen.AppendLine ();
		foreach (Transform child in gameObject.transform)
			Print (child.gameObject, indent + "  ", screen);
	}

	static GameObject Make (string name, GameObject parent, bool active = true)
	{
		GameObject gameObject = new GameObject (name);
		// Parenting takes the new object out of the scene's root list, where the GameObject
		// constructor put it.
		gameObject.transform.parent = parent.transform;
		gameObject.SetActive (active);
		return gameObject;
	}

	static Text Label (string name, GameObject parent, string text = "")
	{
		Text label = Make (name, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static Button AddButton (string name, GameObject parent, UnityAction click)
	{
		// Passing the RectTransform type gives the button a RectTransform, which LeanTween.moveY
		// takes and Print reads.
		GameObject gameObject = new GameObject (name, typeof (RectTransform));
		gameObject.transform.parent = parent.transform;
		Button button = gameObject.AddComponent<Button> ();
		if (click != null)
			button.onClick.AddListener (click);
		return button;
	}

	static GameObject[] Bars (string name, GameObject parent)
	{
		GameObject bars = Make (name, parent);
		// Four bars per stat, all named bar.
		return Enumerable.Range (0, 4).Select (i => Make ("bar", bars)).ToArray ();
	}

	static GameObject Bike (object[] bike, GameObject parent, bool active)
	{
		GameObject gameObject = Make ((string)bike[0], parent, active);
		gameObject.AddComponent<Collider> ();
		// Takes the row's columns in order; the boxed ints go into int fields.
		Set (gameObject.AddComponent<PizzaGameMotoInfo> (), "_motoName", bike[1], "_motoPrice", bike[2], "_motoSpeed", bike[3],
			"_motoCapacity", bike[4], "_motoControllability", bike[5]);
		return gameObject;
	}

	// Sets [SerializeField] fields by name, as loading the scene would.
	static void Set (Component component, params object[] fields)
	{
		// Fields come in name, value pairs. A name the type lacks makes GetField return null and
		// the call throw, and an odd count reads past the end of the array.
		for (int i = 0; i < fields.Length; i += 2)
			component.GetType ().GetField ((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue (component, fields[i + 1]);
	}

	static void Main ()
	{
		Game game = new Game ();
		Console.WriteLine (Help);
		Console.Write (game.Screen ());
		// Ends at end of input or on a line that trims to quit.
		for (string line; (line = Console.ReadLine ()) != null && line.Trim () != "quit"; )
		{
			// When input comes from a file, each command is echoed so the transcript shows what
			// was typed.
			if (Console.IsInputRedirected)
				Console.WriteLine ("> " + line);
			string refusal = game.Do (line);
			// A refused command prints only its refusal; an accepted one reprints the whole
			// screen.
			Console.Write (refusal != null ? refusal + Environment.NewLine : game.Screen ());
		}
	}
}
