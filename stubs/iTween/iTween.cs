// Stand-in for the iTween tweening plug-in (not its code): the calls the game makes (RotateBy, RotateTo, RotateFrom,
// MoveTo, FadeTo, Hash), each run as a component on the target that eases over game time and then removes itself.
using UnityEngine;
using System.Collections;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear, easeInCubic, easeInBack, easeOutBack, easeOutElastic
	}

	// kind: "move", "rotate" or "fade"; mode: "by", "to" or "from"
	string kind;
	string mode;
	Vector3 values;
	bool hasX = true, hasY = true, hasZ = true;
	float time, delay, elapsed;
	/// <summary>
	/// When no easetype is given, this stub moves at a steady rate. iTween's default ease type is
	/// easeOutExpo.
	/// </summary>
	EaseType ease = EaseType.linear;
	bool started, stopped;
	Vector3 from, to;
	Renderer[] renderers;
	float[] alphas;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// An odd last argument is silently dropped in this stub. iTween logs an error and returns
		// null instead.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, "rotate", "by", args);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", "to", args);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Launch(target, "move", "to", Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
	}

	public static void RotateTo(GameObject target, Vector3 angles, float time)
	{
		Launch(target, "rotate", "to", Hash("x", angles.x, "y", angles.y, "z", angles.z, "time", time));
	}

	public static void RotateFrom(GameObject target, Vector3 angles, float time)
	{
		Launch(target, "rotate", "from", Hash("x", angles.x, "y", angles.y, "z", angles.z, "time", time));
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Launch(target, "fade", "to", Hash("x", alpha, "time", time));
	}

	static void Launch(GameObject target, string kind, string mode, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.mode = mode;
		tween.hasX = args.Contains("x");
		tween.hasY = args.Contains("y");
		tween.hasZ = args.Contains("z");
		tween.values = new Vector3(Number(args, "x"), Number(args, "y"), Number(args, "z"));
		// A missing "time" gives 0 in this stub, so the tween lands at its end on its first frame.
		// iTween's default time is one second.
		tween.time = Number(args, "time");
		tween.delay = Number(args, "delay");
		if (args["easetype"] is EaseType)
		{
			tween.ease = (EaseType)args["easetype"];
		}
		else if (args["easetype"] != null)
		{
			tween.ease = (EaseType)System.Enum.Parse(typeof(EaseType), args["easetype"].ToString(), true);
		}
		if (tween.delay <= 0f)
		{
			tween.Begin();
		}
	}

	static float Number(Hashtable args, string key)
	{
		return args[key] == null ? 0f : System.Convert.ToSingle(args[key]);
	}

	// Takes the start values now (after the delay) and stops an older tween of the same kind on the object.
	void Begin()
	{
		started = true;
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other != this && other.started && !other.stopped && other.kind == kind)
			{
				other.stopped = true;
				Destroy(other);
			}
		}
		if (kind == "fade")
		{
			renderers = GetComponentsInChildren<Renderer>();
			alphas = new float[renderers.Length];
			for (int i = 0; i < renderers.Length; i++)
			{
				alphas[i] = renderers[i].material.color.a;
			}
			return;
		}
		Vector3 current = kind == "move" ? transform.position : transform.eulerAngles;
		from = current;
		to = new Vector3(hasX ? values.x : current.x, hasY ? values.y : current.y, hasZ ? values.z : current.z);
		if (kind == "rotate" && mode == "by")
		{
			to = current + values * 360f;
		}
		else if (kind == "rotate" && mode == "to")
		{
			to = new Vector3(Toward(current.x, values.x), Toward(current.y, values.y), Toward(current.z, values.z));
		}
		else if (kind == "rotate" && mode == "from")
		{
			from = values;
			to = new Vector3(Toward(values.x, current.x), Toward(values.y, current.y), Toward(values.z, current.z));
			transform.eulerAngles = from;
		}
	}

	// The angle equal to target that is nearest to start.
	static float Toward(float start, float target)
	{
		float turn = (target - start) % 360f;
		if (turn > 180f)
		{
			turn -= 360f;
		}
		else if (turn < -180f)
		{
			turn += 360f;
		}
		return start + turn;
	}

	void Update()
	{
		if (stopped)
		{
			return;
		}
		if (!started)
		{
			delay -= Time.deltaTime;
			if (delay > 0f)
			{
				return;
			}
			Begin();
		}
		elapsed += Time.deltaTime;
		float t = time <= 0f || elapsed >= time ? 1f : elapsed / time;
		float e = Ease(ease, t);
		if (kind == "fade")
		{
			for (int i = 0; i < renderers.Length; i++)
			{
				if (renderers[i] != null)
				{
					Color color = renderers[i].material.color;
					color.a = alphas[i] + (values.x - alphas[i]) * e;
					renderers[i].material.color = color;
				}
			}
		}
		else if (kind == "move")
		{
			transform.position = from + (to - from) * e;
		}
		else
		{
			transform.eulerAngles = from + (to - from) * e;
		}
		if (t >= 1f)
		{
			stopped = true;
			Destroy(this);
		}
	}

	// Progress along the curve for t in 0..1 (back and elastic overshoot 1 on the way).
	static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case EaseType.easeInCubic:
				return t * t * t;
			case EaseType.easeInBack:
				return t * t * ((s + 1f) * t - s);
			case EaseType.easeOutBack:
				t -= 1f;
				return t * t * ((s + 1f) * t + s) + 1f;
			case EaseType.easeOutElastic:
				if (t <= 0f || t >= 1f)
				{
					return t <= 0f ? 0f : 1f;
				}
				return System.MathF.Pow(2f, -10f * t) * System.MathF.Sin((t - 0.075f) * 2f * System.MathF.PI / 0.3f) + 1f;
			default:
				return t;
		}
	}
}
