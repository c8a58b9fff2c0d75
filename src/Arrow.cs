/*
 * Bobs the object along z: each 0.5-second linear 5-unit move calls the opposite move by name on
 * completion.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

	void Start () 
    {
        moveDown();
	}

    void MoveUp()
    {
        iTween.MoveBy(gameObject, iTween.Hash("z", 5f, "time", 0.5f, "easetype", "linear", "oncomplete", "moveDown"));
    }

    void moveDown()
    {
        iTween.MoveBy(gameObject, iTween.Hash("z", -5f, "time", 0.5f, "easetype", "linear", "oncomplete", "MoveUp"));
    }
}
