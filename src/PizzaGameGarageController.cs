using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Контроллер гаража
/// </summary>
public class PizzaGameGarageController : MonoBehaviour {

	/// <summary>
	/// Reads and writes the saved money and the selected bike in PlayerPrefs, and drives the garage
	/// panel.
	/// </summary>
	[SerializeField] PizzaGameGarageUI _garageUI; //ссылка на скрипт PizzaGameGarageUI
	[SerializeField] int _currentMoney;//деньги игрока
	[SerializeField] List<GameObject> _motoList;//лист мотоциклов (префабов)

	int _currentMotoInList;//индекс текущего мотоцикла в листе
	PizzaGameMotoInfo _currentMotoInfo;//скрипт PizzaGameMotoInfo (с информацией о мотоцикле)

	string _currentName;//имя текущего мотоцикла
	int _currentPrice;//цена текущего мотоцикла
	int _currentSpeed;//скорость текущего мотоцикла
	int _currentCapacity;//вместимость текущего мотоцикла
	int _currentControllability;//маневренность текущего мотоцикла

	void Start()
	{
		// Both Start and OnEnable refresh the panel, so it is up to date on first load and after
		// every re-enable.
		UpdateGarageInfo ();
		LoadMotoInfo ();
	}
	void OnEnable()
	{
		UpdateGarageInfo ();
		LoadMotoInfo ();
	}

	//обновление информации о состояния игрока
	public void UpdateGarageInfo()
	{
		// A missing key gives 0, so a new player starts with no money.
		_currentMoney = PlayerPrefs.GetInt("CurrentMoney");
		_garageUI.UpdatePlayerMoneyUI (_currentMoney);
	}

	//событие покупки мотоцикла
	public void BuyMoto(bool activation)
	{
		//если денег хватает для покупки мотоцикла, то ...
		if (_currentMoney >= _currentPrice) 
		{
			//активируем панель покупки/запроса на покупку
			_garageUI.BuyMotoPanelActivation (activation);
		}
        //если денег не хватает для покупки, то ..
        else 
		{
			//попрыгать кнопкой :D
			_garageUI.ShakeLockButton ();
		}
	}

	//подтверждения покупки
	public void BuyAccept()
	{
		//вычитаем цену покупки из текущих денег
		_currentMoney -= _currentPrice;
		//записываем остаток в PlayerPrefs
		PlayerPrefs.SetInt ("CurrentMoney", _currentMoney);
		//сообщяем скрипту PizzaGameMotoInfo о том, что тукущий мотоцикл куплен
		_currentMotoInfo.MotoBuy = true;
		//выключаем панель запроса на покупку
		_garageUI.BuyMotoPanelActivation (false);
		//убираем кнопку с замком, т.к. мотоцикл куплен
		_garageUI.ShowLockButton( _currentMotoInfo.MotoBuy);
		//обновляем состояния денег в UI игрока
		_garageUI.UpdatePlayerMoneyUI ( _currentMoney);
	}

	//смена сцены на сцену туториала
	public void GoToTony()
	{
		//перед сменой сцены, записываем выбранный в данный момент мотоцикл в PlayerPref (так в игре мы можем его подгрузить)
		PlayerPrefs.SetInt ("CurrentMoto", _currentMotoInList);
		//запрос на смену сцены на сцену туториала
		PizzaGameController.Instance.ToTony ();
	}

	//прокрутка мотоциклов
	public void NextMoto(bool previous)
	{
		//если true то в лево (назад), если false то в право (вперед)
		if (previous) 
		{
			// Browsing wraps around at both ends, e.g. with 4 bikes: 0 -> previous -> 3, 3 -> next
			// -> 0.
			_currentMotoInList--;
			if (_currentMotoInList < 0)
				_currentMotoInList = _motoList.Count - 1;
		} 
		else 
		{
			_currentMotoInList++;
			if (_currentMotoInList >= _motoList.Count)
				_currentMotoInList = 0;
		}
		LoadMotoInfo ();
	}

	//подгрузка инфы о текущем мотоцикле
	public void LoadMotoInfo()
	{
        // On the first call there is no previous bike, so the index comes from the saved
        // "CurrentMoto". Later calls keep the browsed index and only hide the previous model.
        if (_currentMotoInfo != null)
            _currentMotoInfo.gameObject.SetActive(false);
        else
            _currentMotoInList = PlayerPrefs.GetInt("CurrentMoto");

        // The index must be within _motoList; a saved value outside its range throws here.
        GameObject obj = _motoList[_currentMotoInList];
		obj.SetActive (true);
		_currentMotoInfo = obj.GetComponent<PizzaGameMotoInfo> ();
		_currentPrice = _currentMotoInfo.MotoPrice;
		_garageUI.UpdateInfoUI (_currentMotoInfo);
	}
}
