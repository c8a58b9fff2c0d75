/*
 * Runs the Level11 rules for the player's car. It reports entering and leaving the cop-car zone
 * and decides the result of ramming the target car by impact speed. It applies collision damage
 * stored in PlayerPrefs and loses on a traffic hit, on a cop staying in contact past three
 * seconds, or on two seconds upside down. The first traffic hit also spawns a cop. About once a
 * second, a spawn marker is moved onto the car if it is more than 22 units away.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class HitAndRun11 : MonoBehaviour
{
    private copInstantiation copInstan;
    private GameObject copSpawn;
    private Level11 mainScript;
    private float catchTime;
    public RigidbodyPause pauseGame;
    public GameObject uiDisableBtn;
    private VehicleRandomInput VRI1;
    private VehicleRandomInput VRI2;
    /// <summary>
    /// Makes the cop spawn only on the first traffic hit.
    /// </summary>
    private bool oneTime;
    private bool multiTime;
    private bool upDownBool;
    private Vector3 currentPos;
    private bool slowMotionON;
    private ParticleSystem sparkParticle;
    public GameObject sparkOject;
    private float upDown;
    private Image DamageBar;
    private float newTimeScale;
    private float slowFactor = 30F;
    private string DamagePPFloat;

    private void Awake()
    {
        if (Application.loadedLevelName == "Level11")
        {
            // These level objects are looked up only when the loaded scene is Level11.
            copInstan = GameObject.Find("copInstantiation")
                .GetComponent<copInstantiation>();
            copSpawn = GameObject.Find("SpawnCar2");
            mainScript = GameObject.Find("Level11").GetComponent<Level11>();
        }
    }

    // Use this for initialization
    private void Start()
    {
        pauseGame = GameObject.Find("myplayer").GetComponent<RigidbodyPause>();
        currentPos = transform.position;

        DamageBar = GameObject.Find("Canvas/Damage/Damage_Bar").GetComponent<Image>();
        DamagePPFloat = PlayerPrefs.GetString("DamagePP");
        if (!PlayerPrefs.HasKey(DamagePPFloat))
        {
            PlayerPrefs.SetFloat(DamagePPFloat, 100F);
        }
        DamageBar.fillAmount = PlayerPrefs.GetFloat(DamagePPFloat);
        if (DamageBar.fillAmount <= 0)
        {
            mainScript.Loss();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.name == "CopCarTrigger")
        {
            mainScript.CopCarOut();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "CopCarTrigger")
        {
            mainScript.CopCarIn();
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // When ramming the car whose root is "aiplayer", a hit above 30 relative speed wins and
        // one below 30 loses; exactly 30 does neither.
        if (collision.gameObject.transform.root.name == "aiplayer")
        {
            if (collision.relativeVelocity.magnitude > 30f)
            {
                mainScript.Won();
            }
            else if (collision.relativeVelocity.magnitude
                     < 30f)
            {
                mainScript.Loss();
            }
        }
        // Damage applies to every collision, including the ram above, unless "UnRepair" is 1. For
        // example, a 40-speed hit takes the bar from 0.5 to 0.48.
        if (PlayerPrefs.GetInt("UnRepair") != 1)
        {
            if (collision.relativeVelocity.magnitude > 50F)
            {
                DamageBar.fillAmount = DamageBar.fillAmount - 0.05f;
                PlayerPrefs.SetFloat(DamagePPFloat, DamageBar.fillAmount);
            }
            else if (collision.relativeVelocity.magnitude > 10F)
            {
                DamageBar.fillAmount = DamageBar.fillAmount - 0.02f;
                PlayerPrefs.SetFloat(DamagePPFloat, DamageBar.fillAmount);
            }
        }

        // A wrecked car sets "FullyDamage" to 0 and loses.
        if (DamageBar.fillAmount == 0F)
        {
            PlayerPrefs.SetInt("FullyDamage", 0);
            mainScript.Loss();
        }

        // Hitting traffic loses the level, and the cop is still spawned the first time this
        // happens.
        if (collision.gameObject.tag == "traffic")
        {
            mainScript.Loss();
            if (!oneTime)
            {
                oneTime = true;
                copInstan.spawnCop();
            }
        }


        if (collision.gameObject.name == "copCar")
        {
            // A three-second window; staying in contact past it loses.
            catchTime = Time.time + 3;
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.name == "copCar")
        {
            if (Time.time >= catchTime)
            {
                mainScript.Loss();
            }
        }
    }


    // Update is called once per frame
    private void Update()
    {
        if (!upDownBool && Vector3.Dot(transform.up, Vector3.down) > 0F)
        {
            upDown = Time.time;
            upDownBool = true;
        }
        if (upDownBool)
        {
            if (Vector3.Dot(transform.up, Vector3.down) < 0F)
            {
                upDown = Time.time;
                upDownBool = false;
            }
            if (Time.time >= upDown + 2)
            {
                mainScript.Loss();
            }
        }

        // Only one spawnPointMethod call is kept pending at a time, and it clears multiTime when
        // it runs.
        if (!multiTime)
        {
            multiTime = true;
            Invoke("spawnPointMethod", 1F);
        }
    }
    private void spawnPointMethod()
    {
        // Unlike Level1's version, the marker jumps straight to the car's current position and
        // rotation.
        if (Vector3.Distance(copSpawn.transform.position,
            transform.position) > 22)
        {
            copSpawn.transform.position = transform.position;
            copSpawn.transform.rotation = transform.rotation;
        }
        multiTime = false;
    }
}
