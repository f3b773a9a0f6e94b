using UnityEngine;

public class GameStarter : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		// Starts play at once through the main menu, skipping its screen.
		MainMenu.Instance.PlayButton ();
	}
}
