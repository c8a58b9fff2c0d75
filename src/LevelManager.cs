using UnityEngine;

/// <summary>
/// What the level managers share: the won and lost panels set in the scene. The player's scripts
/// call Won and Loss again and again, so showing a panel twice does no harm.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public GameObject wonPanel;
    public GameObject lostPanel;

    public void Won()
    {
        wonPanel.SetActive(true);
    }

    public void Loss()
    {
        lostPanel.SetActive(true);
    }
}
