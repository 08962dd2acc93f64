// Replacement for the iTween asset: Hash and ScaleTo, tweening a game object's localScale over
// engine time as a component on that object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutExpo }

    Vector3 from, to;
    float duration, elapsed;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Keys x, y, z or scale, time, easetype. A new tween on the object replaces the running one.</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        var old = target.GetComponent<iTween>();
        if (old != null) { old.enabled = false; Destroy(old); }
        var s = target.transform.localScale;
        Vector3 to = args.ContainsKey("scale") ? (Vector3)args["scale"] : new Vector3(Get(args, "x", s.x), Get(args, "y", s.y), Get(args, "z", s.z));
        var tween = target.AddComponent<iTween>();
        tween.from = s;
        tween.to = to;
        tween.duration = Get(args, "time", 1f);
        tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
        if (!target.activeInHierarchy || tween.duration <= 0) { target.transform.localScale = to; Destroy(tween); }
    }

    static float Get(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(1f, elapsed / duration);
        float k = ease == EaseType.linear || t >= 1f ? t : 1f - (float)Math.Pow(2, -10 * t);
        transform.localScale = from + (to - from) * k;
        if (t >= 1f) { enabled = false; Destroy(this); }
    }
}
