/*
 * Watches the player vehicle in Level14, keeping a saved damage bar and reporting Loss or Won to
 * the Level14 object. Awake finds that object only when the loaded scene is "Level14", and Start
 * may call Loss at once if the saved damage is already at zero. Entering "LostTrigger" loses and
 * entering "WinTrigger" wins, while impacts and a 2-second flip feed the same Loss call.
 */
using UnityEngine;
using EVP;
using UnityEngine.UI;

public class HitAndRun14 : MonoBehaviour
{

	Level14 mainScript;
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

		if (Application.loadedLevelName == "Level14") {
			mainScript=GameObject.Find ("Level14").GetComponent<Level14> ();
		}
	}


	// Use this for initialization
	void Start () {
		pauseGame = GameObject.Find ("myplayer").GetComponent<EVP.RigidbodyPause> ();
		currentPos = transform.position;
		DamageBar=	GameObject.Find("Canvas/Damage/Damage_Bar").GetComponent<Image>();

		// The value under "DamagePP" is used as the key of the damage float. When that key is
		// unset it is seeded with 100, shown as a full bar after clamping.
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
		
		// These checks fire as soon as the car enters the named volume.
		if (other.gameObject.name == "LostTrigger") {
			mainScript.Loss ();	
		}
		if (other.gameObject.name == "WinTrigger") {
			mainScript.Won ();	
		}
	}


	void OnCollisionEnter (Collision collision) {


		//impact damage
		if (PlayerPrefs.GetInt ("UnRepair") != 1) {
			// A relative speed above 50 costs 0.05 and above 10 costs 0.02, saved at once. For
			// example, a hit at 55 takes 0.5 to 0.45.
			if (collision.relativeVelocity.magnitude > 50) {
				DamageBar.fillAmount = DamageBar.fillAmount-0.05f;
				PlayerPrefs.SetFloat (DamagePPFloat, DamageBar.fillAmount);
			} else if (collision.relativeVelocity.magnitude > 10) {
				DamageBar.fillAmount = DamageBar.fillAmount-0.02f;
				PlayerPrefs.SetFloat (DamagePPFloat, DamageBar.fillAmount);
			}
		}
		// The clamp on fillAmount makes an exact 0 reachable after the final hit.
		if (DamageBar.fillAmount == 0 ) {
			PlayerPrefs.SetInt ("FullyDamage", 0);
			mainScript.Loss ();		
		}
	}

	void OnCollisionStay(Collision collision){
	}



	// Update is called once per frame
	void Update () {


		// The dot product turns positive once the car tips past 90 degrees. The flag and timestamp
		// let Loss fire only after 2 seconds upside down.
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
