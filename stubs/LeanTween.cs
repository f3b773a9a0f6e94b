// Stand-in for LeanTween, the outside tweening library, which no registry here serves: moveY on a RectTransform, isTweening,
// the easeInBack ease and ping-pong loops, played frame by frame by a runner object in the scene.
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear,
	easeInBack
}

public class LeanTween : MonoBehaviour
{
	static LeanTween _runner;
	static readonly List<LTDescr> _tweens = new List<LTDescr> ();

	public static LTDescr moveY (RectTransform rectTransform, float to, float time)
	{
		if (_runner == null || _runner.gameObject.destroyed)
		{
			_tweens.Clear ();
			_runner = new GameObject ("~LeanTween").AddComponent<LeanTween> ();
		}
		LTDescr tween = new LTDescr (rectTransform, to, time);
		_tweens.Add (tween);
		return tween;
	}

	public static bool isTweening (GameObject gameObject)
	{
		return _tweens.Exists (tween => tween.gameObject == gameObject);
	}

	void Update ()
	{
		_tweens.RemoveAll (tween => tween.Step (Time.deltaTime));
	}
}

public class LTDescr
{
	readonly RectTransform _rectTransform;
	readonly float _from, _to, _time;
	float _elapsed;
	int _legs = 1;
	LeanTweenType _ease;

	internal GameObject gameObject { get { return _rectTransform.gameObject; } }

	internal LTDescr (RectTransform rectTransform, float to, float time)
	{
		_rectTransform = rectTransform;
		_from = rectTransform.anchoredPosition.y;
		_to = to;
		_time = time;
	}

	public LTDescr setEase (LeanTweenType ease)
	{
		_ease = ease;
		return this;
	}

	// Each loop goes to the target and back.
	public LTDescr setLoopPingPong (int loops)
	{
		_legs = loops * 2;
		return this;
	}

	// Moves on by the seconds given; true once the tween has ended.
	internal bool Step (float seconds)
	{
		_elapsed += seconds;
		bool done = _elapsed >= _time * _legs;
		int leg = (int)(_elapsed / _time);
		float ratio = done ? _legs % 2 : (_elapsed - leg * _time) / _time;
		if (!done && leg % 2 == 1)
			ratio = 1.0f - ratio;
		if (_ease == LeanTweenType.easeInBack)
			ratio = ratio * ratio * (2.70158f * ratio - 1.70158f);
		_rectTransform.anchoredPosition.y = _from + (_to - _from) * ratio;
		return done;
	}
}
