/*
 * A spinning pickup. When the player car touches it, it adds 50 to EarnedVDollar and to this
 * scene's CollVD count, plays effects and refreshes the cash text.
 */
using UnityEngine;

public class Cash : MonoBehaviour
{

	public GameObject cashManager;
	CashManager vDollarUpdate;
	public GameObject particleManager;
	public GameObject soundManager;

    MeshRenderer cashRenderer;
    BoxCollider cashCollider;

    void Start() 
	{
        // CollVD is reset to 0 each time a Cash starts, so it counts only pickups collected after
        // the scene loads.
        PlayerPrefs.SetInt("CollVD", 0);
        
		vDollarUpdate = cashManager.GetComponent<CashManager>();
        cashRenderer = gameObject.GetComponent<MeshRenderer>();
        cashCollider = gameObject.GetComponent<BoxCollider>();
	}
	void Update()
	{
        transform.Rotate(0,0, (100 * Time.deltaTime));
	}
	void OnTriggerEnter(Collider other) 
	{

        if (other.gameObject.transform.root.name == "myplayer")
        {
			PlayerPrefs.SetInt("EarnedVDollar" ,PlayerPrefs.GetInt("EarnedVDollar") + 50);
			particleManager.GetComponent<ParticleSystem>().Play();
			soundManager.GetComponent<AudioSource>().Play();
			vDollarUpdate.VDUpdate();
            PlayerPrefs.SetInt("CollVD", (PlayerPrefs.GetInt("CollVD")+50));
		}
        // Any collider that enters hides the pickup, not only the player, and cashSpawn brings it
        // back after 60 seconds.
        cashRenderer.enabled = false;
        cashCollider.enabled = false;

        Invoke("cashSpawn", 60);
	}

    public void cashSpawn()
    {
        cashRenderer.enabled = true;
        cashCollider.enabled = true;
    }
}
