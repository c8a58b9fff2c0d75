/*
 * When the "GP" flag is 2, shows a +1 button for the game's store page, sets the flag to 3 and
 * shows a thank-you message on click. For any other flag value it shows the proxy's button with id
 * 1 instead.
 */
using UnityEngine;

public class GPlusButton : MonoBehaviour {

	private bool clickEventFormed = false;

	string PlusUrl = "https://play.google.com/store/apps/details?id=com.Selrovia.CarSimulator3D&hl=en";
	public AudioClip sound;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt("GP") == 2) {
			Debug.Log("GP" + PlayerPrefs.GetInt("GP").ToString());
			PlayerPrefs.SetInt("GP", 3);
			AN_PlusButton Button = new AN_PlusButton ( PlusUrl, AN_PlusBtnSize.SIZE_STANDARD, AN_PlusBtnAnnotation.ANNOTATION_BUBBLE);
			Button.SetGravity(TextAnchor.LowerCenter);
			Button.Show ();
			Button.ButtonClicked+= ButtonClicked;
		} else {
			AN_PlusButtonProxy.show(1);
		}
	}
	
	void ButtonClicked () {
		AndroidMessage.Create("Google Plus", "Thank You For +1");
	}
}
