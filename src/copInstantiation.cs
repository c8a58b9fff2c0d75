using UnityEngine;

/// <summary>
/// Spawns a cop car at the spawn point that the player's script keeps moving behind the car. The
/// scripts look the new car up by its name, copCar.
/// </summary>
public class copInstantiation : MonoBehaviour
{
    public GameObject copCar;
    public Transform spawnPoint;

    public void spawnCop()
    {
        GameObject cop = Instantiate(copCar, spawnPoint.position, spawnPoint.rotation);
        cop.name = "copCar";
        cop.SetActive(true);
    }
}
