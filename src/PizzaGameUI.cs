using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Управление UI элементами игры и гаража
/// </summary>
public class PizzaGameUI : MonoBehaviour
{
	[SerializeField] GameObject _miniMap;
	[SerializeField] GameObject _carControlPanel;
	[SerializeField] GameObject _inGame;
	[SerializeField] GameObject _inGarage;
	[SerializeField] GameObject _tonyPanel;
	[SerializeField] GameObject _pauseButton;

    public static PizzaGameUI Instance; //поддержка доступа к скрипту 

    void Awake() 
	{
		// Must exist before the controller's Start calls PrepareGarageUI, hence Awake.
		Instance = this;
	}

	void Start () 
	{
	}
	
	void Update () 
	{

	}

	//подготовка UI-шек для гаража
	public void PrepareGarageUI()
	{
		_miniMap.SetActive(false);
		_inGame.SetActive (false);
		_tonyPanel.SetActive (false);

		_inGarage.SetActive (true);

		_carControlPanel.SetActive (false);

		_pauseButton.SetActive (false);
	}

	//подготовка UI-шек для panel тони
	public void PrepareTonyUI()
	{
		_miniMap.SetActive(false);
		_inGame.SetActive (false);

		_tonyPanel.SetActive (true);
		_inGarage.SetActive (false);

		_carControlPanel.SetActive (false);
		_pauseButton.SetActive (false);
	}

	//подготовка UI-шек для игры
	public void PrepareGameUI()
	{
		_miniMap.SetActive(true);
		_inGame.SetActive (true);

		_tonyPanel.SetActive (false);
		_inGarage.SetActive (false);

		_carControlPanel.SetActive (true);

		_pauseButton.SetActive (true);
	}
}
