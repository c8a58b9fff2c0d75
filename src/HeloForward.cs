/*
 * Flies a helicopter forward at 0.4 per frame and climbs after the climb trigger. At the lose
 * trigger it settles the level: the level is won only if the car is still parented at its expected
 * path under the helicopter, and lost otherwise.
 */
using UnityEngine;

public class HeloForward : MonoBehaviour
{
	public Level12 MainScript;

	public bool HeliUp;

	public GameObject destroy1;

	public GameObject destroy2;

	public GameObject destroy3;

	public GameObject destroy4;

	private void Start()
	{
	}

	private void Update()
	{
		if (!HeliUp)
		{
			transform.Translate(Vector3.forward * 0.4f);
		}
		else if (HeliUp)
		{
			transform.Translate(new Vector3(0f, 0.2f, 1f) * 0.5f);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "HeliUpTrigger")
		{
			HeliUp = true;
			Destroy(destroy1);
			Destroy(destroy2);
		}
		else if (other.gameObject.name == "LoseTrigger")
		{
			Destroy(destroy3);
			Destroy(destroy4);
			if (GameObject.Find("HeliParent/Heli/TranfromForCar/myplayer") == null)
			{
				MainScript.Loss();
			}
			else
			{
				MainScript.Won();
			}
		}
	}
}
