/// <summary>
/// Level10's manager, on the object of that name.
/// </summary>
public class Level10 : LevelManager
{
}
