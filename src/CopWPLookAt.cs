/*
 * Turns cop car wheel objects toward the player. In the listed level scenes, Start finds the
 * player as the target and also finds the cop spawner. Under roots named copCar, Cop_1 or Cop_2,
 * Update aims at the player and clamps the local yaw. For one wheel of copCar, Update also removes
 * the car and spawns a new cop once the player is more than 150 units away.
 */
using UnityEngine;

public class CopWPLookAt : MonoBehaviour {
    public Transform wPTrigger;

	copInstantiation copInstan;
    GameObject trigger;
    bool onetime = false;
	void Start () 
    {
		if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "level1" ||
			Application.loadedLevelName == "Level2" ||
			Application.loadedLevelName == "Level3" ||
			Application.loadedLevelName == "Level4" ||
			Application.loadedLevelName == "Level5" ||
			Application.loadedLevelName == "Level6" ||
			Application.loadedLevelName == "Level7" ||
			Application.loadedLevelName == "Level8" ||
			Application.loadedLevelName == "Level9" ||
			Application.loadedLevelName == "Level10" ||
			Application.loadedLevelName == "Level11" ||
			Application.loadedLevelName == "Level12" ||
			Application.loadedLevelName == "Level13" ||
			Application.loadedLevelName == "Level14" ||
			Application.loadedLevelName == "Level15") 
		{
			wPTrigger = GameObject.Find ("myplayer").GetComponent<Transform> ();
			copInstan = GameObject.Find("copInstantiation").GetComponent<copInstantiation>();
		}
    }

    void Update()
    {
		if(transform.root.name == "copCar" || transform.root.name == "Cop_1" || transform.root.name == "Cop_2")
		{
			// Outside the listed levels no target is set, so the object stays still.
			if(wPTrigger == null)
			{
				return;
			}
        transform.LookAt(wPTrigger);
		 
        
		// Only this one named wheel runs the check, so each car leads to a single spawnCop call
		// rather than one per wheel.
		if(Vector3.Distance(wPTrigger.position,transform.position) > 150 && transform.root.name == "copCar" && gameObject.name == "CC_ME_Wheel_FR (1)")
		{
            if (onetime == false)
            {
                onetime = true;
                copInstan.spawnCop();
            }
            Destroy(transform.root.gameObject);
		}
			
			
		// Yaw from 45 to 180 is clamped to 45 and yaw above 180 up to 315 to 315, which keeps the
		// turn within 45 degrees each way; 90 becomes 45 and 270 becomes 315.
		if(transform.localEulerAngles.y >= 45)
		{
			if(transform.localEulerAngles.y <= 180)
			{
				Vector3 clampedRotation = transform.localEulerAngles;
				clampedRotation.y = 45;
				transform.localEulerAngles = clampedRotation;
			}
		}
		
		if(transform.localEulerAngles.y > 180)
		{
			if(transform.localEulerAngles.y <= 315)
			{
				Vector3 clampedRotation = transform.localEulerAngles;
			
				clampedRotation.y = 315;
				transform.localEulerAngles = clampedRotation;
			}
		}
		}
    }
}
