/*
 * Runs the player vehicle's rules in Level3. Awake finds the cop spawner, the "SpawnCar2" point
 * and the Level3 object only when the active scene is "Level3", and Start loads the saved damage
 * bar. Collisions can lose the level outright against a fast "aiplayer" hit, wear down the bar,
 * spawn cops on the first traffic hit, or start a 3-second catch timer against "copCar". Entering
 * "Trigger1" wins, and Update adds the flip timer and a once-a-second move of the spawn point
 * after the car.
 */
using UnityEngine;
using EVP;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HitAndRun3 : MonoBehaviour
{

	copInstantiation copInstan;
	public   GameObject copSpawn  ;
	Level3 mainScript;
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

		Debug.Log ("notset1"+SceneManager.GetActiveScene().name);
		if (SceneManager.GetActiveScene().name  == "Level3") {
			Debug.Log ("notset2");
			copInstan = GameObject.Find ("copInstantiation").GetComponent<copInstantiation> ();
			copSpawn=GameObject.Find ("SpawnCar2");
			mainScript=GameObject.Find ("Level3").GetComponent<Level3> ();
		}
	}


	// Use this for initialization
	void Start () {
		pauseGame = GameObject.Find ("myplayer").GetComponent<EVP.RigidbodyPause> ();
		currentPos = transform.position;
		DamageBar=	GameObject.Find("Canvas/Damage/Damage_Bar").GetComponent<Image>();

		// The string under "DamagePP" names the key of the shared damage float. A missing key is
		// seeded with 100, clamped to a full bar.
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

	void OnTriggerEnter(Collider other){
		if (other.gameObject.name == "Trigger1" ) {
			mainScript.Won ();
		}
	}

	void OnCollisionEnter (Collision collision) {


		// Any collision with an object whose root is "aiplayer" at a relative speed above 30
		// loses. The same hit still goes on to reduce the bar below.
		if (collision.gameObject.transform.root.name == "aiplayer") {
			if (collision.relativeVelocity.magnitude > 30) {
				mainScript.Loss();
			}
		}

		//impact damage
		if (PlayerPrefs.GetInt ("UnRepair") != 1) {
			// Above 50 removes 0.05 and above 10 removes 0.02. A hit at 35 from an "aiplayer"
			// therefore both calls Loss and takes 0.02.
			if (collision.relativeVelocity.magnitude > 50) {
				DamageBar.fillAmount = DamageBar.fillAmount-0.05f;
				PlayerPrefs.SetFloat (DamagePPFloat, DamageBar.fillAmount);
			} else if (collision.relativeVelocity.magnitude > 10) {
				DamageBar.fillAmount = DamageBar.fillAmount-0.02f;
				PlayerPrefs.SetFloat (DamagePPFloat, DamageBar.fillAmount);
			}
		}
		// fillAmount clamps at 0, so this exact test catches the hit that empties the bar.
		if (DamageBar.fillAmount == 0 ) {
			PlayerPrefs.SetInt ("FullyDamage", 0);
			mainScript.Loss ();		
		}
		// oneTime lets only the first "traffic" collision call spawnCop.
		if ( collision.gameObject.tag == "traffic"  && !oneTime) {
			oneTime =true ;
			copInstan.spawnCop ();
		} 

		// Touching "copCar" starts a 3-second deadline. OnCollisionStay calls Loss if the contact
		// lasts past it.
		if (collision.gameObject.name == "copCar" ) {
			catchTime = Time.time + 3;
		}
	}

	void OnCollisionStay(Collision collision){
		if (collision.gameObject.name == "copCar" ) {
			if (Time.time >= catchTime) {
				mainScript.Loss ();
			}
		}
	}



	// Update is called once per frame
	void Update () {


		// A positive dot product with world down means the car is upside down. If it stays so for
		// 2 seconds, Loss follows.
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

		// The multiTime latch keeps one spawnPointMethod pending, so it runs about once per
		// second.
		if (!multiTime) {
			multiTime = true;
			Invoke ("spawnPointMethod",1);
		}

	}

	void spawnPointMethod(){
		// The spawn point is moved onto the car, with its rotation, only after the car gets more
		// than 22 units away. The latch is then cleared for the next cycle.
		if (Vector3.Distance (copSpawn.transform.position, transform.position) > 22) {
			copSpawn.transform.position = transform.position;
			copSpawn.transform.rotation = transform.rotation;

		}
		multiTime = false;

	}




}
