// Stand-in for the iTween tweening plug-in: MoveTo/MoveFrom, ShakePosition, PunchScale and
// FadeTo/FadeFrom, as the game's scripts call them. Each call adds an iTween component to the
// target that animates it frame by frame with Time.deltaTime and removes itself when done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }

	private enum Kind { Move, Shake, Punch, Fade }

	// Running tweens, so that a new tween of the same kind on the same object (and, for moves,
	// on a shared axis) replaces the older one, e.g. the player's looping move is stopped by the
	// next move to a lane.
	private static readonly List<iTween> running = new List<iTween>();

	private GameObject target;
	private Kind kind;
	private bool hasX, hasY;
	private float x, y;
	private float duration = 1f;
	/// <summary>
	/// The default ease is linear here; iTween's own default is easeOutExpo.
	/// </summary>
	private string easeType = "linear";
	private LoopType loopType = LoopType.none;

	private bool begun;
	private bool stopped;
	private bool forward = true;
	private float elapsed;
	private Vector3 startVec, endVec, amount;
	private float startAlpha, endAlpha;

	/// <summary>Builds a Hashtable from key/value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// An odd last argument is dropped silently here, whereas iTween logs an error and returns
		// null for an odd count.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Move(target, args, false);
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Move(target, args, true);
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween tween = Create(target, Kind.Shake, true, true);
		if (tween == null) return;
		tween.amount = amount;
		tween.duration = time;
	}

	public static void PunchScale(GameObject target, Hashtable args)
	{
		bool hasX = args.ContainsKey("x"), hasY = args.ContainsKey("y");
		iTween tween = Create(target, Kind.Punch, hasX, hasY);
		if (tween == null) return;
		tween.Read(args);
		tween.amount = new Vector3(tween.x, tween.y, 0f);
	}

	public static void FadeFrom(GameObject target, float alpha, float time)
	{
		iTween tween = Create(target, Kind.Fade, false, false);
		if (tween == null) return;
		tween.duration = time;
		tween.begun = true;
		tween.startAlpha = alpha;
		tween.endAlpha = GetAlpha(target);
		SetAlpha(target, alpha);
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		iTween tween = Create(target, Kind.Fade, false, false);
		if (tween == null) return;
		tween.duration = time;
		tween.endAlpha = alpha;
	}

	private static void Move(GameObject target, Hashtable args, bool from)
	{
		bool hasX = args.ContainsKey("x"), hasY = args.ContainsKey("y");
		iTween tween = Create(target, Kind.Move, hasX, hasY);
		if (tween == null) return;
		tween.Read(args);
		if (from)
		{
			// Jump to the given place at once and animate back to where the object was.
			tween.begun = true;
			tween.endVec = target.transform.position;
			tween.startVec = tween.endVec;
			if (hasX) tween.startVec.x = tween.x;
			if (hasY) tween.startVec.y = tween.y;
			tween.Apply(0f);
		}
	}

	private static iTween Create(GameObject target, Kind kind, bool hasX, bool hasY)
	{
		if (target == null) return null;
		for (int i = running.Count - 1; i >= 0; i--)
		{
			iTween other = running[i];
			if (other == null || other.stopped)
			{
				running.RemoveAt(i);
				continue;
			}
			bool sameAxis = kind != Kind.Move || (hasX && other.hasX) || (hasY && other.hasY);
			if (other.target == target && other.kind == kind && sameAxis)
			{
				other.Stop();
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.target = target;
		tween.kind = kind;
		tween.hasX = hasX;
		tween.hasY = hasY;
		running.Add(tween);
		return tween;
	}

	/// <summary>
	/// Only x, y, time, easetype and looptype are read; other keys that iTween honours, such as
	/// delay or oncomplete, are ignored.
	/// </summary>
	private void Read(Hashtable args)
	{
		x = GetFloat(args, "x", 0f);
		y = GetFloat(args, "y", 0f);
		duration = GetFloat(args, "time", 1f);
		// Only a string ease name and a LoopType value are taken here; iTween also accepts an
		// EaseType value and a loop-type name string.
		if (args["easetype"] is string ease) easeType = ease;
		if (args["looptype"] is LoopType loop) loopType = loop;
	}

	private static float GetFloat(Hashtable args, string key, float fallback)
	{
		object value = args[key];
		return value == null ? fallback : Convert.ToSingle(value, CultureInfo.InvariantCulture);
	}

	private void Update()
	{
		if (stopped || target == null) return;
		if (!begun) Begin();

		elapsed += Time.deltaTime;
		float t = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
		Apply(forward ? t : 1f - t);

		if (t >= 1f)
		{
			if (loopType == LoopType.none)
			{
				Apply(1f);
				Stop();
				return;
			}
			elapsed = duration > 0f ? elapsed - duration : 0f;
			if (loopType == LoopType.pingPong) forward = !forward;
		}
	}

	// A "to" tween starts from the state the object has when the tween first runs.
	private void Begin()
	{
		begun = true;
		switch (kind)
		{
			case Kind.Move:
				startVec = target.transform.position;
				endVec = startVec;
				if (hasX) endVec.x = x;
				if (hasY) endVec.y = y;
				break;
			case Kind.Shake:
				startVec = target.transform.position;
				break;
			case Kind.Punch:
				startVec = target.transform.localScale;
				break;
			case Kind.Fade:
				startAlpha = GetAlpha(target);
				break;
		}
	}

	// Sets the object to progress p (0 start, 1 end) of the tween.
	private void Apply(float p)
	{
		float e = Ease(p);
		switch (kind)
		{
			case Kind.Move:
				Vector3 pos = target.transform.position;
				if (hasX) pos.x = startVec.x + (endVec.x - startVec.x) * e;
				if (hasY) pos.y = startVec.y + (endVec.y - startVec.y) * e;
				target.transform.position = pos;
				break;
			case Kind.Shake:
				Vector3 shake = startVec;
				if (p < 1f)
				{
					shake.x += UnityEngine.Random.Range(-amount.x, amount.x);
					shake.y += UnityEngine.Random.Range(-amount.y, amount.y);
					shake.z += UnityEngine.Random.Range(-amount.z, amount.z);
				}
				target.transform.position = shake;
				break;
			case Kind.Punch:
				float s = (float)Math.Sin(Math.PI * e);
				Vector3 scale = startVec;
				scale.x += amount.x * s;
				scale.y += amount.y * s;
				target.transform.localScale = scale;
				break;
			case Kind.Fade:
				SetAlpha(target, startAlpha + (endAlpha - startAlpha) * e);
				break;
		}
	}

	private float Ease(float p)
	{
		if (p <= 0f) return 0f;
		if (p >= 1f) return 1f;
		switch (easeType)
		{
			case "easeOutBounce":
				if (p < 1f / 2.75f) return 7.5625f * p * p;
				if (p < 2f / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
				if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
				p -= 2.625f / 2.75f;
				return 7.5625f * p * p + 0.984375f;
			case "easeOutElastic":
				return (float)(Math.Pow(2, -10 * p) * Math.Sin((p * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
			default:
				// Any ease name other than these two gives linear progress, while iTween computes
				// each of its named curves.
				return p;
		}
	}

	private void Stop()
	{
		stopped = true;
		running.Remove(this);
		Destroy(this);
	}

	// The color alpha of the object's SpriteRenderer, else its TextMesh, else its Renderer's material.
	private static float GetAlpha(GameObject go)
	{
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		if (sprite != null) return sprite.color.a;
		TextMesh text = go.GetComponent<TextMesh>();
		if (text != null) return text.color.a;
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer != null && renderer.material != null) return renderer.material.color.a;
		return 1f;
	}

	private static void SetAlpha(GameObject go, float alpha)
	{
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		if (sprite != null)
		{
			Color c = sprite.color;
			c.a = alpha;
			sprite.color = c;
			return;
		}
		TextMesh text = go.GetComponent<TextMesh>();
		if (text != null)
		{
			Color c = text.color;
			c.a = alpha;
			text.color = c;
			return;
		}
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer != null && renderer.material != null)
		{
			Material material = renderer.material;
			Color c = material.color;
			c.a = alpha;
			material.color = c;
		}
	}
}
