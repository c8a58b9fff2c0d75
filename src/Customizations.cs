using UnityEngine;

/// <summary>
/// On each car in the garage. Selecting a car makes its fuel and damage keys the ones that
/// FuelDamage and the levels read from "FuelPP" and "DamagePP".
/// </summary>
public class Customizations : MonoBehaviour
{
    public void chkSelectingCar()
    {
        PlayerPrefs.SetString("FuelPP", "FuelPP" + CarSelect.CARIndex);
        PlayerPrefs.SetString("DamagePP", "DamagePP" + CarSelect.CARIndex);
    }
}
