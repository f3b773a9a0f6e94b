using UnityEngine;

/// <summary>
/// Вращение летающей тарелки с зав. от времени
/// </summary>
public class PizzaGameCylinderSpinner : MonoBehaviour {

	/// <summary>
	/// Degrees per second; scaling by deltaTime keeps the spin independent of frame rate.
	/// </summary>
	[SerializeField] float _rotationScaler = 50.0f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        //Применение вращения к самому объекту относительно его собственного локального пространства.
		transform.Rotate (Vector3.up * Time.deltaTime * _rotationScaler);
	}
}
