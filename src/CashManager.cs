/*
 * Shows the saved V$ and XP totals as text; a V$ balance of a million or more is shown in
 * millions, so 2500000 reads "V$: 2.50M".
 */
using UnityEngine;

public class CashManager : MonoBehaviour {

	int startingVDollar;
	int xP;
	int vDollarTotal;
	public UnityEngine.UI.Text VDText;
	public UnityEngine.UI.Text XPText;

	void Awake() 
	{
    }
	void Start () 
	{
		startingVDollar = 77237723;
		VDUpdate();
		XPUpdate();
		xP = PlayerPrefs.GetInt("xP");
    }

	public void VDUpdate()
	{
		float VD = PlayerPrefs.GetInt("EarnedVDollar");
		 xP = PlayerPrefs.GetInt("xP");

		if(VD >= 1000000)
		{
			VDText.text = "V$: " + (VD/1000000).ToString("F2") + "M";
		}
		else
		{
			VDText.text = "V$: " + VD.ToString();
		}

	}

	public void XPUpdate()
	{
		XPText.text = "XP: " + xP.ToString();
	}
}
