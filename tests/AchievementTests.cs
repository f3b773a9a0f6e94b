/*
 * Drives the profile screen through game commands and checks each achievement panel against the
 * progress, level and reward values held in PlayerPrefs. Progress is set either through the shared
 * achievement list or by writing prefs before the profile opens. Panels are then read back through
 * Panel and Reward. Panel numbers are one above list indices, so panel 2 and "claim 2" both act on
 * Achievements[1].
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementTests : SceneTests
{
	AchievementPanel Panel (int number)
	{
		return _game.Find ("Achievement " + number).GetComponent<AchievementPanel> ();
	}

	string Reward (int number)
	{
		return Panel (number).rewardButton.GetComponentInChildren<Text> ().text;
	}

	[Fact]
	public void PanelsShowStateAndTheRewardButtonOnlyForUnlockedUnclaimedGold ()
	{
		// Progress 60 passes the first target of 10, yet the panel shows 100 %, so shown progress
		// is capped; tips at 1 of 3 shows 33 %.
		AchievementsManager.Achievements[1].AddProgress (60);
		PlayerPrefs.SetInt ("AchProgress_tips", 1);
		PlayerPrefs.SetInt ("AchProgress_first_shift", 1);
		PlayerPrefs.SetInt ("AchReward_first_shift", 1);
		Play ("profile");
		AchievementPanel pizzas = Panel (2), tips = Panel (3);
		Assert.Equal (("Pizza courier", "Deliver 10 pizzas", "100 %", "+100"), (pizzas.nameField.text, pizzas.descriptionField.text, pizzas.progressText.text, Reward (2)));
		Assert.Equal (pizzas.unlockedColor, pizzas.GetComponent<Image> ().color);
		Assert.True (pizzas.rewardButton.gameObject.activeInHierarchy);
		Assert.Equal (("Collect 3 tips", "33 %", tips.lockedColor), (tips.descriptionField.text, tips.progressText.text, tips.GetComponent<Image> ().color));
		Assert.False (tips.rewardButton.gameObject.activeSelf);
		Assert.Equal (Panel (1).unlockedColor, Panel (1).GetComponent<Image> ().color);
		Assert.False (Panel (1).rewardButton.gameObject.activeSelf);

		// A level of 3 is past the last of the three pizza levels, and close then profile makes
		// the panels read prefs again, so the panel stays unlocked but offers no reward.
		PlayerPrefs.SetInt ("AchLevel_pizzas", 3);
		Play ("close", "profile");
		Assert.Equal (pizzas.unlockedColor, pizzas.GetComponent<Image> ().color);
		Assert.False (pizzas.rewardButton.gameObject.activeSelf);
	}

	[Fact]
	public void ClaimPaysIntoTheGarageMoneyOnceAndMovesToTheNextLevel ()
	{
		AchievementsManager.Achievements[1].AddProgress (60);
		Play ("profile", "claim 2");
		Assert.Equal (("100", "Deliver 50 pizzas", "+300"), (Text ("Money"), Panel (2).descriptionField.text, Reward (2)));
		Play ("claim 2");
		Assert.Equal (("400", 400, 2), (Text ("Money"), PlayerPrefs.GetInt ("CurrentMoney"), AchievementsManager.Achievements[1].currentLevel));
		// Progress 60 has not reached the third target, so a third claim is refused; after 40 more
		// it pays 600, taking 400 to 1000.
		Assert.NotNull (_game.Do ("claim 2"));
		AchievementsManager.Achievements[1].AddProgress (40);
		Play ("close", "profile", "claim 2");
		Assert.Equal ("1000", Text ("Money"));
	}

	[Fact]
	public void OneOffIsClaimedOnce ()
	{
		PlayerPrefs.SetInt ("AchProgress_first_shift", 1);
		Play ("profile", "claim 1");
		Assert.Equal (("200", 1), (Text ("Money"), PlayerPrefs.GetInt ("AchReward_first_shift")));
		Play ("close", "profile");
		// The stored reward flag blocks a second claim even after reopening, so money stays at
		// 200.
		Assert.NotNull (_game.Do ("claim 1"));
		Assert.Equal (200, PlayerPrefs.GetInt ("CurrentMoney"));
	}
}
