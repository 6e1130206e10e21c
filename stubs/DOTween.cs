// Stand-in for the DOTween tweening plug-in (DG.Tweening): tweens, sequences and the shortcut
// methods the game calls. Values really move over scaled (or, with SetUpdate(true), unscaled)
// time, with delays, eases, loops and callbacks; a component it creates ticks them every frame.
// Not the plug-in itself: own code written from what the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Unset, Linear, InQuad, OutQuad, OutBack }

	public enum LoopType { Restart, Yoyo }

	public enum PathType { Linear, CatmullRom }

	public enum PathMode { Ignore, Full3D }

	public abstract class Tween
	{
		internal object target;
		internal float delay, duration, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool unscaled, killed, nested, complete;
		internal TweenCallback onComplete;

		internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

		/// <summary>Moves to a time counted from the start, delay included.</summary>
		internal void Goto(float time)
		{
			if (time < delay)
				return;
			float local = time - delay, inLoop = duration;
			int loop = loops - 1;
			if (duration <= 0)
				loop = 0;
			else if (loops < 0 || local < duration * loops)
			{
				loop = (int)(local / duration);
				inLoop = local - loop * duration;
			}
			Play(loop, loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - inLoop : inLoop);
		}

		internal abstract void Play(int loop, float time);

		internal bool TargetGone { get { return target is UnityEngine.Object o && o == null; } }

		public void Kill(bool complete = false) { killed = true; }
	}

	public class Tweener : Tween
	{
		readonly Func<Action<float>> setup;
		Action<float> apply;

		internal Tweener(object target, float duration, Func<Action<float>> setup)
		{
			this.target = target;
			this.duration = duration;
			this.setup = setup;
			DOTween.Add(this);
		}

		/// <summary>The start value is read when the tween first plays, after its delay.</summary>
		internal override void Play(int loop, float time)
		{
			if (TargetGone)
				return;
			if (apply == null)
				apply = setup();
			apply(duration > 0 ? Evaluate(time / duration) : 1);
		}

		float Evaluate(float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InQuad: return t * t;
				case Ease.OutBack:
					float s = 1.70158f, u = t - 1;
					return u * u * ((s + 1) * u + s) + 1;
				default: return -t * (t - 2);
			}
		}
	}

	public sealed class Sequence : Tween
	{
		readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
		float lastStart;
		int lastLoop = -1;

		internal Sequence()
		{
			ease = Ease.Linear;
			DOTween.Add(this);
		}

		public Sequence Append(Tween t) { return Insert(duration, t); }

		public Sequence Join(Tween t) { return Insert(lastStart, t); }

		Sequence Insert(float at, Tween t)
		{
			t.nested = true;
			lastStart = at;
			items.Add(new KeyValuePair<float, Tween>(at, t));
			duration = Mathf.Max(duration, at + t.FullDuration);
			return this;
		}

		internal override void Play(int loop, float time)
		{
			if (loop != lastLoop)
			{
				lastLoop = loop;
				foreach (KeyValuePair<float, Tween> item in items)
					item.Value.complete = false;
			}
			foreach (KeyValuePair<float, Tween> item in items.ToArray())
			{
				Tween t = item.Value;
				float local = time - item.Key;
				if (local < 0 || t.complete)
					continue;
				t.Goto(Mathf.Min(local, t.FullDuration));
				if (local >= t.FullDuration)
				{
					t.complete = true;
					if (t.onComplete != null && !t.TargetGone)
						t.onComplete();
				}
			}
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static Ticker ticker;

		class Ticker : MonoBehaviour
		{
			void Update() { DOTween.Update(); }

			void OnDestroy() { tweens.Clear(); }
		}

		internal static void Add(Tween t)
		{
			if (ticker == null)
			{
				tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				ticker = go.AddComponent<Ticker>();
			}
			tweens.Add(t);
		}

		static void Update()
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (t.killed || t.nested || t.TargetGone)
				{
					tweens.Remove(t);
					continue;
				}
				t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
				t.Goto(Mathf.Min(t.elapsed, t.FullDuration));
				if (t.elapsed >= t.FullDuration && !t.killed)
				{
					t.complete = true;
					tweens.Remove(t);
					if (t.onComplete != null)
						t.onComplete();
				}
			}
		}

		public static Sequence Sequence() { return new Sequence(); }

		public static int Kill(object targetOrId, bool complete = false)
		{
			int count = 0;
			foreach (Tween t in tweens)
				if (!t.nested && !t.killed && Equals(t.target, targetOrId))
				{
					t.killed = true;
					count++;
				}
			return count;
		}

		public static bool IsTweening(object targetOrId)
		{
			return tweens.Exists(t => !t.nested && !t.killed && !t.complete && Equals(t.target, targetOrId));
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		static Tweener To(object target, float duration, Func<Action<float>> setup) { return new Tweener(target, duration, setup); }

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
		{
			return To(t, duration, () => { Vector3 from = t.localScale; return p => t.localScale = Vector3.LerpUnclamped(from, endValue, p); });
		}

		public static Tweener DOScale(this Transform t, float endValue, float duration) { return t.DOScale(Vector3.one * endValue, duration); }

		public static Tweener DOMoveX(this Transform t, float endValue, float duration)
		{
			return To(t, duration, () =>
			{
				float from = t.position.x;
				return p => t.position = new Vector3(Mathf.LerpUnclamped(from, endValue, p), t.position.y, t.position.z);
			});
		}

		public static Tweener DOMoveY(this Transform t, float endValue, float duration)
		{
			return To(t, duration, () =>
			{
				float from = t.position.y;
				return p => t.position = new Vector3(t.position.x, Mathf.LerpUnclamped(from, endValue, p), t.position.z);
			});
		}

		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
		{
			return To(t, duration, () =>
			{
				float from = t.localPosition.y;
				return p => t.localPosition = new Vector3(t.localPosition.x, Mathf.LerpUnclamped(from, endValue, p), t.localPosition.z);
			});
		}

		/// <summary>Turns each axis the short way round to the end angles.</summary>
		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
		{
			return To(t, duration, () =>
			{
				Vector3 from = t.eulerAngles;
				return p => t.eulerAngles = new Vector3(
					from.x + Mathf.DeltaAngle(from.x, endValue.x) * p,
					from.y + Mathf.DeltaAngle(from.y, endValue.y) * p,
					from.z + Mathf.DeltaAngle(from.z, endValue.z) * p);
			});
		}

		/// <summary>Moves from the current local position through the waypoints.</summary>
		public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color? gizmoColor)
		{
			return To(t, duration, () =>
			{
				List<Vector3> points = new List<Vector3> { t.localPosition };
				points.AddRange(path);
				return p => t.localPosition = PathPoint(points, p, pathType);
			});
		}

		static Vector3 PathPoint(List<Vector3> points, float p, PathType pathType)
		{
			int segments = points.Count - 1;
			if (segments < 1)
				return points[0];
			float s = Mathf.Clamp(p, 0, 1) * segments;
			int i = Math.Min((int)s, segments - 1);
			float u = s - i;
			Vector3 p0 = points[Math.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Math.Min(i + 2, segments)];
			if (pathType == PathType.Linear)
				return Vector3.LerpUnclamped(p1, p2, u);
			float u2 = u * u, u3 = u2 * u;
			return (p1 * 2 + (p2 - p0) * u + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * u2 + (p1 * 3 - p0 - p2 * 3 + p3) * u3) * 0.5f;
		}

		/// <summary>Random offsets that fade out, ending where it started.</summary>
		public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping)
		{
			return To(t, duration, () => { Vector3 from = t.position; return p => t.position = from + Shake(strength, p); }).SetEase(Ease.Linear);
		}

		public static Tweener DOShakeScale(this Transform t, float duration, float strength, int vibrato, float randomness)
		{
			return To(t, duration, () => { Vector3 from = t.localScale; return p => t.localScale = from + Shake(strength, p); }).SetEase(Ease.Linear);
		}

		static Vector3 Shake(float strength, float p)
		{
			float size = strength * (1 - p);
			return new Vector3(UnityEngine.Random.Range(-size, size), UnityEngine.Random.Range(-size, size), 0);
		}

		public static Tweener DOColor(this Graphic g, Color endValue, float duration)
		{
			return To(g, duration, () => { Color from = g.color; return p => g.color = Color.LerpUnclamped(from, endValue, p); });
		}

		public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
		{
			return To(r, duration, () => { Color from = r.color; return p => r.color = Color.LerpUnclamped(from, endValue, p); });
		}

		public static Tweener DOFade(this Graphic g, float endValue, float duration)
		{
			return To(g, duration, () =>
			{
				Color from = g.color;
				return p => g.color = new Color(g.color.r, g.color.g, g.color.b, Mathf.LerpUnclamped(from.a, endValue, p));
			});
		}

		public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
		{
			return To(g, duration, () => { float from = g.alpha; return p => g.alpha = Mathf.LerpUnclamped(from, endValue, p); });
		}

		public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
		{
			return To(t, duration, () =>
			{
				Vector2 from = t.anchoredPosition;
				return p => t.anchoredPosition = from + (endValue - from) * p;
			});
		}
	}
}
