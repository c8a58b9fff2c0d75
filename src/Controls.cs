/*
 * Handles the player vehicle's buttons. Update checks each frame until an object named myplayer
 * exists, then caches its controller, damage and input components and the main camera's controller
 * once. The public methods forward to these cached components, so they depend on setup having
 * finished.
 */
using UnityEngine;

public class Controls : MonoBehaviour 
{
	public EVP.VehicleController vehicle;
	public EVP.VehicleDamage damage;
	public EVP.VehicleCameraController myCamera;
	public EVP.VehicleStandardInput input;
	public bool setup;
	
	void Update () 
	{
		if(!setup)
		{
			GameObject myCar = GameObject.Find("myplayer");
			if(myCar != null)
			{
				setup = true;
				vehicle = myCar.GetComponent<EVP.VehicleController>();
				damage = myCar.GetComponent<EVP.VehicleDamage>();
				myCamera = Camera.main.GetComponent<EVP.VehicleCameraController>();
				input = myCar.GetComponent<EVP.VehicleStandardInput>();
			}
		}
	}

	public void ResetVehicle()
	{	
		vehicle.ResetVehicle();
	}
	public void RepairVehicle()
	{
		damage.Repair();
	}
	public void VehicleCamSwitch()
	{
		myCamera.camSwitch = true;
	}

    /// <summary>
    /// Flips ABS; TcToggle and EpsToggle flip traction control and the esp flag the same way.
    /// </summary>
    public void AbsToggle()
    {
        if (vehicle.absEnabled == true)
        {
            vehicle.absEnabled = false;
        }
        else
        {
            vehicle.absEnabled = true;
        }
    }
    public void TcToggle()
    {
        if (vehicle.tcEnabled == true)
        {
            vehicle.tcEnabled = false;
        }
        else
        {
            vehicle.tcEnabled = true;
        }
    }
    public void EpsToggle()
    {
        if (vehicle.espEnabled == true)
        {
            vehicle.espEnabled = false;
        }
        else
        {
            vehicle.espEnabled = true;
        }
    }

    /// <summary>
    /// The handbrake button also sets carIsReverse, and releasing it clears both flags.
    /// </summary>
    public void HandBrakeOn()
    {
        input.handBrake = true;
        input.carIsReverse = true;
    }
    public void HandBrakeOff()
    {
        input.handBrake = false;
        input.carIsReverse = false;
    }
}
