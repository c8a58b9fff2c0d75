/// <summary>
/// Level2's manager, on the object of that name.
/// </summary>
public class Level2 : LevelManager
{
}
