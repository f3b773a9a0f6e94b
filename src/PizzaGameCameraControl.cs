using UnityEngine;

/// <summary>
/// Switches between the garage camera and the road camera.
/// </summary>
public class PizzaGameCameraControl : MonoBehaviour
{
	[SerializeField] GameObject _garageCamera;
	[SerializeField] GameObject _roadCamera;

	public bool InGarage
	{
		set
		{
			_garageCamera.SetActive (value);
			_roadCamera.SetActive (!value);
		}
	}
}
