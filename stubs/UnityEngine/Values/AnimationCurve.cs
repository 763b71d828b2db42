// Stand-in for the Unity engine (UnityEngine): Keyframe and AnimationCurve, a curve of Hermite segments between keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		readonly List<Keyframe> list = new List<Keyframe>();
		readonly List<bool> auto = new List<bool>();   // keys from AddKey(time, value): tangents follow their neighbours

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get => list.ToArray();
			set
			{
				list.Clear(); auto.Clear();
				foreach (Keyframe k in value) Insert(k, false);
			}
		}

		/// <summary>Adds a key with smooth tangents; -1 when a key already sits at that time.</summary>
		public int AddKey(float time, float value)
		{
			int i = Insert(new Keyframe(time, value), true);
			for (int k = 0; k < list.Count; k++) if (auto[k]) Smooth(k, 0f);
			return i;
		}

		int Insert(Keyframe key, bool isAuto)
		{
			int i = 0;
			while (i < list.Count && list[i].time < key.time) i++;
			if (i < list.Count && list[i].time == key.time) return -1;
			list.Insert(i, key);
			auto.Insert(i, isAuto);
			return i;
		}

		/// <summary>Sets both tangents of a key from the slopes to its neighbours: weight 0 averages them,
		/// positive weights lean to the slope from the previous key, negative to the next. End keys stay flat.</summary>
		public void SmoothTangents(int index, float weight)
		{
			Smooth(index, weight);
			auto[index] = false;
		}

		void Smooth(int i, float weight)
		{
			Keyframe k = list[i];
			float m = 0f;
			if (i > 0 && i < list.Count - 1)
			{
				Keyframe p = list[i - 1], n = list[i + 1];
				float m1 = (k.value - p.value) / (k.time - p.time), m2 = (n.value - k.value) / (n.time - k.time);
				m = (1f + weight) * 0.5f * m1 + (1f - weight) * 0.5f * m2;
			}
			k.inTangent = k.outTangent = m;
			list[i] = k;
		}

		/// <summary>The value at time; before the first key or after the last it holds that key's value.</summary>
		public float Evaluate(float time)
		{
			if (list.Count == 0) return 0f;
			if (time <= list[0].time) return list[0].value;
			if (time >= list[list.Count - 1].time) return list[list.Count - 1].value;
			int i = 1;
			while (list[i].time < time) i++;
			Keyframe a = list[i - 1], b = list[i];
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * a.outTangent * dt
				+ (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * b.inTangent * dt;
		}
	}
}
