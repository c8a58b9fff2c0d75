/*
 * Runs the car selection screen. The shown car's index lives in a static field and is saved as
 * CarInUse, and the name text, fuel and damage bars and colour target follow that car. Start
 * resets the index to 0 and writes 100 to FuelPP0..FuelPP11 and DamagePP0..DamagePP11 where a key
 * is missing. The next and previous buttons step the index with wraparound, show only that car's
 * object and call its Customizations check.
 */
using UnityEngine;
//this Script is on All Cars Parents
//this script is for Car SELECT

public class CarSelect : MonoBehaviour {

    public GameObject[] CARMeshObjs;
	public static  int CARIndex = 0;
 
    public static int TagIndex;
    Customizations customizations;

    public UnityEngine.UI.Image fuelBar;
    public UnityEngine.UI.Image DamageBar;
    public ColorPicker carForColor;

    int buy;
		public string[] carName;
		public UnityEngine.UI.Text CarText;
	void Start ()
	{
        CARIndex = 0;
        TagIndex = 0;
        // At start the colour picker targets Car_1's body, found by path; later switches look up
        // CarBody under the chosen car object.
        carForColor.car = GameObject.Find("CarRotate").transform.Find("Car_1/CarBody").GetComponent<MeshRenderer>();
        customizations = CARMeshObjs[CARIndex].GetComponent<Customizations>();
        customizations.chkSelectingCar();
        for (int i = 0; i <= 11; i++ )
        {
            if (!PlayerPrefs.HasKey("FuelPP" + i.ToString()))
            {
                PlayerPrefs.SetFloat("FuelPP" + i.ToString(), 100f);
            }
        }
        // fillAmount is clamped to 0..1, so a stored value of 100 shows a full bar.
        fuelBar.fillAmount = PlayerPrefs.GetFloat("FuelPP" + CARIndex);

        for (int j = 0; j <= 11; j++)
        {
            if (!PlayerPrefs.HasKey("DamagePP" + j.ToString()))
            {
                PlayerPrefs.SetFloat("DamagePP" + j.ToString(), 100f);
            }
        }
        DamageBar.fillAmount = PlayerPrefs.GetFloat("DamagePP" + CARIndex);

		PlayerPrefs.SetInt("CarInUse", CARIndex);
		CarText.text = carName[CARIndex];
    }

    public void showNextBIKE() //this if for Cars
    {
		CARIndex++;
        // Wraps past the last car back to 0; with 12 cars, index 11 steps to 0.
        if (CARIndex > CARMeshObjs.Length - 1)
        {
			CARIndex = 0;
        }

		PlayerPrefs.SetInt("CarInUse", CARIndex);

		// Every car is hidden before the chosen one is shown, so exactly one stays active.
		for (int i = 0; i <= CARMeshObjs.Length - 1; i++)
		{
			CARMeshObjs[i].SetActive(false);
		}
        carForColor.car = CARMeshObjs[CARIndex].transform.Find("CarBody").GetComponent<MeshRenderer>();
		CARMeshObjs[CARIndex].SetActive(true);
       
        customizations = CARMeshObjs[CARIndex].GetComponent<Customizations>();
        customizations.chkSelectingCar();

        fuelBar.fillAmount = PlayerPrefs.GetFloat("FuelPP" + CARIndex);
        DamageBar.fillAmount = PlayerPrefs.GetFloat("DamagePP" + CARIndex);

		CarText.text = carName[CARIndex];
    }

    public void showPreviousBIKE()
    {
        CARIndex--;
        // Wraps below 0 to the last car; with 12 cars, -1 becomes 11.
        if(CARIndex < 0)
        {
            CARIndex = CARMeshObjs.Length - 1;
        }

        PlayerPrefs.SetInt("CarInUse", CARIndex);

        for (int i = 0; i <= CARMeshObjs.Length - 1; i++)
        {
            CARMeshObjs[i].SetActive(false);
        }
        carForColor.car = CARMeshObjs[CARIndex].transform.Find("CarBody").GetComponent<MeshRenderer>();
        CARMeshObjs[CARIndex].SetActive(true);

        customizations = CARMeshObjs[CARIndex].GetComponent<Customizations>();
        customizations.chkSelectingCar();

        fuelBar.fillAmount = PlayerPrefs.GetFloat("FuelPP" + CARIndex);
        DamageBar.fillAmount = PlayerPrefs.GetFloat("DamagePP" + CARIndex);

		CarText.text = carName[CARIndex];
    }
}
