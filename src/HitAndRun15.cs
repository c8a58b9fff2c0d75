/*
 * Runs the player vehicle's rules in Level15, including a truck sequence. Awake finds the Level15
 * object only in that scene. Start loads the saved damage into the bar, then looks up the truck's
 * Ambulance1 component, its two child triggers and the scene's "Fail_trigger" by name. The trigger
 * handlers show the bomb button, start the truck, remove fail triggers and call Won or Loss, while
 * impacts and a 2-second flip also lead to Loss.
 */
using UnityEngine;
using EVP;
using UnityEngine.UI;

public class HitAndRun15 : MonoBehaviour
{

	Level15 mainScript;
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
	public Ambulance1 ambulance1;
	public GameObject ambulTrigger, ambulTrigger1, destroy123;

	float slowFactor = 30f;
	float newTimeScale;
	string DamagePPFloat ;

	void Awake(){ 

		if (Application.loadedLevelName == "Level15") {
			mainScript=GameObject.Find ("Level15").GetComponent<Level15> ();
		}
	}


	// Use this for initialization
	void Start () {
		pauseGame = GameObject.Find ("myplayer").GetComponent<EVP.RigidbodyPause> ();
		currentPos = transform.position;
		DamageBar=	GameObject.Find("Canvas/Damage/Damage_Bar").GetComponent<Image>();

		// "DamagePP" holds the key name of the shared damage float, seeded with 100 (a full bar)
		// when missing.
		DamagePPFloat = PlayerPrefs.GetString ("DamagePP");
		if (!PlayerPrefs.HasKey(DamagePPFloat)) {
			PlayerPrefs.SetFloat(DamagePPFloat, 100f);
		}
		DamageBar.fillAmount = PlayerPrefs.GetFloat(DamagePPFloat);
		if (DamageBar.fillAmount <= 0) {
			mainScript.Loss ();	
		}	

		// These lookups run after the damage check, so a car that starts fully damaged calls Loss
		// before the truck objects are found.
		ambulance1 = GameObject.Find ("Car_Truck").GetComponent<Ambulance1> ();
		ambulTrigger = GameObject.Find ("Car_Truck/Trigger_TruckRun");
		ambulTrigger1 = GameObject.Find ("Car_Truck/Trigger_TruckFail");
		destroy123 = GameObject.Find ("Fail_trigger");
	}

	void OnTriggerExit(Collider other){
		// Leaving the truck's "Trigger_TruckFail" volume loses, until DestroyTruckTrigger removes
		// that volume.
		if (other.gameObject.name == "Trigger_TruckFail") {
			mainScript.Loss ();	
		}
	}

	void OnTriggerEnter(Collider other){


		// The bomb button appears only while the level's oneTime3 flag is false.
		if (other.gameObject.name == "Trigger1 (3)" && !mainScript.oneTime3) {
			mainScript.BombBtn.SetActive (true);
		}

		if (other.gameObject.name == "Trigger1 (2)" ) {
			mainScript.Won ();
		}
		// Entering the truck's run trigger enables Ambulance1 and destroys "Fail_trigger", so the
		// Fail_trigger check below can no longer fire.
		if (other.gameObject.name == "Trigger_TruckRun") {
			ambulance1.enabled = true ;
			Destroy (destroy123);

		}
		if (other.gameObject.name == "DestroyTruckTrigger") {
			Destroy (ambulTrigger1);

		}
		if (other.gameObject.name == "Fail_trigger") {
			mainScript.Loss();
		}

	}


	void OnCollisionEnter (Collision collision) {


		//impact damage
		if (PlayerPrefs.GetInt ("UnRepair") != 1) {
			// A relative speed above 50 removes 0.05 and above 10 removes 0.02. For example, a hit
			// at 12 takes 1.0 to 0.98.
			if (collision.relativeVelocity.magnitude > 50) {
				DamageBar.fillAmount = DamageBar.fillAmount-0.05f;
				PlayerPrefs.SetFloat (DamagePPFloat, DamageBar.fillAmount);
			} else if (collision.relativeVelocity.magnitude > 10) {
				DamageBar.fillAmount = DamageBar.fillAmount-0.02f;
				PlayerPrefs.SetFloat (DamagePPFloat, DamageBar.fillAmount);
			}
		}
		// The clamp of fillAmount to 0..1 lets this exact zero test match.
		if (DamageBar.fillAmount == 0 ) {
			PlayerPrefs.SetInt ("FullyDamage", 0);
			mainScript.Loss ();		
		}
	}

	void OnCollisionStay(Collision collision){
	}



	// Update is called once per frame
	void Update () {


		// A positive dot product means the car is upside down. Staying that way for 2 seconds
		// gives Loss.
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
