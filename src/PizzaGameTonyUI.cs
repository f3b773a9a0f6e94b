using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shift briefing before the ride and payout summary after it.
/// </summary>
public class PizzaGameTonyUI : MonoBehaviour
{
	//получения ссылок на объекты, см. иерархию
	[SerializeField] GameObject _startTonyPanel;
	[SerializeField] GameObject _startGO;
	[SerializeField] GameObject _endTonyPanel;
	[SerializeField] GameObject _endGO;
	[SerializeField] Text _mainPay;
	[SerializeField] Text _awardPay;
	[SerializeField] Text _finePay;
	[SerializeField] Text _amountPay;



	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	//отобразить панель в начале игры
	public void ShowStartPanel()
	{
		// The start and end panels are mutually exclusive; each method sets all four objects.
		_startTonyPanel.SetActive(true);
		_startGO.SetActive(true);
		_endTonyPanel.SetActive(false);
		_endGO.SetActive(false);
	}

	//отобразить панель в конце игры
	public void ShowEndPanel(int mainPay, int awardPay, int finePay)
	{
		//убираем панели начала игры и показываем панели конца игры
		_startTonyPanel.SetActive(false);
		_startGO.SetActive(false);
		_endTonyPanel.SetActive(true);
		_endGO.SetActive(true);

		//заполняем данные об концовке игры
		_mainPay.text =  string.Empty + mainPay ;
		_awardPay.text = string.Empty + awardPay ;
		_finePay.text = string.Empty + finePay ;
		// The total is computed again here with the same formula as the payout saved by the shift,
		// e.g. 400 + 427 - 30 = 797.
		int amountPay = mainPay + awardPay - finePay;
		_amountPay.text = string.Empty + amountPay ;
	}

}
