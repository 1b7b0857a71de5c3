// A small working replacement for the iTween animation library, written from GameController's
// calls: straight-line moves and Euler-angle turns over game time.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Rides on the object it moves, so it stops with it. One move and one turn at a time: a new
/// one replaces the one running.
/// </summary>
public class iTween : MonoBehaviour
{
    Leg move;
    Leg turn;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (var i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>
    /// Keys x, y, z (an axis not given stays) and time.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        MoveTo(target, Read(args, target.transform.position), Read(args, "time", 0));
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        var tween = Of(target);
        tween.move = new Leg(target.transform.position, position, time);
        if (time <= 0)
            target.transform.position = tween.move.Advance(ref tween.move);
    }

    /// <summary>
    /// Keys x, y, z in Euler degrees and time.
    /// </summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        var tween = Of(target);
        var from = target.transform.rotation.eulerAngles;
        tween.turn = new Leg(from, Read(args, from), Read(args, "time", 0));
        if (tween.turn.time <= 0)
            target.transform.rotation = Quaternion.Euler(tween.turn.Advance(ref tween.turn));
    }

    public void Update()
    {
        if (move != null)
            transform.position = move.Advance(ref move);
        if (turn != null)
            transform.rotation = Quaternion.Euler(turn.Advance(ref turn));
    }

    static iTween Of(GameObject target) => target.GetComponent<iTween>() ?? target.AddComponent<iTween>();

    static Vector3 Read(Hashtable args, Vector3 from) => new Vector3(Read(args, "x", from.x), Read(args, "y", from.y), Read(args, "z", from.z));

    static float Read(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    class Leg
    {
        readonly Vector3 from;
        readonly Vector3 to;
        internal readonly float time;
        float elapsed;

        public Leg(Vector3 from, Vector3 to, float time)
        {
            this.from = from;
            this.to = to;
            this.time = time;
        }

        /// <summary>
        /// Adds a frame of game time; clears the leg once it has arrived.
        /// </summary>
        public Vector3 Advance(ref Leg leg)
        {
            elapsed += Time.deltaTime;
            if (elapsed < time)
                return from + (to - from) * (elapsed / time);
            leg = null;
            return to;
        }
    }
}
