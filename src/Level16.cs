/// <summary>
/// Level16's manager, on the object of that name.
/// </summary>
public class Level16 : LevelManager
{
}
