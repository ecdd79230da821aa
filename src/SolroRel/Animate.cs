using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SolroRel
{
	/// <summary>
	/// Tweens on game time. A tween reads its start value when its delay has passed and then takes
	/// over the property from any earlier tween of the same property on the same object. With a
	/// curve, the curve maps elapsed time (0-1) to progress, so a curve that returns to 0 ends back
	/// at the start value.
	/// </summary>
	public static class Animate
	{
		private class Runner : MonoBehaviour { }

		private static Runner _runner;
		private static readonly Dictionary<(UnityEngine.Object, string), int> _activeTweens = new Dictionary<(UnityEngine.Object, string), int>();
		private static int _lastTweenId;

		public static void Alpha(CanvasGroup canvasGroup, float alpha, float duration, float delay = 0f)
		{
			Run(canvasGroup, "alpha", duration, delay, null, () =>
			{
				float from = canvasGroup.alpha;
				return t => canvasGroup.alpha = from + (alpha - from) * t;
			});
		}

		public static void Scale(Transform transform, Vector3 scale, float duration, float delay = 0f, AnimationCurve curve = null)
		{
			Run(transform, "scale", duration, delay, curve, () =>
			{
				Vector3 from = transform.localScale;
				return t => transform.localScale = from + (scale - from) * t;
			});
		}

		public static void AnchoredPosition(RectTransform rectTransform, Vector2 position, float duration)
		{
			Run(rectTransform, "anchoredPosition", duration, 0f, null, () =>
			{
				Vector2 from = rectTransform.anchoredPosition;
				return t => rectTransform.anchoredPosition = from + (position - from) * t;
			});
		}

		public static void AnchoredPositionY(RectTransform rectTransform, float y, float duration)
		{
			Run(rectTransform, "anchoredPositionY", duration, 0f, null, () =>
			{
				float from = rectTransform.anchoredPosition.y;
				return t => rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, from + (y - from) * t);
			});
		}

		public static void Position(this Transform transform, Vector3 position, float duration)
		{
			Run(transform, "position", duration, 0f, null, () =>
			{
				Vector3 from = transform.position;
				return t => transform.position = from + (position - from) * t;
			});
		}

		public static void LocalPosition(this Transform transform, Vector3 position, float duration)
		{
			Run(transform, "localPosition", duration, 0f, null, () =>
			{
				Vector3 from = transform.localPosition;
				return t => transform.localPosition = from + (position - from) * t;
			});
		}

		/// <summary>
		/// Moves over the ground plane only, leaving y free for a simultaneous PositionY.
		/// </summary>
		public static void PositionXZ(Transform transform, Vector3 position, float duration)
		{
			Run(transform, "positionXZ", duration, 0f, null, () =>
			{
				Vector3 from = transform.position;
				return t => transform.position = new Vector3(from.x + (position.x - from.x) * t, transform.position.y, from.z + (position.z - from.z) * t);
			});
		}

		/// <summary>
		/// Moves y from <paramref name="from"/> towards <paramref name="y"/>, leaving x and z free for a simultaneous PositionXZ.
		/// </summary>
		public static void PositionY(Transform transform, float y, float from, float duration, float delay, AnimationCurve curve)
		{
			Run(transform, "positionY", duration, delay, curve, () =>
				t => transform.position = new Vector3(transform.position.x, from + (y - from) * t, transform.position.z));
		}

		private static void Run(UnityEngine.Object target, string property, float duration, float delay, AnimationCurve curve, Func<Action<float>> begin)
		{
			if (_runner == null)
			{
				GameObject host = new GameObject("Animate");
				UnityEngine.Object.DontDestroyOnLoad(host);
				_runner = host.AddComponent<Runner>();
			}

			_runner.StartCoroutine(Tween((target, property), ++_lastTweenId, duration, delay, curve, begin));
		}

		private static IEnumerator Tween((UnityEngine.Object target, string property) key, int id, float duration, float delay, AnimationCurve curve, Func<Action<float>> begin)
		{
			if (delay > 0f)
				yield return new WaitForSeconds(delay);

			if (key.target == null)
				yield break;

			_activeTweens[key] = id;
			Action<float> apply = begin();
			float time = 0f;

			while (key.target != null && _activeTweens.TryGetValue(key, out int current) && current == id)
			{
				float progress = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
				apply(curve != null ? curve.Evaluate(progress) : progress);

				if (progress >= 1f)
					break;

				yield return null;
				time += Time.deltaTime;
			}

			if (_activeTweens.TryGetValue(key, out int owner) && owner == id)
				_activeTweens.Remove(key);
		}
	}
}
