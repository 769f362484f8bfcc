// Stand-in for the iTween tweening library: a tween is a component on its target that runs over "time"
// seconds of scaled time (0 applies at once), then sends "oncomplete" to "oncompletetarget". ScaleTo reads
// "scale", MoveTo "x", "y" and "z"; FadeTo has nothing to fade here and is a timer. Other keys, and the
// ease type, are accepted and ignored, so a tween with no target value is a plain timer. A new tween
// replaces a running one of the same kind on the same object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInExpo,
        easeOutBack,
        easeInBack,
        spring
    }

    static readonly List<iTween> running = new List<iTween>();
    Hashtable args;
    string kind;
    float duration, elapsed;
    Vector3 startScale, startPosition;

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "scale");
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "move");
    }

    public static void FadeTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "fade");
    }

    public static void Stop()
    {
        foreach (iTween tween in running.ToArray())
            Destroy(tween);
        running.Clear();
    }

    static void Launch(GameObject target, Hashtable args, string kind)
    {
        foreach (iTween old in running.Where(t => t.gameObject == target && t.kind == kind).ToArray())
        {
            running.Remove(old);
            Destroy(old);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.kind = kind;
        tween.duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1;
        tween.startScale = target.transform.localScale;
        tween.startPosition = target.transform.position;
        running.Add(tween);
        if (tween.duration <= 0)
            tween.Advance(0);
    }

    void Update()
    {
        Advance(Time.deltaTime);
    }

    void Advance(float seconds)
    {
        elapsed += seconds;
        float t = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
        if (kind == "scale" && args.Contains("scale"))
            transform.localScale = Between(startScale, (Vector3)args["scale"], t);
        if (kind == "move")
        {
            Vector3 p = transform.position;
            Vector3 end = new Vector3(Value("x", p.x), Value("y", p.y), Value("z", p.z));
            transform.position = Between(startPosition, end, t);
        }
        if (t < 1)
            return;
        running.Remove(this);
        Destroy(this);
        if (args.Contains("oncomplete"))
            ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage((string)args["oncomplete"]);
    }

    float Value(string key, float current)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : current;
    }

    static Vector3 Between(Vector3 from, Vector3 to, float t)
    {
        return t >= 1 ? to : from + (to - from) * t;
    }
}
