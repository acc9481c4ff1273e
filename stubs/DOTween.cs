// Stand-in for DOTween (DG.Tweening): the tweens and settings that the game's scripts chain. Each
// tween runs on scaled time from a hidden object kept across scene loads, takes its start value when
// it starts, ends exactly on its target and then calls OnComplete. Not DOTween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Only two eases, where DOTween's Ease has many more members, so no other ease can be chained
	/// with this stub.
	/// </summary>
	public enum Ease { OutQuad, Linear }

	/// <summary>
	/// Has no Kill, Pause or Sequence, unlike DOTween: once created, a tween here runs until it
	/// ends or its target is destroyed.
	/// </summary>
	public class Tweener
	{
		readonly Component target;
		readonly float duration;
		readonly Func<Action<float>> begin;
		Action<float> apply;
		float delay, elapsed;
		Ease ease = Ease.OutQuad;
		Action onStart, onComplete;

		internal Tweener(Component target, float duration, Func<Action<float>> begin)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
			TweenRunner.Add(this);
		}

		public Tweener SetEase(Ease value)
		{
			ease = value;
			return this;
		}

		public Tweener SetDelay(float value)
		{
			delay = value;
			return this;
		}

		public Tweener OnStart(Action action)
		{
			onStart = action;
			return this;
		}

		public Tweener OnComplete(Action action)
		{
			onComplete = action;
			return this;
		}

		// False once the tween has ended or its target is gone.
		internal bool Step(float deltaTime)
		{
			if (target == null)
				return false;
			elapsed += deltaTime;
			if (elapsed < delay)
				return true;
			if (apply == null)
			{
				apply = begin();
				if (onStart != null)
					onStart();
			}
			float t = duration > 0 ? Math.Min(1, (elapsed - delay) / duration) : 1;
			apply(ease == Ease.Linear ? t : t * (2 - t));
			if (t < 1)
				return true;
			if (onComplete != null)
				onComplete();
			return false;
		}
	}

	public static class ShortcutExtensions
	{
		static float Lerp(float from, float to, float k)
		{
			return k >= 1 ? to : from + (to - from) * k;
		}

		static Vector3 Lerp(Vector3 from, Vector3 to, float k)
		{
			return new Vector3(Lerp(from.x, to.x, k), Lerp(from.y, to.y, k), Lerp(from.z, to.z, k));
		}

		// Tweens one axis, leaving the others to whatever else moves them.
		static Tweener Axis(Transform target, float duration, Func<float> get, Action<float> set, float endValue)
		{
			return new Tweener(target, duration, () => { float from = get(); return k => set(Lerp(from, endValue, k)); });
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () => { Vector3 from = target.position; return k => target.position = Lerp(from, endValue, k); });
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration)
		{
			return Axis(target, duration, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			return Axis(target, duration, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () => { Vector3 from = target.localScale; return k => target.localScale = Lerp(from, endValue, k); });
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () => { Vector3 from = target.localPosition; return k => target.localPosition = Lerp(from, endValue, k); });
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return Axis(target, duration, () => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue);
		}

		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Color from = target.color;
				return k => target.color = new Color(Lerp(from.r, endValue.r, k), Lerp(from.g, endValue.g, k), Lerp(from.b, endValue.b, k), Lerp(from.a, endValue.a, k));
			});
		}
	}

	class TweenRunner : MonoBehaviour
	{
		static TweenRunner runner;
		static readonly List<Tweener> tweens = new List<Tweener>();

		internal static void Add(Tweener tween)
		{
			if (runner == null)
			{
				GameObject host = new GameObject("[DOTween]");
				DontDestroyOnLoad(host);
				runner = host.AddComponent<TweenRunner>();
			}
			tweens.Add(tween);
		}

		void Update()
		{
			foreach (Tweener tween in tweens.ToArray())
				if (!tween.Step(Time.deltaTime))
					tweens.Remove(tween);
		}
	}
}
