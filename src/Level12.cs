/// <summary>
/// Level12's manager, on the object of that name.
/// </summary>
public class Level12 : LevelManager
{
}
