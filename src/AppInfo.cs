using UnityEngine;

/// <summary>
/// Pause of the whole game: a paused game stands still, so the shift timer does not run.
/// </summary>
public class AppInfo : MonoBehaviour
{
	bool _pause;
	public bool Pause
	{
		get { return _pause; }
		set
		{
			_pause = value;
			Time.timeScale = _pause ? 0.0f : 1.0f;
		}
	}

	public static AppInfo Instance;

	void Awake ()
	{
		Instance = this;
	}
}
