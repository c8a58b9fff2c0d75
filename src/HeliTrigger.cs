/*
 * When the object named "myplayer" enters this trigger, snaps it onto the trigger and parents it
 * there. Its body is made kinematic with zero velocity, so it rides along. The reference is found
 * one second after start.
 */
using UnityEngine;

public class HeliTrigger : MonoBehaviour {

	void Start () {
	Invoke("myplayerMethod", 1F);
	}
	
	public GameObject myplayerGO;
	void myplayerMethod()
	{
	myplayerGO = GameObject.Find("myplayer");
	}
	
	void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "myplayer")
        {
            myplayerGO.transform.parent = gameObject.transform;
            myplayerGO.transform.position = gameObject.transform.position;
            myplayerGO.GetComponent<Rigidbody>().velocity = Vector3.zero;
            myplayerGO.GetComponent<Rigidbody>().isKinematic = true;
        }
    }
}
