/*
 * Each frame, points at the first point until the Level11 manager reports a switched car, then at
 * the winning point.
 */
using UnityEngine;

public class ArrowPointerLvl11 : MonoBehaviour {

    public Transform winningPoint;
    public Transform firstPoint;
    public Level11 manager;
	void Start () 
    {

	}

    void Update()
    {
        if(manager.switchedCar)
        {
            transform.LookAt(winningPoint);
        }
        else
        {
            transform.LookAt(firstPoint);
        }

    }
}
