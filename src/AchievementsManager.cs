using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The achievements from Achievements.xml, and the gold their rewards pay into the player's money.
/// </summary>
public static class AchievementsManager
{
	static List<Achievement> _achievements;
	public static List<Achievement> Achievements
	{
		get
		{
			if (_achievements == null)
				using (FileStream file = File.OpenRead (Path.Combine (AppContext.BaseDirectory, "Achievements.xml")))
					_achievements = (List<Achievement>)new XmlSerializer (typeof (List<Achievement>)).Deserialize (file);
			return _achievements;
		}
	}

	public static void AddGold (int gold)
	{
		PlayerPrefs.SetInt ("CurrentMoney", PlayerPrefs.GetInt ("CurrentMoney") + gold);
		//гараж показывает новые деньги
		if (PizzaGameController.Instance != null)
			PizzaGameController.Instance.GetComponent<PizzaGameGarageController> ().UpdateGarageInfo ();
	}
}
