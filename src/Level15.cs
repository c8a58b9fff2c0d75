using UnityEngine;

/// <summary>
/// Level15's manager, on the object of that name. The bomb button is used once: its handler hides
/// it and sets oneTime3, so HitAndRun15 does not show it again.
/// </summary>
public class Level15 : LevelManager
{
    public GameObject BombBtn;
    public bool oneTime3;

    public void Bomb()
    {
        oneTime3 = true;
        BombBtn.SetActive(false);
    }
}
