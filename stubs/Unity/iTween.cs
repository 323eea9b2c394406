// Stand-in for the iTween plug-in (outside code, not on a package registry): a small working
// replacement with the one tween the game uses, run by the LeanTween stand-in's frames on scaled
// game time.
using System.Collections;
using UnityEngine;

public static class iTween
{
    /// <summary>Puts the object at args["position"] (world) and moves it back to where it was over args["time"] seconds.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        var to = target.transform.position;
        target.transform.position = (Vector3)args["position"];
        LeanTween.Add(target, to, (float)args["time"], () => target.transform.position, v => target.transform.position = v);
    }

    /// <summary>Pairs of name and value.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }
}
