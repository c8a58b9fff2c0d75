/*
 * Fades this UI image to transparent over two seconds, then loads the Scene2Main scene.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour {

	void Start () 
    {
	
	}

    public void fadeOutMethod()
    {
        gameObject.GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0, 2, false);
        Invoke("LoadLevel",2);
    }

    void LoadLevel()
    {
        Application.LoadLevel("Scene2Main");
    }

}
