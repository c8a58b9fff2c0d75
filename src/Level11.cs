using UnityEngine;

/// <summary>
/// Level11's manager, on the object of that name. The switch-car button shows while the car is in
/// the cop car's trigger; pressing it only sets switchedCar, which ArrowPointerLvl11
/// reads to point the arrow at the winning point.
/// </summary>
public class Level11 : LevelManager
{
    public bool switchedCar;
    public GameObject switchCarBtn;

    public void CopCarIn()
    {
        switchCarBtn.SetActive(true);
    }

    public void CopCarOut()
    {
        switchCarBtn.SetActive(false);
    }

    public void SwitchCar()
    {
        switchedCar = true;
    }
}
