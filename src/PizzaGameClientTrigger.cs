using UnityEngine;

/// <summary>
/// A client point: the point turns off once a pizza is delivered there.
/// </summary>
public class PizzaGameClientTrigger : MonoBehaviour
{
	void OnTriggerEnter (Collider other)
	{
		bool delivered;
		PizzaGameInGameController.Instance.CheckPizzaCount (out delivered);
		if (delivered)
			gameObject.SetActive (false);
	}
}
