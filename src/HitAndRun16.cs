/*
 * Watches the player vehicle in Level16 and reports Loss or Won to the Level16 object, keeping a
 * saved damage bar. Awake finds that object only when the scene is "Level16". Every place that
 * calls Loss or Won first repeats the lookup if the reference is still null, so the call reaches
 * the level object even when Awake's check did not match. Entering "LostTrigger" loses,
 * "WinTrigger" wins, and heavy damage or 2 seconds upside down also lose.
 */
using UnityEngine;
using EVP;
using UnityEngine.UI;

public class HitAndRun16 : MonoBehaviour
{

	Level16 mainScript;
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

		if (Application.loadedLevelName == "Level16") {
			mainScript=GameObject.Find ("Level16").GetComponent<Level16> ();
		}
	}


	// Use this for initialization
	void Start () {
		pauseGame = GameObject.Find ("myplayer").GetComponent<EVP.RigidbodyPause> ();
		currentPos = transform.position;
		DamageBar=	GameObject.Find("Canvas/Damage/Damage_Bar").GetComponent<Image>();

		// The "DamagePP" string is the key of the damage float. An unset key is seeded with 100,
		// which the bar clamps to full.
		DamagePPFloat = PlayerPrefs.GetString ("DamagePP");
		if (!PlayerPrefs.HasKey(DamagePPFloat)) {
			PlayerPrefs.SetFloat(DamagePPFloat, 100f);
		}
		DamageBar.fillAmount = PlayerPrefs.GetFloat(DamagePPFloat);
		if (DamageBar.fillAmount <= 0) {
			// The lazy lookup by object name fills mainScript on first need; later calls reuse it.
			if (mainScript == null) {
				mainScript = GameObject.Find ("Level16").GetComponent<Level16> ();
			}
			mainScript.Loss ();	
		}	
	}

	void OnTriggerExit(Collider other){
		

	}

	void OnTriggerEnter(Collider other){
		
		if (other.gameObject.name == "LostTrigger") {
			if (mainScript == null) {
				mainScript = GameObject.Find ("Level16").GetComponent<Level16> ();
			}
			mainScript.Loss ();	
		}
		if (other.gameObject.name == "WinTrigger") {
			if (mainScript == null) {
				mainScript = GameObject.Find ("Level16").GetComponent<Level16> ();
			}
			mainScript.Won ();	
		}
	}


	void OnCollisionEnter (Collision collision) {


		//impact damage
		if (PlayerPrefs.GetInt ("UnRepair") != 1) {
			// A relative speed above 50 costs 0.05 and above 10 costs 0.02. For example, 0.3
			// becomes 0.25 after a hit at 70.
			if (collision.relativeVelocity.magnitude > 50) {
				DamageBar.fillAmount = DamageBar.fillAmount-0.05f;
				PlayerPrefs.SetFloat (DamagePPFloat, DamageBar.fillAmount);
			} else if (collision.relativeVelocity.magnitude > 10) {
				DamageBar.fillAmount = DamageBar.fillAmount-0.02f;
				PlayerPrefs.SetFloat (DamagePPFloat, DamageBar.fillAmount);
			}
		}
		// Clamping of fillAmount to 0..1 means the final hit leaves exactly 0, which this
		// comparison needs.
		if (DamageBar.fillAmount == 0 ) {
			PlayerPrefs.SetInt ("FullyDamage", 0);
			if (mainScript == null) {
				mainScript = GameObject.Find ("Level16").GetComponent<Level16> ();
			}
			mainScript.Loss ();		
		}
	}

	void OnCollisionStay(Collision collision){
	}



	// Update is called once per frame
	void Update () {


		// A positive dot product of the up axis with world down marks a flip. The timestamp starts
		// the 2-second limit.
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
			// Once 2 seconds pass without the car being righted, Loss runs every frame until the
			// car turns back over.
			if (Time.time  >= upDown + 2)
			{
				if (mainScript == null) {
					mainScript = GameObject.Find ("Level16").GetComponent<Level16> ();
				}
				mainScript.Loss();
			}


		}


	}








}
