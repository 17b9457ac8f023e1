// Stand-in for the LeanTween plugin: a tween really moves its object over the frames (linear easing),
// then calls its onComplete; estimated time runs while the game is paused.
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeInBack, easeInBounce, easeSpring }

public class LTDescr
{
	internal Transform target;
	internal bool local, onX, pingPong, estimatedTime;
	internal float from, to, time, passed;
	internal System.Action onComplete;

	/// <summary>
	/// The ease argument is ignored in this stub, unlike LeanTween, which shapes the motion by it.
	/// </summary>
	public LTDescr setEase(LeanTweenType ease)
	{
		return this;
	}

	public LTDescr setOnComplete(System.Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setLoopPingPong()
	{
		pingPong = true;
		return this;
	}

	public LTDescr setUseEstimatedTime(bool useEstimatedTime)
	{
		estimatedTime = useEstimatedTime;
		return this;
	}

	internal float value
	{
		get
		{
			Vector3 p = local ? target.localPosition : target.position;
			return onX ? p.x : p.y;
		}
		set
		{
			Vector3 p = local ? target.localPosition : target.position;
			if (onX) p.x = value; else p.y = value;
			if (local) target.localPosition = p; else target.position = p;
		}
	}
}

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	static List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr moveLocalX(GameObject obj, float to, float time)
	{
		return add(new LTDescr { target = obj.transform, local = true, onX = true, to = to, time = time });
	}

	public static LTDescr moveLocalY(GameObject obj, float to, float time)
	{
		return add(new LTDescr { target = obj.transform, local = true, to = to, time = time });
	}

	public static LTDescr moveX(GameObject obj, float to, float time)
	{
		return add(new LTDescr { target = obj.transform, onX = true, to = to, time = time });
	}

	static LTDescr add(LTDescr tween)
	{
		if (runner == null)
		{
			var holder = new GameObject("~LeanTween");
			DontDestroyOnLoad(holder);
			runner = holder.AddComponent<LeanTween>();
		}
		tween.from = tween.value;
		tweens.Add(tween);
		// Each new tween is logged here; LeanTween itself logs nothing when a tween starts.
		Debug.Log("LeanTween: " + tween.target.name + " moves to " + tween.to + " in " + tween.time + " s");
		return tween;
	}

	void Update()
	{
		foreach (LTDescr t in tweens.ToArray())
		{
			if (t.target == null)
			{
				tweens.Remove(t);
				continue;
			}
			t.passed += t.estimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
			float k = t.passed / t.time;
			bool done = !t.pingPong && k >= 1;
			k = t.pingPong ? 1 - System.Math.Abs(k % 2 - 1) : System.Math.Min(k, 1);
			t.value = t.from + (t.to - t.from) * k;
			if (!done) continue;
			tweens.Remove(t);
			if (t.onComplete != null) t.onComplete();
		}
	}
}
