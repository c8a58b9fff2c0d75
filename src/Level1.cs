/// <summary>
/// Level1's manager, on the object of that name. HitAndRun sets copBusted before Loss when the cops
/// catch the car.
/// </summary>
public class Level1 : LevelManager
{
    public bool copBusted;
}
