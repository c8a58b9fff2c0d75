/*
 * Moves a helicopter forward each frame while it carries the player's car. A drop trigger
 * unparents the car and hands it back to physics, and a climb trigger makes the helicopter rise.
 * The car is looked up by its path under the helicopter 0.2 seconds after start.
 */
using UnityEngine;

public class HeliForward2 : MonoBehaviour {

    public Level13 MainScript;
    private bool HeliUp;
    public GameObject myCar;

	void Start () {
        Invoke("GetMyCar", 0.2f);
	}

    void GetMyCar()
    {
        myCar = GameObject.Find("HeliParent/Heli/TranfromForCar/myplayer");
    }

    public float forwardSpeed = 0.5f;
	
	// Update is called once per frame
	void Update () {
		  if (!HeliUp)
        {
            transform.Translate(Vector3.forward * forwardSpeed);
        } 
          else if (HeliUp)
          {
          // After HeliUp is set it climbs 0.1 up and 0.5 forward each frame.
          transform.Translate(new Vector3(0,0.2f,1) * 0.5f);
          }
    }

	void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "DropTrigger")
        {
            myCar.transform.parent = null;
            myCar.GetComponent<Rigidbody>().isKinematic = false;
        }
        if (other.gameObject.name == "HeliUpTrigger")
        {
            HeliUp = true;
        }
    }
}
