/*
 * Applies the damage and flip rules to the player vehicle in Level2, reporting Loss to the Level2
 * object, which Awake finds only in that scene. Start finds the "SpawnCop" object and loads the
 * saved damage into the UI bar, calling Loss at once if it is already empty. Collisions change the
 * bar only when this object's root is named "myplayer", and 2 seconds upside down also loses.
 */
using UnityEngine;
using EVP;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HitAndRun2 : MonoBehaviour {
	GameObject copInstantiation;
	copInstantiation copInstan;
	Level2 mainScript;
	float catchTime;

	public  EVP.RigidbodyPause pauseGame; 
	public  GameObject uiDisableBtn;
	EVP.VehicleRandomInput VRI1, VRI2;

	bool oneTime ;
	bool multiTime;
	bool upDownBool;
	public  GameObject copSpawn;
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

		if (Application.loadedLevelName == "Level2") {
			mainScript=GameObject.Find ("Level2").GetComponent<Level2> ();
		}
	}


	// Use this for initialization
	void Start () {
		pauseGame = GameObject.Find ("myplayer").GetComponent<EVP.RigidbodyPause> ();
		copSpawn=GameObject.Find ("SpawnCop");
		currentPos = transform.position;
		// For example, with a time scale of 1 this gives about 0.033, one thirtieth of normal
		// speed.
		newTimeScale = Time.timeScale / slowFactor;
		DamageBar=	GameObject.Find("Canvas/Damage/Damage_Bar").GetComponent<Image>();
		// "DamagePP" stores the key name of the shared damage float, seeded with 100, a full bar
		// after clamping, when missing.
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

	}

	void OnCollisionEnter (Collision collision) {


		// Only an object whose hierarchy root is "myplayer" takes damage, so copies of this script
		// under other roots ignore collisions.
		if (gameObject.transform.root.name == "myplayer" ) {
			//impact damage
			if (PlayerPrefs.GetInt ("UnRepair") != 1) {
				// A relative speed above 50 costs 0.05 and above 10 costs 0.02. For example, a hit
				// at 40 takes 0.6 to 0.58.
				if (collision.relativeVelocity.magnitude > 50) {
					DamageBar.fillAmount = DamageBar.fillAmount-0.05f;
					PlayerPrefs.SetFloat (DamagePPFloat, DamageBar.fillAmount);
				} else if (collision.relativeVelocity.magnitude > 10) {
					DamageBar.fillAmount = DamageBar.fillAmount-0.02f;
					PlayerPrefs.SetFloat (DamagePPFloat, DamageBar.fillAmount);
				}
			}
			// Because fillAmount clamps at 0, the last hit lands on exactly 0 and triggers Loss.
			if (DamageBar.fillAmount == 0 ) {
				PlayerPrefs.SetInt ("FullyDamage", 0);
				mainScript.Loss ();		
			}
		}
	}

	void OnCollisionStay(Collision collision){
	}



	// Update is called once per frame
	void Update () {


		// A positive dot product means the car has tipped past 90 degrees. The recorded time
		// starts the 2-second limit checked below.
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
