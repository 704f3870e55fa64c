// A small replacement for Holoville's HOTween, not the library itself: HOTween.To, as CameraController calls it.
// Its tweens run on a hidden object of its own, whose Update the engine calls every frame. Only absolute end
// values are supported: isRelative is not read (the scripts pass false).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public static class HOTween
	{
		static GameObject runner;

		// Moves the named property (a Vector3 or a Quaternion) of target from its value now to endValue over duration seconds.
		public static void To(object target, float duration, string property, object endValue, bool isRelative)
		{
			if (runner == null)
			{
				runner = new GameObject("HOTween");
				runner.AddComponent<TweenRunner>();
			}
			PropertyInfo info = target.GetType().GetProperty(property);
			runner.GetComponent<TweenRunner>().tweens.Add(new Tween { target = target, property = info, from = info.GetValue(target), to = endValue, duration = duration });
		}
	}

	class Tween
	{
		public object target, from, to;
		public PropertyInfo property;
		public float duration, time;

		// One frame further; true once the end value is reached.
		public bool Advance()
		{
			time += Time.deltaTime;
			float t = Math.Min(1, time / duration);
			property.SetValue(target, t >= 1 ? to : Between(from, to, t));
			return t >= 1;
		}

		static object Between(object from, object to, float t)
		{
			if (from is Vector3 a)
			{
				Vector3 b = (Vector3)to;
				return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
			}
			Quaternion p = (Quaternion)from, q = (Quaternion)to;
			float sign = p.x * q.x + p.y * q.y + p.z * q.z + p.w * q.w < 0 ? -1 : 1;
			Quaternion r = new Quaternion(p.x + (sign * q.x - p.x) * t, p.y + (sign * q.y - p.y) * t, p.z + (sign * q.z - p.z) * t, p.w + (sign * q.w - p.w) * t);
			float length = (float)Math.Sqrt(r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
			return new Quaternion(r.x / length, r.y / length, r.z / length, r.w / length);
		}
	}

	class TweenRunner : MonoBehaviour
	{
		public List<Tween> tweens = new List<Tween>();

		void Update()
		{
			tweens.RemoveAll(tween => tween.Advance());
		}
	}
}
