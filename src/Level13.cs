/// <summary>
/// Level13's manager, on the object of that name.
/// </summary>
public class Level13 : LevelManager
{
}
