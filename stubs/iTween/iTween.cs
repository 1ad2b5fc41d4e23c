// Stand-in for the iTween tweening package: ValueTo eases a number over time on a GameObject and reports it through SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        linear, easeInBack, easeOutBack, easeInOutBack
    }

    private float from, to, duration = 1f, delay, clock;
    private EaseType easeType = EaseType.linear;
    private string onUpdate, onComplete;
    private bool ignoreTimeScale, stopped;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        }
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween.Hash: odd number of arguments");
        }
        return table;
    }

    /// <summary>Adds a tween on target: "from" to "to" over "time" seconds after "delay", sending
    /// "onupdate" each frame with the value and "oncomplete" at the end.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = Convert.ToSingle(args["from"] ?? 0f);
        tween.to = Convert.ToSingle(args["to"] ?? 0f);
        if (args.ContainsKey("time")) tween.duration = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay")) tween.delay = Convert.ToSingle(args["delay"]);
        if (args.ContainsKey("ignoretimescale")) tween.ignoreTimeScale = Convert.ToBoolean(args["ignoretimescale"]);
        object ease = args["easetype"];
        if (ease is string) tween.easeType = (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true);
        else if (ease != null) tween.easeType = (EaseType)ease;
        tween.onUpdate = args["onupdate"] as string;
        tween.onComplete = args["oncomplete"] as string;
    }

    /// <summary>Stops (and destroys) every tween running on target.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.stopped = true;
            Destroy(tween);
        }
    }

    private void Update()
    {
        if (stopped) return;
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return;
            dt = -delay;
            delay = 0f;
        }
        clock += dt;
        if (clock < duration)
        {
            Send(onUpdate, from + (to - from) * Ease(easeType, clock / duration));
            return;
        }
        stopped = true;
        Send(onUpdate, to);
        if (onComplete != null) gameObject.SendMessage(onComplete);
        Destroy(this);
    }

    private void Send(string method, float value)
    {
        if (method != null) gameObject.SendMessage(method, value);
    }

    private static float In(float t, int p) { return MathF.Pow(t, p); }
    private static float Out(float t, int p) { return 1f - MathF.Pow(1f - t, p); }
    private static float InOut(float t, int p) { return t < 0.5f ? In(2f * t, p) / 2f : 1f - In(2f - 2f * t, p) / 2f; }

    /// <summary>The eased fraction (0..1, Back overshoots) of the time fraction t.</summary>
    public static float Ease(EaseType type, float t)
    {
        const float s = 1.70158f, s2 = s * 1.525f;
        switch (type)
        {
            case EaseType.easeInQuad: return In(t, 2);
            case EaseType.easeOutQuad: return Out(t, 2);
            case EaseType.easeInOutQuad: return InOut(t, 2);
            case EaseType.easeInCubic: return In(t, 3);
            case EaseType.easeOutCubic: return Out(t, 3);
            case EaseType.easeInOutCubic: return InOut(t, 3);
            case EaseType.easeInQuart: return In(t, 4);
            case EaseType.easeOutQuart: return Out(t, 4);
            case EaseType.easeInOutQuart: return InOut(t, 4);
            case EaseType.easeInQuint: return In(t, 5);
            case EaseType.easeOutQuint: return Out(t, 5);
            case EaseType.easeInOutQuint: return InOut(t, 5);
            case EaseType.easeInSine: return 1f - MathF.Cos(t * MathF.PI / 2f);
            case EaseType.easeOutSine: return MathF.Sin(t * MathF.PI / 2f);
            case EaseType.easeInOutSine: return (1f - MathF.Cos(t * MathF.PI)) / 2f;
            case EaseType.easeInExpo: return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
            case EaseType.easeInOutExpo:
                if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                return t < 0.5f ? MathF.Pow(2f, 20f * t - 10f) / 2f : 1f - MathF.Pow(2f, 10f - 20f * t) / 2f;
            case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
            case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
            case EaseType.easeInOutBack:
                t *= 2f;
                if (t < 1f) return t * t * ((s2 + 1f) * t - s2) / 2f;
                t -= 2f;
                return (t * t * ((s2 + 1f) * t + s2) + 2f) / 2f;
            default: return t;
        }
    }
}
