using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Garage panel: money, stats of the current bike, lock button and buy confirmation.
/// </summary>
public class PizzaGameGarageUI : MonoBehaviour {

	//получения ссылок на объекты, см. иерархию
	[SerializeField] Text _buyMotoPriceText;
	[SerializeField] Text _buyMotoNameText;
	[SerializeField] GameObject _buyMotoPanel;
	[SerializeField] GameObject _lockButton;
	[SerializeField] GameObject _buttonLockGO;

	[SerializeField] Text _playerMoney;
	[SerializeField] Text _motoNameText;
	[SerializeField] Text _motoPriceText;
	[SerializeField] GameObject[] _speedPanel;
	[SerializeField] GameObject[] _capacityPanel;
	[SerializeField] GameObject[] _controllabilityPanel;


    // Use this for initialization
    void Start () 
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	//активация состояния панели покупки, копируем данные с панели текущего мотоцикла
	public void BuyMotoPanelActivation(bool activation)
	{
		_buyMotoPanel.SetActive(activation);
		if (activation) 
		{
			// The confirmation copies the already localized name and price text from the info
			// panel, so UpdateInfoUI must run first.
			_buyMotoNameText.text = _motoNameText.text;
			_buyMotoPriceText.text = _motoPriceText.text;
		}
	}

	//обновление состояния денег игрока
	public void UpdatePlayerMoneyUI(int playerMoney)
	{
		_playerMoney.text = string.Empty + playerMoney;
	}

	//покачивание кнопкой (тряска), если на кнопку жмут, а денег не хватает
	public void ShakeLockButton()
	{
		// A tap during the shake is ignored, so the shake starts from the resting Y.
		if (LeanTween.isTweening (_lockButton))
			return;
		float posY =_lockButton.GetComponent<RectTransform> ().anchoredPosition.y;
		// Moves the button 30 units down and back three times.
		LeanTween.moveY(_lockButton.GetComponent<RectTransform>(),posY-30.0f,0.15f).setEase(LeanTweenType.easeInBack).setLoopPingPong(3);
	}

    //обновление данных об текущем выбранном мотоцикли. Данные берутся из PizzaGameMotoInfo (через  PizzaGameGarageController)
	public void UpdateInfoUI(PizzaGameMotoInfo currentMotoInfo)
	{
		_motoNameText.text = XLocalization.Get(currentMotoInfo.MotoName);
		_motoPriceText.text = string.Empty +  currentMotoInfo.MotoPrice;

		int info = currentMotoInfo.MotoSpeed;
		CheckInfo (_speedPanel, info);
		info = currentMotoInfo.MotoCapacity;
		CheckInfo (_capacityPanel, info);
		info = currentMotoInfo.MotoControllability;
		CheckInfo (_controllabilityPanel, info);
		// The lock is shown or hidden from MotoBuy, which reads the purchase state from
		// PlayerPrefs.
		ShowLockButton (currentMotoInfo.MotoBuy);
	}

	//показать активацию кнопки с замком, если bool = true то замочёк скрывается
	public void ShowLockButton(bool check)
	{
		// Both lock objects are hidden once the bike is owned.
		_lockButton.SetActive (!check);
		_buttonLockGO.SetActive (!check);
	}

	/// <summary>
	/// Turns on the first num bars and hides the rest, e.g. num 2 of 4 shows bars 0 and 1. num must
	/// not be larger than the array length.
	/// </summary>
	private void CheckInfo(GameObject[] panel, int num)
	{
		foreach (GameObject p in panel) 
		{
			p.SetActive(false);
		}
		for (int i = 0; i < num; i ++) 
		{
			panel [i].SetActive (true);
		}
	}

}
