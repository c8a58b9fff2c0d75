/*
 * Watches the player's car on Level1. Trigger volumes spawn and start the chasing cops, remove
 * them, or end the level, and collisions cost damage and can lead to a bust. Damage is stored in
 * PlayerPrefs under the key named by the "DamagePP" entry and mirrored on the on-screen bar, and
 * hard hits lower both. Update loses the level when the car stays upside down for two seconds, and
 * every half second it moves the cop spawn point to trail the car. Most handlers act only when the
 * loaded scene is Level1, in either capitalisation.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class HitAndRun : MonoBehaviour
{
    private GameObject copInstantiation;

    private copInstantiation copInstan;

    private Level1 mainScript;

    /// <summary>
    /// A cop still touching the car after this time busts it. It is set to two seconds after the
    /// latest hit by a cop or traffic car.
    /// </summary>
    private float catchTime;

    public RigidbodyPause pauseGame;

    public GameObject uiDisableBtn;

    private VehicleRandomInput VRI1;

    private VehicleRandomInput VRI2;

    /// <summary>
    /// Makes the first cop spawn only once, the first time Trigger1 is left.
    /// </summary>
    private bool oneTime;

    /// <summary>
    /// True while a spawnPointMethod call is pending, so Update schedules at most one at a time.
    /// </summary>
    private bool multiTime;

    /// <summary>
    /// True while the car is upside down; upDown holds the time that state began.
    /// </summary>
    private bool upDownBool;

    public GameObject copSpawn;

    private Vector3 currentPos;

    public bool slowMotionON;

    private ParticleSystem sparkParticle;

    public GameObject sparkOject;

    private float upDown;

    private Image DamageBar;

    private string DamagePPFloat;

    private void Awake()
    {
        // The sparks start hidden; they are moved to the contact point and shown on a hard hit.
        sparkOject = GameObject.Find("myplayer/Sparks");
        sparkOject.SetActive(false);
        // These scene objects are looked up by name only when the loaded scene is Level1.
        if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "level1")
        {
            copInstan = GameObject.Find("copInstantiation").GetComponent<copInstantiation>();
            mainScript = GameObject.Find("Level1").GetComponent<Level1>();
            copInstantiation = GameObject.Find("copInstantiation");
            VRI1 = GameObject.Find("Cop_1").GetComponent<VehicleRandomInput>();
            VRI2 = GameObject.Find("Cop_2").GetComponent<VehicleRandomInput>();
        }
    }

    // Use this for initialization
    private void Start()
    {
        pauseGame = GameObject.Find("myplayer").GetComponent<RigidbodyPause>();
        copSpawn = GameObject.Find("SpawnCop");
        currentPos = transform.position;

        DamageBar = GameObject.Find("Canvas/Damage/Damage_Bar").GetComponent<Image>();
        DamagePPFloat = PlayerPrefs.GetString("DamagePP");
        // On the first visit with this key, the key is seeded before it is read.
        if (!PlayerPrefs.HasKey(DamagePPFloat))
        {
            PlayerPrefs.SetFloat(DamagePPFloat, 100F);
        }
        DamageBar.fillAmount = PlayerPrefs.GetFloat(DamagePPFloat);
        // This overrides the stored value, so the bar starts the level full.
        DamageBar.fillAmount = 1f;
    }

    private void OnTriggerExit(Collider other)
    {
        if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "level1")
        {
            // These steps run on exit, so each one fires as the car leaves the volume.
            if (other.gameObject.name == "Trigger1" && !oneTime)
            {
                copInstan.spawnCop();
                oneTime = true;
            }
            if (other.gameObject.name == "Trigger1 (1)")
            {
                VRI1.enabled = true;
            }
            if (other.gameObject.name == "Trigger1 (4)")
            {
                VRI2.enabled = true;
            }
            if (other.gameObject.name == "Trigger1 (5)")
            {
                // Leaving this volume removes the pursuing cars by name.
                Destroy(GameObject.Find("copCar"));
                Destroy(GameObject.Find("Cop_1"));
                Destroy(GameObject.Find("Cop_2"));
            }
            if (other.gameObject.name == "Trigger1 (3)")
            {
                mainScript.Loss();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "level1")
        {
            if (other.gameObject.name == "Trigger1 (2)")
            {
                mainScript.Won();
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "level1")
        {
            if (collision.gameObject.name == "copCar"
                || collision.gameObject.name == "Cop_1"
                   || collision.gameObject.name == "Cop_2"
                      || collision.gameObject.tag == "traffic")
            {
                // Any hit by a cop or traffic car restarts the two-second window that
                // OnCollisionStay checks.
                catchTime = Time.time + 2;
                // Sparks appear only for impacts above 30 relative speed.
                if (collision.relativeVelocity.magnitude > 30F)
                {
                    var pos = collision.contacts[0].point;
                    sparkOject.transform.position = pos;
                    sparkOject.transform.rotation = Quaternion.identity;
                    sparkParticle = sparkOject.GetComponent<ParticleSystem>();
                    sparkParticle.startSize = 0.05f;

                    sparkOject.SetActive(true);
                }
            }
            // Any collision, not only one with a cop, can cost damage unless "UnRepair" is 1. A
            // hit above 50 removes 0.05 and one above 10 up to 50 removes 0.02; for example, three
            // 60-speed hits take the bar from 1.0 to 0.85.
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
            // An exact zero test works here because Image.fillAmount is clamped to the range 0 to
            // 1.
            if (DamageBar.fillAmount == 0F)
            {
                PlayerPrefs.SetInt("FullyDamage", 0);
                mainScript.Loss();
            }
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "level1")
        {

            if (collision.gameObject.name == "copCar" || collision.gameObject.name == "Cop_1"
                || collision.gameObject.name == "Cop_2")
            {
                // Still in contact once the window has run out: the cops bust the car.
                if (Time.time >= catchTime)
                {
                    // Pauses the car's rigidbody and marks the loss as a bust before reporting it.
                    pauseGame.pause = true;
                    mainScript.copBusted = true;
                    mainScript.Loss();
                }
            }
        }
    }


    // Update is called once per frame
    private void Update()
    {
        // A positive dot product of the car's up with world down means the car is upside down. The
        // moment it flips is recorded once.
        if (!upDownBool && Vector3.Dot(transform.up, Vector3.down) > 0F)
        {
            upDown = Time.time;
            upDownBool = true;
        }
        if (upDownBool)
        {
            // Righting the car clears the state; staying flipped for two seconds loses the level.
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

        if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "level1")
        {
            if (!multiTime)
            {
                multiTime = true;
                Invoke("spawnPointMethod", 0.5f);
            }
        }
    }
    private void spawnPointMethod()
    {
        // Once the car is more than 25 units from the spawn point, the point moves to where the
        // car was at the previous move and takes the car's current rotation, so it trails the car
        // by one step. Clearing multiTime lets Update schedule the next check.
        if (Vector3.Distance(copSpawn.transform.position,
                transform.position) > 25)
        {
            copSpawn.transform.position = currentPos;
            currentPos = transform.position;
            copSpawn.transform.rotation = transform.rotation;
        }
        multiTime = false;
    }
}
