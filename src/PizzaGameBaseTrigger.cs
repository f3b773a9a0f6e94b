using UnityEngine;

/// <summary>
/// The pizza base: open while its collider is enabled, with its marker shown.
/// </summary>
public class PizzaGameBaseTrigger : MonoBehaviour
{
	[SerializeField] GameObject _marker;

	public void ViewTrigger (bool view)
	{
		GetComponent<Collider> ().enabled = view;
		_marker.SetActive (view);
	}

	void OnTriggerEnter (Collider other)
	{
		PizzaGameInGameController.Instance.PizzaBaseCheck ();
	}
}
