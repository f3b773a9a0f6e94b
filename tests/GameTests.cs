/*
 * Plays whole garage and delivery flows through text commands on a Game and checks the scene
 * objects, texts and PlayerPrefs values they leave behind. SceneTests clears prefs and builds a
 * fresh Game before every test, while Restart builds another on the prefs already saved, so tests
 * write prefs and then restart to begin with chosen money or bikes. Play fails the test on any
 * refused command, so expected refusals call _game.Do directly and assert a non-null result.
 * ClientRange sets the controller's private client bounds by reflection to fix how many clients a
 * shift gets.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test plays a new scene, as example/ builds it, from clean prefs.
public abstract class SceneTests
{
	protected Game _game;

	protected SceneTests ()
	{
		PlayerPrefs.DeleteAll ();
		Restart ();
	}

	protected void Restart ()
	{
		_game = new Game ();
	}

	protected void Play (params string[] commands)
	{
		foreach (string command in commands)
			Assert.Null (_game.Do (command));
	}

	protected string Text (string name)
	{
		return _game.Find (name).GetComponent<Text> ().text;
	}

	protected bool Shown (string name)
	{
		return _game.Find (name).activeInHierarchy;
	}
}

public class GameTests : SceneTests
{
	/// <summary>
	/// Counts only direct children whose own active flag is set, so a stat of 4 means four bars
	/// switched on.
	/// </summary>
	int Bars (string name)
	{
		return _game.Find (name).transform.Cast<Transform> ().Count (bar => bar.gameObject.activeSelf);
	}

	int OpenClientPoints ()
	{
		return Enumerable.Range (1, 6).Count (i => Shown ("Client " + i));
	}

	/// <summary>
	/// Writes straight into the fields of the live controller instance, so it must run before the
	/// shift starts; the test expecting (3, 4) to open exactly three points shows the upper bound
	/// is not reached.
	/// </summary>
	static void ClientRange (int min, int max)
	{
		foreach (var (field, value) in new[] { ("_minClient", min), ("_maxClient", max) })
			typeof (PizzaGameInGameController).GetField (field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue (PizzaGameInGameController.Instance, value);
	}

	[Fact]
	public void StartOpensTheGarage ()
	{
		Assert.True (Shown ("Garage") && Shown ("Garage camera") && Shown ("Scooter"));
		Assert.False (Shown ("Main menu") || Shown ("Tony") || Shown ("In game") || Shown ("Mini map") || Shown ("Road camera"));
		Assert.Equal (("0", "Scooter"), (Text ("Money"), Text ("Bike name")));
	}

	[Fact]
	public void BrowsingWrapsAroundWithStatsAndLock ()
	{
		// Going back from the first bike wraps to the last one, a locked bike priced 800 that
		// cannot be ridden.
		Play ("prev");
		Assert.Equal (("Sport bike", "800", 4, 4, 4), (Text ("Bike name"), Text ("Price"), Bars ("Speed"), Bars ("Capacity"), Bars ("Controllability")));
		Assert.True (Shown ("Lock button") && Shown ("Ride lock") && Shown ("Sport bike"));
		Assert.NotNull (_game.Do ("ride"));
		Play ("next");
		Assert.Equal (("Scooter", "0", 2, 2, 3), (Text ("Bike name"), Text ("Price"), Bars ("Speed"), Bars ("Capacity"), Bars ("Controllability")));
		Assert.False (Shown ("Lock button") || Shown ("Ride lock") || Shown ("Sport bike"));
	}

	[Fact]
	public void TooLittleMoneyShakesTheLockAndEnoughBuys ()
	{
		RectTransform lockButton = (RectTransform)_game.Find ("Lock button").transform;
		// With no money the 300 chopper cannot be bought, so buy shakes the lock button for under
		// a second instead of opening the buy panel.
		Play ("next", "buy", "wait 0.1");
		Assert.NotEqual (0.0f, lockButton.anchoredPosition.y);
		Assert.False (Shown ("Buy panel"));
		Play ("wait 1");
		Assert.Equal (0.0f, lockButton.anchoredPosition.y);

		PlayerPrefs.SetInt ("CurrentMoney", 500);
		// The new Game reads the 500 just written.
		Restart ();
		Play ("next", "buy");
		Assert.Equal (("Chopper", "300"), (Text ("Buy name"), Text ("Buy price")));
		Play ("yes");
		Assert.Equal (("200", 200, 1), (Text ("Money"), PlayerPrefs.GetInt ("CurrentMoney"), PlayerPrefs.GetInt ("moto_chopper")));
		Assert.False (Shown ("Buy panel") || Shown ("Lock button") || Shown ("Ride lock"));
	}

	[Fact]
	public void RidingSavesTheBikeAndPauses ()
	{
		PlayerPrefs.SetInt ("moto_chopper", 1);
		Play ("next", "ride");
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentMoto"));
		Assert.True (Shown ("Start panel") && Shown ("Start button"));
		Assert.False (Shown ("Garage") || Shown ("Garage cylinder") || Shown ("End panel"));
		Assert.Equal (0.0f, Time.timeScale);
	}

	[Fact]
	public void ShiftStartsWithTheBikesLoad ()
	{
		Play ("ride", "start");
		GameObject bike = Engine.Roots.Single (root => root.name == "Scooter(Clone)");
		Assert.Equal (50.0f, bike.transform.position.z);
		int clients = int.Parse (Text ("Clients"));
		Assert.InRange (clients, 3, 6);
		Assert.Equal (clients, OpenClientPoints ());
		Assert.Equal ("2/2", Text ("Pizzas"));
		Assert.InRange (PizzaGameInGameController.Instance.CurrentTimer, 120.0f, 300.0f);
		Assert.True (Shown ("Timer panel") && Shown ("Road camera"));
		Assert.Equal ("Deliver the pizzas before the time runs out!", Text ("Message"));
		Assert.Equal (1.0f, Time.timeScale);
	}

	[Fact]
	public void DeliveringRunsOutOfPizzaAndTheBaseRefills ()
	{
		Play ("ride", "start");
		int clients = int.Parse (Text ("Clients"));
		// A base visit while the load is still full is refused.
		Assert.NotNull (_game.Do ("base"));
		Play ("client 1", "client 2");
		Assert.Equal (((clients - 2).ToString (), "0/2"), (Text ("Clients"), Text ("Pizzas")));
		Assert.False (Shown ("Client 1"));
		Assert.NotNull (_game.Do ("client 1"));
		Assert.True (Shown ("Base marker"));
		Play ("client 3");
		Assert.Equal ("Out of pizza! Go back to the base.", Text ("Message"));
		Assert.True (Shown ("Client 3"));
		Play ("base");
		Assert.Equal ("2/2", Text ("Pizzas"));
	}

	[Fact]
	public void ServingAllClientsPaysAtTheBase ()
	{
		Play ("ride", "start");
		int clients = int.Parse (Text ("Clients"));
		// Refills at the base whenever both pizzas are gone, so every client can be served in
		// order.
		for (int i = 1; i <= clients; i++)
		{
			if (Text ("Pizzas") == "0/2")
				Play ("base");
			Play ("client " + i);
		}
		Assert.Equal ("All clients served! Return to the base.", Text ("Message"));
		Assert.False (Shown ("Timer panel"));
		float left = PizzaGameInGameController.Instance.CurrentTimer;
		Play ("wait 10");
		// Once every client is served the timer stops, so ten more seconds leave it unchanged.
		Assert.Equal (left, PizzaGameInGameController.Instance.CurrentTimer);
		Play ("base");
		// The time bonus is ten per remaining second, truncated: 87.35 seconds left gives 873.
		int award = (int)(left * 10.0f);
		Assert.Equal (((clients * 100).ToString (), award.ToString (), "0", (clients * 100 + award).ToString ()), (Text ("Served"), Text ("Time bonus"), Text ("Fine"), Text ("Total")));
		Assert.Equal (clients * 100 + award, PlayerPrefs.GetInt ("CurrentMoney"));
		Assert.True (Shown ("End panel") && Shown ("Garage button"));
		Assert.Equal (0.0f, Time.timeScale);
	}

	[Fact]
	public void TimeoutPaysAndTheNextShiftOpensOnlyItsClients ()
	{
		ClientRange (6, 7);
		// With six clients and one served, 301 seconds outlast the longest possible timer; each of
		// the five unserved clients is fined 30, so the total is 100 - 150 = -50 and stored money
		// goes negative.
		Play ("ride", "start", "client 1", "wait 301");
		int fine = 5 * 30;
		Assert.Equal (("100", "0", fine.ToString (), (100 - fine).ToString ()), (Text ("Served"), Text ("Time bonus"), Text ("Fine"), Text ("Total")));
		Assert.Equal (100 - fine, PlayerPrefs.GetInt ("CurrentMoney"));
		ClientRange (3, 4);
		Play ("garage", "ride", "start");
		// Only the new shift's three points open, so points left over from the timed-out shift are
		// closed.
		Assert.Equal (3, OpenClientPoints ());
	}

	[Fact]
	public void BackInTheGarageAnAdShowsAndTheNewMoney ()
	{
		// Console output is captured to check that the interstitial ad is printed only on
		// returning to the garage, not during the shift.
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Restart ();
		Play ("ride", "start", "client 1", "wait 301");
		Assert.Empty (output.ToString ());
		Play ("garage");
		Assert.Contains ("interstitial", output.ToString ());
		Assert.Equal (PlayerPrefs.GetInt ("CurrentMoney").ToString (), Text ("Money"));
		Assert.DoesNotContain (Engine.Roots, root => root.name == "Scooter(Clone)");
		Assert.True (Shown ("Garage") && Shown ("Garage camera") && Shown ("Scooter"));
		Assert.Equal (1.0f, Time.timeScale);
	}

	[Fact]
	public void TimerShowsMinutesAndSecondsAndTheMessageHides ()
	{
		// At 4.5 seconds the start message is still up, and by 5.5 it is gone.
		Play ("ride", "start", "wait 4.5");
		Assert.True (Shown ("Message panel"));
		Play ("wait 1");
		Assert.False (Shown ("Message panel"));
		TimeSpan left = TimeSpan.FromSeconds (PizzaGameInGameController.Instance.CurrentTimer);
		Assert.Equal (string.Format ("{0:00} : {1:00}", left.Minutes, left.Seconds), Text ("Timer"));
	}

	[Fact]
	public void CylinderTurnsAtItsRate ()
	{
		Play ("wait 1");
		// After one second the cylinder has turned 50 degrees, to two decimal places.
		Assert.Equal (50.0f, _game.Find ("Garage cylinder").transform.rotation.eulerAngles.y, 2);
	}

	[Fact]
	public void RestartKeepsMoneyBikesAndTheSelectedBike ()
	{
		PlayerPrefs.SetInt ("CurrentMoney", 1000);
		Restart ();
		// Buying the 800 bike from 1000 leaves 200, and riding saves the choice, so a fresh Game
		// opens on that bike unlocked.
		Play ("prev", "buy", "yes", "ride");
		Restart ();
		Assert.Equal (("Sport bike", "200"), (Text ("Bike name"), Text ("Money")));
		Assert.False (Shown ("Lock button"));
	}
}
