/*
 * Checks achievement level rules, bike ownership, localization lookup and loading of the
 * achievements file by calling the classes directly, without playing a scene.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class RulesTests
{
	/// <summary>
	/// Clears PlayerPrefs before every test. Every test class shares those prefs and static state,
	/// so the assembly turns off parallel runs to keep one test from wiping another's prefs.
	/// </summary>
	public RulesTests ()
	{
		PlayerPrefs.DeleteAll ();
	}

	/// <summary>
	/// Two manual levels: reach 10 for 100 gold, then 50 for 300.
	/// </summary>
	static Achievement Levelled ()
	{
		Achievement achievement = new Achievement { id = "levels", repeated = true };
		achievement.achLevels.Add (new AchievementLevel { progress = 10, gold = 100 });
		achievement.achLevels.Add (new AchievementLevel { progress = 50, gold = 300 });
		return achievement;
	}

	[Fact]
	public void ManualLevelsGiveTargetsAndRewardsThenNothingPastTheLast ()
	{
		Achievement achievement = Levelled ();
		Assert.Equal ((10, 100), (achievement.MaxProgress, achievement.RewardedGold));
		achievement.NextLevel ();
		Assert.Equal ((50, 300), (achievement.MaxProgress, achievement.RewardedGold));
		achievement.NextLevel ();
		// Past the last level the target and reward both read 0, and the achievement reports
		// unlocked.
		Assert.Equal ((0, 0), (achievement.MaxProgress, achievement.RewardedGold));
		Assert.True (achievement.Unlocked);
	}

	[Fact]
	public void FunctionCurveGivesTheTargetOfTheNextLevelWhenRepeated ()
	{
		Achievement achievement = new Achievement { id = "curve", repeated = true, calculatingMethod = Achievement.CalculatingMethod.FUNCTION,
			progressAMod = 1, progressBMod = 2, progressCMod = 3, progressZMod = 1, goldAMod = 0, goldBMod = 100, maxProgress = 7, rewardedGold = 9 };
		// The targets fit A*x*x + B*x + C with x = 2 at the first level and 3 at the next: 1*4 +
		// 2*2 + 3 = 11, then 9 + 6 + 3 = 18. Gold rises by 100 per level.
		Assert.Equal ((4 + 4 + 3, 100), (achievement.MaxProgress, achievement.RewardedGold));
		achievement.NextLevel ();
		Assert.Equal ((9 + 6 + 3, 200), (achievement.MaxProgress, achievement.RewardedGold));
		// Without repetition the fixed maxProgress and rewardedGold are used and the curve is
		// ignored.
		achievement.repeated = false;
		Assert.Equal ((7, 9), (achievement.MaxProgress, achievement.RewardedGold));
	}

	[Fact]
	public void DescriptionShowsTheTarget ()
	{
		Achievement achievement = Levelled ();
		achievement.description = "ach_pizzas_desc";
		Assert.Equal ("Deliver 10 pizzas", achievement.Description);
	}

	[Fact]
	public void BikeOwnership ()
	{
		GameObject bike = new GameObject ("Bike");
		PizzaGameMotoInfo info = bike.AddComponent<PizzaGameMotoInfo> ();
		Assert.False (info.MotoBuy);
		info.MotoBuy = true;
		Assert.Equal (1, PlayerPrefs.GetInt ("moto name"));
		// Clearing the flag does not take ownership back, so the getter still reports the bike as
		// bought.
		info.MotoBuy = false;
		Assert.True (info.MotoBuy);
		// A price of zero makes the bike count as owned even with every pref cleared.
		typeof (PizzaGameMotoInfo).GetField ("_motoPrice", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue (info, 0);
		PlayerPrefs.DeleteAll ();
		Assert.True (info.MotoBuy);
	}

	[Fact]
	public void UnknownLocalizationKeyShowsItself ()
	{
		Assert.Equal ("Scooter", XLocalization.Get ("moto_scooter"));
		Assert.Equal ("no such key", XLocalization.Get ("no such key"));
	}

	[Fact]
	public void AchievementsFileLoads ()
	{
		// The order follows the file and sets the indices other tests use: pizzas is 1 and tips is
		// 2.
		Assert.Equal (new[] { "first_shift", "pizzas", "tips" }, AchievementsManager.Achievements.ConvertAll (achievement => achievement.id));
		Assert.Equal (Achievement.CalculatingMethod.FUNCTION, AchievementsManager.Achievements[2].calculatingMethod);
		Assert.Equal (3, AchievementsManager.Achievements[1].achLevels.Count);
	}
}
