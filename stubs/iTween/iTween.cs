// Stand-in for the iTween tweening package: ValueTo eases a number over time on a GameObject and reports it through SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad, easeInCubic, easeInQuint, easeOutQuint, easeOutBack }

    private float from, to, duration = 1f, delay, clock;
    /// <summary>
    /// Defaults to linear here; iTween itself defaults to easeOutExpo.
    /// </summary>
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
        return table;
    }

    /// <summary>Adds a tween on target: "from" to "to" over "time" seconds after "delay", sending
    /// "onupdate" each frame with the value and "oncomplete" at the end.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        // A missing "from" or "to" silently becomes 0 here, whereas iTween's ValueTo reports an
        // error without "from", "to" and "onupdate".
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

    /// <summary>The eased fraction (0..1, Back overshoots) of the time fraction t.</summary>
    private static float Ease(EaseType type, float t)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case EaseType.easeInOutQuad: return t < 0.5f ? In(2f * t, 2) / 2f : 1f - In(2f - 2f * t, 2) / 2f;
            case EaseType.easeInCubic: return In(t, 3);
            case EaseType.easeInQuint: return In(t, 5);
            case EaseType.easeOutQuint: return 1f - In(1f - t, 5);
            case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
            default: return t;
        }
    }
}
