using UnityEngine;

/// <summary>
/// Pause of the whole game: a paused game stands still, so the shift timer does not run.
/// </summary>
public class AppInfo : MonoBehaviour
{
	public bool Pause
	{
		set { Time.timeScale = value ? 0.0f : 1.0f; }
	}

	public static AppInfo Instance;

	void Awake ()
	{
		Instance = this;
	}
}
