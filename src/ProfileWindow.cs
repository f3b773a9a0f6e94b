using UnityEngine;

/// <summary>
/// Shows each achievement on the panel at its index.
/// </summary>
public class ProfileWindow : MonoBehaviour
{
	[SerializeField] AchievementPanel[] _panels;

	void OnEnable ()
	{
		Setup ();
	}

	public void Setup ()
	{
		for (int i = 0; i < _panels.Length; i++)
			_panels[i].Setup (AchievementsManager.Achievements[i]);
	}
}
