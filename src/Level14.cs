/// <summary>
/// Level14's manager, on the object of that name.
/// </summary>
public class Level14 : LevelManager
{
}
