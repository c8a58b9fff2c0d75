/*
 * Fills a money bar while the car stays inside the "Trigger1 (2)" volume and wins Level11 once the
 * bar is full. Leaving the volume hides the bar and empties it.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class HitAndRun11Part2 : MonoBehaviour
{
	private float fillTime;

	private bool inMoneyZone;

	public Image MoneyBar;

	public Level11 MainScript;

	public GameObject MoneyBarGO;


	private void Start()
	{
	}

	private void Update()
	{
		if (inMoneyZone)
		{
			// The bar gains 1/300 each frame, so filling it takes 300 frames, about five seconds
			// at 60 frames per second.
			MoneyBar.fillAmount = MoneyBar.fillAmount + 1f / 300f;
		}
		// This is checked every frame, so Won keeps being called for as long as the bar stays
		// full.
		if (MoneyBar.fillAmount >= 1f)
		{
			MainScript.Won();
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "Trigger1 (2)")
		{
			inMoneyZone = false;
			MoneyBarGO.SetActive(false);
			MoneyBar.fillAmount = 0f;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Trigger1 (2)")
		{
			MoneyBarGO.SetActive(true);
			fillTime = Time.time + 5f;
			inMoneyZone = true;
		}
	}
}
