using UnityEngine;

public class HideGP : MonoBehaviour {

	// Use this for initialization
	void Start () {
	// Hides proxy button 1, the one GPlusButton shows.
	AN_PlusButtonProxy.hide(1);
	}
}
