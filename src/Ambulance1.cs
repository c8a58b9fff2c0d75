using UnityEngine;

/// <summary>
/// Drives the truck forward each frame while enabled. HitAndRun15 enables it when the car enters
/// Trigger_TruckRun.
/// </summary>
public class Ambulance1 : MonoBehaviour
{
    public float speed = 0.4f;

    private void Update()
    {
        transform.Translate(Vector3.forward * speed);
    }
}
