using UnityEngine;

public class MainMenu : MonoBehaviour
{
	[SerializeField] GameObject _menuPanel;
	[SerializeField] GameObject _game;//корневой объект игры

	public static MainMenu Instance;

	void Awake ()
	{
		// When several MainMenus wake, Instance holds the last one.
		Instance = this;
	}

	//скрываем меню и запускаем игру
	public void PlayButton ()
	{
		_menuPanel.SetActive (false);
		_game.SetActive (true);
	}
}
