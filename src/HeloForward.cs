using System;
using UnityEngine;

/// <summary>
/// Drives the helicopter forward, then climbs after HeliUpTrigger. At LoseTrigger it decides the
/// result.
/// </summary>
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
		if (!this.HeliUp)
		{
			base.transform.Translate(Vector3.forward * 0.4f);
		}
		else if (this.HeliUp)
		{
			base.transform.Translate(new Vector3(0f, 0.2f, 1f) * 0.5f);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "HeliUpTrigger")
		{
			this.HeliUp = true;
			UnityEngine.Object.Destroy(this.destroy1);
			UnityEngine.Object.Destroy(this.destroy2);
		}
		else if (other.gameObject.name == "LoseTrigger")
		{
			UnityEngine.Object.Destroy(this.destroy3);
			UnityEngine.Object.Destroy(this.destroy4);
			// The car still being under the helicopter at this point means a win; a car that has
			// left it means a loss.
			if (GameObject.Find("HeliParent/Heli/TranfromForCar/myplayer") == null)
			{
				this.MainScript.Loss();
			}
			else
			{
				this.MainScript.Won();
			}
		}
	}
}
