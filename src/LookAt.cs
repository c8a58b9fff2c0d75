/*
 * Each physics step, sets a shadow object's local z and x from the sun's and this object's forward
 * directions.
 */
using System;
using UnityEngine;

[Serializable]
public partial class LookAt : MonoBehaviour
{
    public virtual void FixedUpdate()
    {
        Ray sunRay = new Ray(sunObject.transform.position, sunObject.transform.forward);
        Ray ownRay = new Ray(transform.position, transform.forward);
        // Example: forward z values of 0.5 and 0.8 give a depth of 0.4.
        float depth = sunRay.direction.z * ownRay.direction.z;
        Vector3 position = shadowObject.transform.localPosition;
        position.z = depth;
        shadowObject.transform.localPosition = position;
        // Example: a sun x of 0.6 and an own z of 0.8 give -0.48.
        float offset = sunRay.direction.x * ownRay.direction.z * -1;
        position = shadowObject.transform.localPosition;
        position.x = offset;
        shadowObject.transform.localPosition = position;
    }
}
