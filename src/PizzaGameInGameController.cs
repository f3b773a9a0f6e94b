using UnityEngine;

/// <summary>
/// Runs one delivery shift: random time limit and client count, pizza stock per bike capacity, and
/// payout at the end.
/// </summary>
public class PizzaGameInGameController : MonoBehaviour
{
    //названия ключевых строк для локализации
    [SerializeField] string _keyStartText = "key start text";
    [SerializeField] string _keyEndPizza = "key end pizza";
    [SerializeField] string _keyEndClient = "key end client";

    [SerializeField] PizzaGameInGameUI _pizzaGameUI;//ссылка на скрипт UI игры
    [SerializeField] GameObject _baseForPizza;//ссылка на базу, где хранится пицца
    [SerializeField] int _currentPizzaNumber;//текущее количество пиццы
    [SerializeField] int _maxPizzaNumber;//максимальное количество пиццы
    [SerializeField] GameObject[] _clientPoints;//массив точек, куда игроку нужно будет приехать
    [SerializeField] int _minClient = 3;
    [SerializeField] int _maxClient = 7;
    [SerializeField] float _minTimer = 120.0f;
    [SerializeField] float _maxTimer = 300.0f;

    /// <summary>
    /// Drawn with Random.Range on ints, so the upper bound is exclusive: with 3 and 7 there are 3
    /// to 6 clients.
    /// </summary>
    int _maxClientNumber;//количество клиентов (случайный рандом )
    int _currentClientNumber;//текущее количество клиентов


    //если выключем false, то останавливается процесс️ таймера
    bool _timerActive;
	[SerializeField] float _currentTimer;//переменная таймера
    /// <summary>
    /// Read every frame by the in-game UI to show the timer.
    /// </summary>
    public float CurrentTimer { get { return _currentTimer; } }

    //контроллер получает доступ к своим методам и переменным через Instance
    public static PizzaGameInGameController Instance;

	void Awake()
	{
		Instance = this;
	}

	void Start ()
	{
	}

	void Update ()
	{
        //если таймер запущен, то ...
        if (_timerActive && _currentTimer > 0.0f)
		{
            //уменьшаем счётчик таймера
            _currentTimer -= Time.deltaTime;

			//если таймер достиг значения меньше 0, то ...
            if (_currentTimer < 0.0f)
			{
                //останавливаем игре
                EndCurrentGame();
            }
        }
    }

    //подготовка игровых сущностей, где нужно выполнить игровое действие
    private void ClientPoints()
	{
        //число = минимальное(длина массива точек, количество клиентов)
        int num = Mathf.Min(_clientPoints.Length, _maxClientNumber);

        //по количеству числа (num) активируем точки 
        for (int i = 0; i < _clientPoints.Length; i ++)
			_clientPoints[i].SetActive(i < num);
    }


    //запуск новой игры
    public void StartNewGame(int maxPizzaNumber)
	{
        // The base starts disabled, because the bike leaves with a full load.
        if (_baseForPizza.GetComponent<Collider>().enabled)
		{
			//выключаем коллайдер базы (если он включен)
			_baseForPizza.GetComponent<PizzaGameBaseTrigger>().ViewTrigger(false);
        }
            
        //рандомный выбор таймера от заданных минимального (_minTimer) и максимального (_maxTimer) [инспектор] 
        _currentTimer =Random.Range(_minTimer, _maxTimer);

		//рандомный выбор количества клиента от заданных минимального (_minClient) и максимального (_maxClient) [инспектор]
		_maxClientNumber = Random.Range(_minClient, _maxClient);
		_currentClientNumber = _maxClientNumber;
        
        //от мотоцикла берём вместимость пиццы
        _maxPizzaNumber = maxPizzaNumber;
        // Each shift starts with a full load equal to the bike capacity.
        _currentPizzaNumber = _maxPizzaNumber;

        //отображения информации в игровом UI
        _pizzaGameUI.UpdateClientInfo(_currentClientNumber, _currentPizzaNumber, _maxPizzaNumber);

        //отображения информации в игровом UI (снизу)
        _pizzaGameUI.ShowDownPanel (_keyStartText);

        //запускаем таймер
        _timerActive = true;

        //отображения информации в игровом UI (с таймером)
        _pizzaGameUI.ShowTimerPanel (true);

        //запуск метода активации точек, где надо выполнять игровое действие
        ClientPoints();
    }

    //игрок наехал на базу
    public void PizzaBaseCheck()
	{
		//если клиенты не закончились,то ...
        if (_currentClientNumber > 0)
		{
			//забираем пиццу
            _currentPizzaNumber = _maxPizzaNumber;

			//обновляем инфу в игровом UI
            _pizzaGameUI.UpdateClientInfo(_currentClientNumber, _currentPizzaNumber, _maxPizzaNumber);
        }
        else
			//если клиентов нет, то игра заканчивается
            EndCurrentGame();
    }


    //доставлена пицца к клиенту
    public void CheckPizzaCount(out bool check)
	{
		//если пиццы больше 0, то ...
        check = _currentPizzaNumber > 0;
        if (check)
		{
            // Each delivery uses one pizza and serves one client.
            _currentPizzaNumber--;
            ChangeClientCount();
        }
        else
			//если пиццы = 0, то информируем игрока
            _pizzaGameUI.ShowDownPanel(_keyEndPizza);

        //база с пиццей активируется, если кол-во пиццы не полное
        _baseForPizza.GetComponent<PizzaGameBaseTrigger>().ViewTrigger((_currentPizzaNumber < _maxPizzaNumber));
	}

    //смена количества клиентов
    public void ChangeClientCount()
	{
		//уменьшаем кол-во клиента
		_currentClientNumber--;

		//обновляем UI
		_pizzaGameUI.UpdateClientInfo(_currentClientNumber, _currentPizzaNumber, _maxPizzaNumber);

		//если кол-во клиента = 0, то останавливаем игру и отображаем сообщения об концовке
        if (_currentClientNumber <= 0) 
		{
            // The timer stops but no payout happens yet; the player must return to the base, which
            // then calls EndCurrentGame.
            EndClient ();
		}
    }

	//конец клиентов
	private void EndClient()
	{
		//стоп игры/таймера
        _timerActive = false;

        //отображения информации в игровом UI (снизу)
        _pizzaGameUI.ShowDownPanel(_keyEndClient);

        //отображения информации в игровом UI (с таймером)
        _pizzaGameUI.ShowTimerPanel(_timerActive);
	}

    //завершения игры
    private void EndCurrentGame()
	{
		//тормозим игру/таймер
        _timerActive = false;

		//просчет выйгрыша и проигрыша (клиенты, таймер и пицца)
        int mainPay = (_maxClientNumber - _currentClientNumber) * 100;
        // The leftover time is an award only when the shift ended by returning to the base. A
        // timeout leaves it at or just below zero.
        int awardPay = (int)(_currentTimer * 10.0f);
        int finePay = _currentClientNumber * 30;

        //получаем наше кол-во денег, подгружаем из PlayerPrefs
        int amountPay = PlayerPrefs.GetInt ("CurrentMoney");

        //записываем и обновляем наше кол-во денег в PlayerPrefs 
        PlayerPrefs.SetInt ("CurrentMoney", (amountPay + mainPay  + awardPay - finePay));

        //запускаем контроллер (сцены) и отправляем результаты
        PizzaGameController.Instance.ToTony(mainPay, awardPay, finePay); 

		//выключаем саму базу в игре
        _baseForPizza.GetComponent<PizzaGameBaseTrigger>().ViewTrigger(false);
    }
}
