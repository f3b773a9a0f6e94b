using UnityEngine;

/// <summary>
/// Информация о мотоциклах, которые хранятся в префабах
/// </summary>
public class PizzaGameMotoInfo : MonoBehaviour {

	[SerializeField] bool _motoBuy;
	public bool MotoBuy 
	{
		// Priced bikes read ownership from PlayerPrefs on every access; free bikes always count as
		// owned.
		get
		{
			//если мотоцикл не бесплатный то...
			if(_motoPrice > 0)
			{
				//проверяем состояния мотоцикла (куплен или нет)
				int value = PlayerPrefs.GetInt(_motoName);

				//если куплено, то true иначе false
				_motoBuy = value > 0;
			}
	//если цена моциклы = 0 (бесплатный), то ...
			else
			{
				_motoBuy = true;
			}

			return _motoBuy;
		}
		set
		{
			// Setting false only changes the cached field. A stored purchase is never removed.
			_motoBuy = value;
			//если _motoBuy true, записываем состояния мотоцикла в PlayerPrefs
			if(_motoBuy) PlayerPrefs.SetInt(_motoName, 1);
		}
	}

	[SerializeField] string _motoName = "moto name";
	public string MotoName { get { return _motoName; } }

	[SerializeField] int _motoPrice = 100;
	public int MotoPrice { get { return  _motoPrice;} }

	/// <summary>
	/// These values are the number of stat bars the garage panel shows, so they must not exceed the
	/// bar count.
	/// </summary>
	[SerializeField] int _motoSpeed = 4; //от 0 до 4
	public int MotoSpeed { get { return _motoSpeed; } }

	[SerializeField] int _motoCapacity = 4; //от 0 до 4
	public int MotoCapacity { get { return _motoCapacity; } }

	[SerializeField] int _motoControllability = 4;//от 0 до 4
	public int MotoControllability {get{return  _motoControllability   ;} }

	// Use this for initialization
	void Start ()
	{
		//если цена мотоцикла = 0 (бесплатный), то ...
		if (_motoPrice <= 0)
		{
			// Stores free bikes as owned too.
			MotoBuy = true;
		}
	}
}
