/*
 * Runs the garage's refill and repair pop-ups for the current car and prices each from that car's
 * stored fuel or damage level. Levels are kept in PlayerPrefs under a key whose name is itself
 * read from the "FuelPP" or "DamagePP" entry, so the same code serves whichever car those entries
 * point to. RefillUI or RepairUI must run first, because they set the price and the key that the
 * matching pay method uses later. Paying with earned V$ deducts the truncated price, while the ad
 * path fills the bar for free. Both then write the full level back and refresh the cash display.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelDamage: MonoBehaviour {

    public CashManager cashManager;
    public GameObject InsufficientVD;

    public GameObject RefillPopUp;
    public GameObject RepairPopUp;
    public Text FuelAmount;
    public Text DamageAmount;

    public Image fuelBar;
    public Image DamageBar;
    public Image fuelBar2;
    public Image DamageBar2;

    /// <summary>
    /// Set by RefillUI or RepairUI and read by the matching pay method; it stays 0 until that
    /// pop-up has been opened.
    /// </summary>
    private float refillPrice;
    private float repairPrice;
    private int carNo;

    /// <summary>
    /// These hold the names of the PlayerPrefs keys for this car's fill levels, not the levels
    /// themselves.
    /// </summary>
    private string FuelPPFloat;
    private string DamagePPFloat;

    void Start()
    {
        FuelPPFloat = PlayerPrefs.GetString("FuelPP");
        fuelBar.fillAmount = PlayerPrefs.GetFloat(FuelPPFloat);

        DamagePPFloat = PlayerPrefs.GetString("DamagePP");
        DamageBar.fillAmount = PlayerPrefs.GetFloat(DamagePPFloat);
    }

    void Update()
    {
    }

    public void RefillUI()
    {
        // The car chosen now, not the one chosen when the garage opened.
        FuelPPFloat = PlayerPrefs.GetString("FuelPP");
        fuelBar.fillAmount = PlayerPrefs.GetFloat(FuelPPFloat);
        // The price grows with the missing fraction. A bar at 0.4 costs (1 - 0.4) * 250 = 150 and
        // shows "150 V$:". Fractions are dropped, so 166.75 is shown and charged as 166.
        refillPrice = (1 - fuelBar.fillAmount) * 250;
        FuelAmount.text = ((int)refillPrice).ToString() + " V$:";
        RefillPopUp.SetActive(true);
    }
    public void RepairUI()
    {
        DamagePPFloat = PlayerPrefs.GetString("DamagePP");
        DamageBar.fillAmount = PlayerPrefs.GetFloat(DamagePPFloat);
        // Repair costs twice as much per missing fraction: a bar at 0.7 gives 0.3 * 500 = 150.
        repairPrice = (1 - DamageBar.fillAmount) * 500;
        DamageAmount.text = ((int)repairPrice).ToString() + " V$:";
        RepairPopUp.SetActive(true);
    }
    public void RefillUIClose()
    {
        RefillPopUp.SetActive(false);
    }
    public void RepairUIClose()
    {
        RepairPopUp.SetActive(false);
    }

    public void RefillUsingVD()
    {
        carNo = PlayerPrefs.GetInt("CarInUse");
        // Compared with the truncated price that is shown and deducted.
        if (PlayerPrefs.GetInt("EarnedVDollar") >= (int)refillPrice)
        {
            PlayerPrefs.SetInt("EarnedVDollar",
                PlayerPrefs.GetInt("EarnedVDollar")
                - (int)refillPrice);
            // Both the pop-up bar and the second bar are set to full so the two displays agree.
            fuelBar2.fillAmount = fuelBar.fillAmount = 1;
            // Writes under the key captured by RefillUI, so the full level persists for that car.
            PlayerPrefs.SetFloat(FuelPPFloat, fuelBar.fillAmount);
            cashManager.VDUpdate();
            RefillPopUp.SetActive(false);
        }
        else
        {
            // The refill pop-up stays open, so the player can still choose the ad path.
            InsufficientVD.SetActive(true);
        }
    }
    public void RefillUsingADs()
    {
        // There is no balance check or charge here; this path only fills the tank.
        fuelBar2.fillAmount = fuelBar.fillAmount = 1;
        PlayerPrefs.SetFloat(FuelPPFloat, fuelBar.fillAmount);
        cashManager.VDUpdate();
        RefillPopUp.SetActive(false);
    }
    public void RepairUsingVD()
    {
        carNo = PlayerPrefs.GetInt("CarInUse");
        if (PlayerPrefs.GetInt("EarnedVDollar") >= (int)repairPrice)
        {
            PlayerPrefs.SetInt("EarnedVDollar",
                PlayerPrefs.GetInt("EarnedVDollar")
                - (int)repairPrice);
            DamageBar2.fillAmount = DamageBar.fillAmount = 1;
            PlayerPrefs.SetFloat(DamagePPFloat, DamageBar.fillAmount);
            cashManager.VDUpdate();
            RepairPopUp.SetActive(false);
        }
        else
        {
            InsufficientVD.SetActive(true);
        }
    }
    public void RepairUsingAds()
    {
        DamageBar2.fillAmount = DamageBar.fillAmount = 1;
        PlayerPrefs.SetFloat(DamagePPFloat, DamageBar.fillAmount);
        cashManager.VDUpdate();
        RepairPopUp.SetActive(false);
    }

    public void BuyVD()
    {
        Application.LoadLevel("Scene6Buy");
    }
    public void FreeVD()
    {
        Application.LoadLevel("Scene5FreeVD");
    }
}
