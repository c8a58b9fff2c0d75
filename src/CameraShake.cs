using UnityEngine;

public class CameraShake : MonoBehaviour
{
    // Transform of the camera to shake. Grabs the gameObject's transform
    // if null.
    public Transform camTransform;

    // How long the object should shake for.
    public float shake;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        // Saved on enable, so each shake jitters around where the camera stood when the component
        // was enabled.
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shake > 0)
        {
            // Each frame jumps to a random point within shakeAmount of the saved spot, not of the
            // previous frame.
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            // With decreaseFactor 1, shake counts down in seconds: shake 0.5 lasts about half a
            // second.
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            // Clamps a negative leftover to 0 and puts the camera back where it stood.
            shake = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
