/*
 * Watches the player vehicle in Level13, turning hard impacts into loss on a saved damage bar and
 * reporting Loss or Won to the Level13 object. Awake finds that object only when the loaded scene
 * is "Level13". Start, which runs later, reads the damage record and may call Loss at once.
 * Leaving "LostTrigger" loses, leaving "WinTrigger" wins, and staying upside down for 2 seconds
 * loses.
 */
using UnityEngine;
using EVP;
using UnityEngine.UI;

public class HitAndRun13 : MonoBehaviour
{

	Level13 mainScript;
	float catchTime;

	public  EVP.RigidbodyPause pauseGame; 
	public GameObject uiDisableBtn;
	EVP.VehicleRandomInput VRI1, VRI2;

	bool oneTime ;
	bool multiTime;
	bool upDownBool;

	Vector3 currentPos;
	bool slowMotionON; 

	ParticleSystem sparkParticle;
	public GameObject sparkOject;
	float upDown;
	Image DamageBar;
	float slowFactor = 30f;
	float newTimeScale;
	string DamagePPFloat ;


	void Awake(){ 

		if (Application.loadedLevelName == "Level13") {
			mainScript=GameObject.Find ("Level13").GetComponent<Level13> ();
		}
	}


	// Use this for initialization
	void Start () {
		pauseGame = GameObject.Find ("myplayer").GetComponent<EVP.RigidbodyPause> ();
		currentPos = transform.position;
		DamageBar=	GameObject.Find("Canvas/Damage/Damage_Bar").GetComponent<Image>();

		// The "DamagePP" string names the key of the shared damage float. An unset key starts at
		// 100, which the bar clamps to full.
		DamagePPFloat = PlayerPrefs.GetString ("DamagePP");
		if (!PlayerPrefs.HasKey(DamagePPFloat)) {
			PlayerPrefs.SetFloat(DamagePPFloat, 100f);
		}
		DamageBar.fillAmount = PlayerPrefs.GetFloat(DamagePPFloat);
		if (DamageBar.fillAmount <= 0) {
			mainScript.Loss ();	
		}	
	}

	void OnTriggerExit(Collider other){
		// Both checks run on exit, so the result comes when the car leaves the trigger volume, not
		// when it enters it.
		if (other.gameObject.name == "LostTrigger") {
			mainScript.Loss ();	
		}
		if (other.gameObject.name == "WinTrigger") {
			mainScript.Won ();	
		}
	}

	void OnTriggerEnter(Collider other){

	}


	void OnCollisionEnter (Collision collision) {


		//impact damage
		if (PlayerPrefs.GetInt ("UnRepair") != 1) {
			// Above 50 relative speed removes 0.05 and above 10 removes 0.02. For example, a hit
			// at 30 takes 0.8 to 0.78.
			if (collision.relativeVelocity.magnitude > 50) {
				DamageBar.fillAmount = DamageBar.fillAmount-0.05f;
				PlayerPrefs.SetFloat (DamagePPFloat, DamageBar.fillAmount);
			} else if (collision.relativeVelocity.magnitude > 10) {
				DamageBar.fillAmount = DamageBar.fillAmount-0.02f;
				PlayerPrefs.SetFloat (DamagePPFloat, DamageBar.fillAmount);
			}
		}
		// Because fillAmount is clamped to 0..1, an overshooting hit stops at exactly 0 and this
		// comparison matches.
		if (DamageBar.fillAmount == 0 ) {
			PlayerPrefs.SetInt ("FullyDamage", 0);
			mainScript.Loss ();		
		}
	}

	void OnCollisionStay(Collision collision){
	}



	// Update is called once per frame
	void Update () {


		// A positive dot product means the up axis points below the horizontal. Loss follows once
		// that has lasted 2 seconds without the car being righted.
		if (!upDownBool && Vector3.Dot(transform.up, Vector3.down) > 0)//if turn bike upside down.
		{
			upDown = Time.time;
			upDownBool = true;
		}

		if (upDownBool)
		{
			if (Vector3.Dot(transform.up, Vector3.down) < 0)
			{
				upDown = Time.time;
				upDownBool = false;
			}
			if (Time.time  >= upDown + 2)
			{

				mainScript.Loss();
				//fail
			}


		}


	}








}
