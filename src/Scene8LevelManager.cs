/*
 * Button handlers for this scene: going back, to the menu or to free V$, opening the rating page,
 * and showing or hiding two star popups.
 */
using UnityEngine;

public class Scene8LevelManager : MonoBehaviour {

    public GameObject star1UI;
    public GameObject star2UI;

    string backLevel;

  	void Start () 
    {
      // The previous scene's name is read before BackLevel is overwritten with this scene's name,
      // so back returns there; swapping the two steps would make back reload this scene.
      backLevel = PlayerPrefs.GetString("BackLevel");  
      PlayerPrefs.SetString("BackLevel",Application.loadedLevelName);
	}

    public void back () 
    {
        Application.LoadLevel(backLevel); 
	}
    public void menu()
    {
        Application.LoadLevel("Scene2Main");
    }
    public void rateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Selrovia.CarSimulatorMW");
    }
    public void freeVD()
    {
        Application.LoadLevel("Scene5FreeVD");
    }    
    public void Star1()
    {
        star1UI.SetActive(true);
    }
    public void Star2()
    {
        star2UI.SetActive(true);
    }
    public void CloseStar1()
    {
        star1UI.SetActive(false);
    }
    public void CloseStar2()
    {
        star2UI.SetActive(false);
    }
}
