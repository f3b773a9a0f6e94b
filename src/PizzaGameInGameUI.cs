using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Shows timer, client count, pizza count and timed system messages for the shift.
/// </summary>
public class PizzaGameInGameUI : MonoBehaviour
{
	//получения ссылок на объекты, см. иерархию
	[SerializeField] PizzaGameInGameController _inGameController; //ссылка на скрипт PizzaGameInGameController
	[SerializeField] Text _timerText;
    [SerializeField] Text _pizzaText;
    [SerializeField] Text _clienText;
	[SerializeField] GameObject _timerPanel;
	[SerializeField] GameObject _downPanel;

    //шаблоны для вывода данных на UI
	const string sTimerTemplate = "{0} : {1}";
	const string sTwoDigitTemplate = "00";

	//сохранения данных о минутах/секундах, для обновления таймера на UI
	int _lastMinutes;
    int _lastSeconds;

    bool _showDownText;//если true, то отображаем внизу игрового UI системное сооб.
    /// <summary>
    /// Clearing this from outside cancels the hide countdown, so the message panel stays shown.
    /// </summary>
    public bool ShowDownText { get { return _showDownText; } set { _showDownText = value; } }

    float _currentShowTime;//текущее время показа сообщений
    float _timeToShow = 5.0f;//общее время для отображения сообщения с низу игрового UI


    // Use this for initialization
    void Start () 
	{
    }

    //обновление данных о кол-ве пиццы/клиентов на UI
	public void UpdateClientInfo(int clientNumber, int currentPizzaNumber, int maxPizzaNumber)
	{
        _clienText.text =string.Empty + clientNumber;
        _pizzaText.text = currentPizzaNumber + "/" + maxPizzaNumber;
    }

    //активизация панели таймера
    public void ShowTimerPanel(bool show)
	{
        _timerPanel.SetActive(show);
    }

    //активизация панели системных сообщений
    public void ShowDownPanel(string text)
	{
		_showDownText = true;
        // A new message restarts the full 5 seconds, even if the previous one is still visible.
        _currentShowTime = _timeToShow;
        _downPanel.SetActive(true);
        // The argument is a localization key, not display text.
        _downPanel.GetComponentInChildren<Text>().text = XLocalization.Get(text);
    }

	// Update is called once per frame
	void Update ()
	{
        //если показ сообщения true, то отсчитываем время до отключения отоброжения
        if (_showDownText)
		{
            _currentShowTime -= Time.deltaTime;
            if (_currentShowTime <= 0.0f)
			{
                _showDownText = false;
                _downPanel.SetActive(false);
            }
        }


        //если активна панель таймера, то ...
        if(_timerPanel.gameObject.activeSelf)
		{
			//получем данные о оставшемся времени и приравниваем его к переменным _lastMinutes и _lastSeconds
			TimeSpan spanTimer = TimeSpan.FromSeconds(_inGameController.CurrentTimer);

            bool check = false;
            // Updates the text only when minutes or seconds change. A minute change wins for that
            // frame, and the seconds are caught on the next frame.
            if (_lastMinutes != spanTimer.Minutes)
			{
                _lastMinutes = spanTimer.Minutes;
                check = true;
            }
            else if (_lastSeconds != spanTimer.Seconds)
			{
                _lastSeconds = spanTimer.Seconds;
                check = true;
            }

			//если разница с прошлым разом найдена, то обновляем данные UI по таймеру
			if (check) 
			{
				// Example: 125.4 s gives "02 : 05". Minutes above 59 roll into hours and are not
				// shown.
				_timerText.text = string.Format(sTimerTemplate, 
					spanTimer.Minutes.ToString(sTwoDigitTemplate), 
					spanTimer.Seconds.ToString(sTwoDigitTemplate));
			}
        }
    }
}
