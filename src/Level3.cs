/// <summary>
/// Level3's manager, on the object of that name.
/// </summary>
public class Level3 : LevelManager
{
}
