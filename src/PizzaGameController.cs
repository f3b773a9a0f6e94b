using UnityEngine;

/// <summary>
/// Switches the scene between three states (garage, Tony panel, delivery shift) by toggling the
/// garage cylinder, the UI groups, the camera mode and the pause flag.
/// </summary>
public class PizzaGameController : MonoBehaviour
{
	[SerializeField] PizzaGameCameraControl _cameraControl;
	[SerializeField] GameObject _garageCylinder;//цилиндр гаража
	[SerializeField] Transform _startPoint;
	[SerializeField] GameObject[] _motoCharacter;//префабы персонажей

	GameObject _currentCharacter;//выбранный персонаж
	bool _firstLaunchGame;//первый запуск игры

	//контроллер получает доступ к своим методам и переменным через Instance
	public static PizzaGameController Instance;

	void Awake()
	{
		// Other scripts reach this controller through the static Instance, so only one instance
		// should exist in the scene.
		Instance = this;
	}

	void Start ()
	{
		// The flag keeps the interstitial ad from showing on the first garage entry at startup;
		// ToTony() clears it.
		_firstLaunchGame = true;
		ToGarage();
	}

	void Update ()
	{

	}

	//преход из игры в гараж
	public void ToGarage()
	{
		//при каждом смене сцены показывается синхронная реклама
		if (_firstLaunchGame == false )//если это не первый запуск 
		{
			// The ad is skipped when no AdsManager is present, so the garage still opens without
			// ads.
			if(AdsManager.Instance != null) 
				AdsManager.Instance.ShowInterstitial();
		}

		//перед сменой сцены убираем текущий мотоцикл (если он есть)
		if (_currentCharacter != null)
			Destroy (_currentCharacter);

		//активируем цилиндр с основными настройками гаража (камера, свет и прочее)
		_garageCylinder.SetActive(true);

		// UI and camera are switched before the pause is lifted, so the garage is never shown with
		// in-game controls.
		PizzaGameUI.Instance.PrepareGarageUI ();
		_cameraControl.InGarage = true;

		//снимаем игру с паузы
		AppInfo.Instance.Pause = false;
		//запрашиваем обновление статуса докуметов денег и мотоциклов
		GetComponent<PizzaGameGarageController>().UpdateGarageInfo();
		// LoadMotoInfo is called after UpdateGarageInfo, so the money is current when the bike
		// panel is shown.
		GetComponent<PizzaGameGarageController>().LoadMotoInfo();
	}

	//переход из гаража к тони в начале игры
	public void ToTony()
	{
		// The start and end Tony panels share this setup; only the panel shown and the
		// first-launch flag differ.
		_garageCylinder.SetActive(false);
		PizzaGameUI.Instance.PrepareTonyUI ();

        PizzaGameUI.Instance.GetComponent<PizzaGameTonyUI>().ShowStartPanel();

        // From here on, every return to the garage shows an interstitial.
        _firstLaunchGame = false;

		// Tony panels pause the game, so the shift timer does not run while they are shown.
		AppInfo.Instance.Pause = true;
	}

	//переход к тони в конце игры
	public void ToTony(int main, int award, int fine)
	{
		_garageCylinder.SetActive(false);
		PizzaGameUI.Instance.PrepareTonyUI ();

        PizzaGameUI.Instance.GetComponent<PizzaGameTonyUI>().ShowEndPanel(main,award,fine);

		// This overload receives the payout already computed by the shift, and only displays it.
		AppInfo.Instance.Pause = true;
	}

	//переход к игре
	public void ToGame()
	{
		PizzaGameUI.Instance.PrepareGameUI ();

		//запускаем процесс игры
		AppInfo.Instance.Pause = false;

		//если есть старый персонаж, то удаляем его со сцены
		if (_currentCharacter != null)
			Destroy (_currentCharacter);

		//создаем нового выбранного персонажа
		int selectedCharacter = PlayerPrefs.GetInt("CurrentMoto");
		// "CurrentMoto" indexes this prefab array, so it must be in the same order as the garage
		// bike list. A missing key gives 0, the first bike.
		_currentCharacter = Instantiate (_motoCharacter[selectedCharacter], _startPoint.position,_startPoint.rotation);

		//убираем камеру от летающей тарелки гаража на дорогу уровня
		_cameraControl.InGarage = false;

		//выбираем вместимость пиццы текущего мотоцикла
		int capacityPizza = _currentCharacter.GetComponent<PizzaGameMotoInfo>().MotoCapacity;

		//запускаем новую игру
		GetComponent<PizzaGameInGameController>().StartNewGame(capacityPizza);
	}

}
