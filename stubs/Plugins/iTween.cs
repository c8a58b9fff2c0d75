// Stand-in for the tweening package (not to be had here): MoveBy moves an object by an amount in its
// own axes over a time, linearly, then sends its oncomplete message to that object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 amount;
    private float time, elapsed;
    private string oncomplete;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.amount = new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
        tween.time = Get(args, "time");
        tween.oncomplete = args["oncomplete"] as string;
    }

    private static float Get(Hashtable args, string key) => args[key] is float f ? f : 0f;

    private void Update()
    {
        float step = System.Math.Min(Time.deltaTime, time - elapsed);
        elapsed += step;
        transform.Translate(amount * (time > 0 ? step / time : 1));
        if (elapsed < time) return;
        Destroy(this);
        if (oncomplete != null) gameObject.SendMessage(oncomplete);
    }
}
