// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): the texts, images and
// buttons the game's scripts touch. A click is Button.onClick.Invoke ().
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> _listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call)
		{
			_listeners.Add (call);
		}

		public void RemoveAllListeners ()
		{
			_listeners.Clear ();
		}

		public void Invoke ()
		{
			foreach (UnityAction call in _listeners.ToArray ())
				call ();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Color color = new Color (1.0f, 1.0f, 1.0f);
		float _fillAmount = 1.0f;

		// Kept within 0 to 1, as the engine does.
		public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp (value, 0.0f, 1.0f); } }
	}

	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent ();
	}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler
	{
		void OnPointerClick (PointerEventData eventData);
	}

	public class PointerEventData
	{
	}
}
