/*
 * Runs the player vehicle's win and loss rules in the Level12 scene. It keeps a saved damage value
 * in a UI fill bar, and calls Loss when the car is wrecked, left flipped or held by a cop. It
 * calls Won after the car reaches the win point and the helicopter lifts it. Awake finds the
 * level, cop spawner and spawn-point objects only when the loaded scene is named "Level12". Start
 * then reads the damage record and may call Loss at once, so it relies on Awake having run. Update
 * runs a flip timer and a one-second loop that moves the cop spawn point after the car.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitAndRun12 : MonoBehaviour
{


	copInstantiation copInstan;
	GameObject copSpawn;
	Level12 mainScript;
	HeloForward heloForward;
	float catchTime;

	public  EVP.RigidbodyPause pauseGame; 
	public  GameObject uiDisableBtn;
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
	public   GameObject TransformForCar  ;
	float slowFactor = 30f;
	float newTimeScale;
	string DamagePPFloat ;


	void Awake(){ 

		if (Application.loadedLevelName == "Level12") {
			copInstan = GameObject.Find ("copInstantiation").GetComponent<copInstantiation> ();
			copSpawn=GameObject.Find ("SpawnCar2");
			mainScript=GameObject.Find ("Level12").GetComponent<Level12> ();
		}
	}


	// Use this for initialization
	void Start () {
		heloForward= GameObject.Find ("HeliParent").GetComponent<HeloForward>() ;
		pauseGame = GameObject.Find ("myplayer").GetComponent<EVP.RigidbodyPause> ();
		currentPos = transform.position;
		DamageBar=	GameObject.Find("Canvas/Damage/Damage_Bar").GetComponent<Image>();
		// The string stored under "DamagePP" is itself the key of the damage float, so every
		// script that reads it shares one saved value. A missing key is seeded with 100, which the
		// Image fill clamps to 1, a full bar.
		DamagePPFloat = PlayerPrefs.GetString ("DamagePP");
		if (!PlayerPrefs.HasKey(DamagePPFloat)) {
			PlayerPrefs.SetFloat(DamagePPFloat, 100f);
		}
		DamageBar.fillAmount = PlayerPrefs.GetFloat(DamagePPFloat);
		if (DamageBar.fillAmount <= 0) {
			mainScript.Loss ();	
		}

		TransformForCar = GameObject.Find ("HeliParent/Heli/TranfromForCar");

	}

	void OnTriggerExit(Collider other){

	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.name == "WinPOintTrigger") {
			// Parenting to the helicopter's car anchor, zeroing velocity and making the body
			// kinematic stop physics from pulling the car away while HeliUp lifts it. Won follows
			// 3 seconds later through wonHeli.
			transform.parent = TransformForCar.transform ;
			transform.position = TransformForCar.transform.position;
			gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			gameObject.GetComponent<Rigidbody> ().isKinematic= true;
			heloForward.HeliUp = true;
			Invoke ("wonHeli",3f);
		}

	}

	void wonHeli(){
		mainScript.Won ();	
	}


	void OnCollisionEnter (Collision collision) {
		//impact damage

		if (PlayerPrefs.GetInt ("UnRepair") != 1) {
			// A relative speed above 50 costs 0.05 of the bar, above 10 up to 50 costs 0.02, and
			// 10 or less costs nothing. For example, from 1.0 a hit at 60 leaves 0.95. Each new
			// value is written to PlayerPrefs straight away.
			if (collision.relativeVelocity.magnitude > 50) {
				DamageBar.fillAmount = DamageBar.fillAmount-0.05f;
				PlayerPrefs.SetFloat (DamagePPFloat, DamageBar.fillAmount);
			} else if (collision.relativeVelocity.magnitude > 10) {
				DamageBar.fillAmount = DamageBar.fillAmount-0.02f;
				PlayerPrefs.SetFloat (DamagePPFloat, DamageBar.fillAmount);
			}
		}
		// fillAmount is clamped to 0..1, so a hit that would go below zero lands exactly on 0 and
		// this equality check catches it.
		if (DamageBar.fillAmount == 0 ) {
			PlayerPrefs.SetInt ("FullyDamage", 0);
			mainScript.Loss ();		
		}

		// oneTime lets only the first collision with a "traffic"-tagged object spawn cops; later
		// traffic hits do nothing here.
		if ( collision.gameObject.tag == "traffic"  && !oneTime) {
			oneTime =true ;
			copInstan.spawnCop ();
		} 
		if (collision.gameObject.name == "copCar" || collision.gameObject.name == "Cop_1" || collision.gameObject.name == "Cop_2") {
			// Each new contact with one of the three cop cars sets a 3-second deadline, which
			// OnCollisionStay checks. Staying pressed against that car until then gives Loss.
			catchTime = Time.time + 3;
		}
	}

	void OnCollisionStay(Collision collision){
		if (collision.gameObject.name == "copCar" || collision.gameObject.name == "Cop_1" || collision.gameObject.name == "Cop_2") {
			if (Time.time >= catchTime) {
				mainScript.Loss ();
			}
		}
	}



	// Update is called once per frame
	void Update () {


		// A positive dot product with world down means the car's up axis points below the
		// horizontal, tilted past 90 degrees. The moment of the flip is recorded.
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
			// Still flipped 2 seconds after the flip means failure, and Loss is called every frame
			// while this holds. Righting the car first clears upDownBool, so the count restarts on
			// the next flip.
			if (Time.time  >= upDown + 2)
			{

				mainScript.Loss();
				//fail
			}


		}
		// multiTime is a latch that keeps only one spawnPointMethod pending, so the check runs
		// about once a second.
		if (!multiTime) {
			multiTime = true;
			Invoke ("spawnPointMethod",1);
		}

	}
	void spawnPointMethod(){
		// The cop spawn point jumps onto the car, taking its heading, only once the car is more
		// than 22 units away. The latch is then cleared so Update schedules the next check.
		if (Vector3.Distance (copSpawn.transform.position, transform.position) > 22) {
			copSpawn.transform.position = transform.position;
			copSpawn.transform.rotation = transform.rotation;
		}
		multiTime = false;

	}




}
