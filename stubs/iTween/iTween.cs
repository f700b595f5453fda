// Stand-in for the iTween tweening plugin: a plain replacement so the game's scripts run; not the
// real plugin. Only MoveTo along a path at constant speed ("easeType" linear), with "loopType"
// "pingPong" or none, and "oncomplete" sent at the end of the first pass.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Every running tween, so Stop() can end them all.
    /// </summary>
    public static List<iTween> tweens = new List<iTween>();

    public Vector3[] path;
    public float time;
    public bool pingPong;
    public string oncomplete;
    public float elapsed;
    bool completeSent;
    bool stopped;

    /// <summary>
    /// Builds the argument table from name, value pairs.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Moves target along args["path"] (world positions) over args["time"] seconds, starting at
    /// the path's first node.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.path = (Vector3[])args["path"];
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.pingPong = args.ContainsKey("loopType") && (string)args["loopType"] == "pingPong";
        tween.oncomplete = args.ContainsKey("oncomplete") ? (string)args["oncomplete"] : null;
        tweens.Add(tween);
        tween.transform.position = tween.PointAt(0f);
    }

    /// <summary>
    /// Ends every running tween.
    /// </summary>
    public static void Stop()
    {
        List<iTween> running = new List<iTween>(tweens);
        tweens.Clear();
        for (int i = 0; i < running.Count; i++)
        {
            running[i].stopped = true;
            Destroy(running[i]);
        }
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float fraction;
        if (time <= 0f || elapsed >= time && !pingPong)
        {
            fraction = 1f;
        }
        else if (pingPong)
        {
            // Forward over the first time seconds, back over the next, and so on.
            float phase = elapsed % (2f * time);
            fraction = phase <= time ? phase / time : 2f - phase / time;
        }
        else
        {
            fraction = elapsed / time;
        }
        transform.position = PointAt(fraction);

        if (!completeSent && (elapsed >= time || time <= 0f))
        {
            completeSent = true;
            if (!pingPong)
            {
                stopped = true;
                tweens.Remove(this);
                Destroy(this);
            }
            if (!string.IsNullOrEmpty(oncomplete))
            {
                gameObject.SendMessage(oncomplete);
            }
        }
    }

    void OnDestroy()
    {
        tweens.Remove(this);
    }

    /// <summary>
    /// The point at the given fraction (0..1) of the path's length.
    /// </summary>
    Vector3 PointAt(float fraction)
    {
        float length = 0f;
        for (int i = 1; i < path.Length; i++)
        {
            length += Vector3.Distance(path[i - 1], path[i]);
        }
        float distance = fraction * length;
        for (int i = 1; i < path.Length; i++)
        {
            float segment = Vector3.Distance(path[i - 1], path[i]);
            if (distance <= segment && segment > 0f)
            {
                return Vector3.Lerp(path[i - 1], path[i], distance / segment);
            }
            distance -= segment;
        }
        return path[path.Length - 1];
    }
}
