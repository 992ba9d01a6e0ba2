// Stand-in for the LeanTween plug-in (tweens): scale tweens of a RectTransform's localScale, run by a kept
// "~LeanTween" object on the engine's frames, with delay, ease, ping-pong loops and a completion callback.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeInElastic }

public class LTDescr
{
    internal RectTransform target;
    internal Vector3 from, to;
    internal float time, delay, passed;
    internal bool started;
    internal int loops;
    internal bool pingPong;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action onComplete;

    public int id { get; internal set; }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    /// <summary>Each loop goes to the target and back.</summary>
    public LTDescr setLoopPingPong(int loops)
    {
        pingPong = true;
        this.loops = loops;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>Moves the tween on by dt; true once it has ended.</summary>
    internal bool Advance(float dt)
    {
        if (target == null) return true;
        if (delay > 0)
        {
            delay -= dt;
            if (delay > 0) return false;
            dt = -delay;
        }
        if (!started)
        {
            from = target.localScale;
            started = true;
        }
        passed += dt;
        // A loop count of zero or less gives one round trip here, whereas LeanTween repeats a
        // ping-pong set with -1 without end.
        int legs = pingPong ? 2 * Math.Max(loops, 1) : 1;
        float total = time * legs;
        float clamped = Math.Min(passed, total);
        int leg = time > 0 ? Math.Min((int)(clamped / time), legs - 1) : legs - 1;
        float ratio = time > 0 ? (clamped - leg * time) / time : 1f;
        if (leg % 2 == 1) ratio = 1f - ratio;
        float eased = Ease(ratio);
        target.localScale = from + (to - from) * eased;
        return passed >= total;
    }

    private float Ease(float t)
    {
        if (ease != LeanTweenType.easeInElastic || t <= 0f || t >= 1f) return t;
        return -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
    }
}

public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static GameObject tweenObject;
    private static int lastId;

    private static void Init()
    {
        if (tweenObject != null) return;
        tweens.Clear();
        tweenObject = new GameObject("~LeanTween");
        DontDestroyOnLoad(tweenObject);
        tweenObject.AddComponent<LeanTween>();
    }

    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
    {
        Init();
        var tween = new LTDescr { id = ++lastId, target = rectTrans, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    public static bool isTweening(int uniqueId) => tweens.Exists(tween => tween.id == uniqueId);

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(tween => tween.target != null && tween.target.gameObject == gameObject);

    private void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (!tweens.Contains(tween) || !tween.Advance(Time.deltaTime)) continue;
            tweens.Remove(tween);
            tween.onComplete?.Invoke();
        }
    }
}
