// Stand-in for the LeanTween plug-in (outside code, not on a package registry): a small working
// replacement with the calls the game makes. Tweens advance with the engine's frames on scaled game
// time, as the real ones do; every easing is linear here.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeInBack }

public class LTDescr
{
    internal GameObject target;
    internal Func<Vector3> get;
    internal Action<Vector3> set;
    internal Vector3 from, to;
    internal float time, delay, passed;
    internal bool started, pingPong;
    internal Action onComplete;

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>Back and forth for ever; it never completes.</summary>
    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }

    public LTDescr setEase(LeanTweenType ease) => this;
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr scale(GameObject go, Vector3 to, float time) =>
        Add(go, to, time, () => go.transform.localScale, v => go.transform.localScale = v);

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) =>
        Add(go, to, time, () => go.transform.localPosition, v => go.transform.localPosition = v);

    /// <summary>A tween from the value that get gives when it starts, after its delay.</summary>
    internal static LTDescr Add(GameObject go, Vector3 to, float time, Func<Vector3> get, Action<Vector3> set)
    {
        var t = new LTDescr { target = go, to = to, time = time, get = get, set = set };
        tweens.Add(t);
        return t;
    }

    /// <summary>Called by the engine once a frame with the frame's scaled time.</summary>
    internal static void Update(float delta)
    {
        foreach (var t in tweens.ToArray())
        {
            if (!t.target)
            {
                tweens.Remove(t);
                continue;
            }
            t.passed += delta;
            if (t.passed < t.delay) continue;
            if (!t.started)
            {
                t.started = true;
                t.from = t.get();
            }
            float k = (t.passed - t.delay) / t.time;
            if (t.pingPong)
            {
                k %= 2;
                t.set(Vector3.Lerp(t.from, t.to, k > 1 ? 2 - k : k));
                continue;
            }
            t.set(Vector3.Lerp(t.from, t.to, Math.Min(k, 1)));
            if (k < 1) continue;
            tweens.Remove(t);
            t.onComplete?.Invoke();
        }
    }
}
