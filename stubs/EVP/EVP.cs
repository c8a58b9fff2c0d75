// Stand-in for the vehicle physics package that drives the cars (not to be had here): each part
// keeps the settings the scripts change and says what it did.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public bool absEnabled = true;
        public bool tcEnabled = true;
        public bool espEnabled = true;

        // The car upright where it stands, at rest.
        public void ResetVehicle()
        {
            transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
            var body = GetComponent<Rigidbody>();
            if (body != null) body.velocity = Vector3.zero;
            Debug.Log("Vehicle reset upright at " + transform.position);
        }
    }

    public class VehicleDamage : MonoBehaviour
    {
        public void Repair() => Debug.Log("Vehicle repaired");
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public bool camSwitch;
        private int view;

        // The next frame switches the camera view and clears the request.
        private void Update()
        {
            if (!camSwitch) return;
            camSwitch = false;
            view = (view + 1) % 3;
            Debug.Log("Camera view " + view);
        }
    }

    public class VehicleStandardInput : MonoBehaviour
    {
        public bool handBrake;
        public bool carIsReverse;
    }

    // While pause is set the car's rigidbody stands still and kinematic.
    public class RigidbodyPause : MonoBehaviour
    {
        private bool paused;

        public bool pause
        {
            get => paused;
            set
            {
                paused = value;
                var body = GetComponent<Rigidbody>();
                body.isKinematic = value;
                if (value) body.velocity = Vector3.zero;
                Debug.Log(value ? "Vehicle paused" : "Vehicle resumed");
            }
        }
    }

    // Drives a cop car about at random while enabled; the scripts only turn it on.
    public class VehicleRandomInput : MonoBehaviour
    {
        private void Start() => Debug.Log(name + " drives at random");
    }
}
