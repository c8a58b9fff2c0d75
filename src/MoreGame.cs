/*
 * Each public method opens one fixed store listing page through Application.OpenURL; no state is
 * shared and call order does not matter.
 */
using UnityEngine;

public class MoreGame : MonoBehaviour
{
    #region 
    /// <summary>
    /// Parameterless public void methods like these can be bound to a Unity UI button's click
    /// event.
    /// </summary>
    public void GameCS()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.CarSimulator3D");
            
    }
    public void GameRC()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.RacingCombat");

    }
    public void GameSUV()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.SuvSimulator4X4");

    }
    #endregion
}
