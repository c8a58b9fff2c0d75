/*
 * Tracks collision damage for the player's car on Level10 and ends the level when the car is
 * wrecked or stays upside down for two seconds. Damage is read and written in PlayerPrefs under
 * the key named by "DamagePP" and shown on the on-screen bar. A car that arrives with the stored
 * value at or below zero loses at once. Collisions count only when this object's root is named
 * "myplayer".
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class HitAndRun10 : MonoBehaviour
{
    private GameObject copInstantiation;

    private copInstantiation copInstan;

    private Level10 mainScript;

    private float catchTime;
    public RigidbodyPause pauseGame;
    public GameObject uiDisableBtn;
    private VehicleRandomInput VRI1;

    private VehicleRandomInput VRI2;
    private bool oneTime;
    private bool multiTime;
    private bool upDownBool;
    public GameObject copSpawn;
    private Vector3 currentPos;
    private bool slowMotionON;

    private ParticleSystem sparkParticle;
    public GameObject sparkOject;

    private float upDown;

    private Image DamageBar;

    /// <summary>
    /// Computed in Start as the current time scale divided by slowFactor; a scale of 1 gives 1 /
    /// 30, about 0.033.
    /// </summary>
    private float newTimeScale;

    private float slowFactor = 30F;

    private string DamagePPFloat;

    private void Awake()
    {
        // The level script is looked up only when the loaded scene is Level10.
        if (Application.loadedLevelName == "Level10")
        {
            mainScript = GameObject.Find("Level10").GetComponent<Level10>();
        }
    }

    // Use this for initialization
    private void Start()
    {
        pauseGame = GameObject.Find("myplayer").GetComponent<RigidbodyPause>();
        copSpawn = GameObject.Find("SpawnCop");
        currentPos = transform.position;

        newTimeScale = Time.timeScale/slowFactor;

        DamageBar = GameObject.Find("Canvas/Damage/Damage_Bar").GetComponent<Image>();
        DamagePPFloat = PlayerPrefs.GetString("DamagePP");
        if (!PlayerPrefs.HasKey(DamagePPFloat))
        {
            PlayerPrefs.SetFloat(DamagePPFloat, 100F);
        }
        DamageBar.fillAmount = PlayerPrefs.GetFloat(DamagePPFloat);
        // Damage carries over between levels, so a stored value at or below zero loses before play
        // starts.
        if (DamageBar.fillAmount <= 0)
        {
            mainScript.Loss();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (gameObject.transform.root.name == "myplayer")
        {
            if (PlayerPrefs.GetInt("UnRepair") != 1)
            {
                // Unless "UnRepair" is 1, a hit above 50 relative speed costs 0.05 and one above
                // 10 costs 0.02.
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
            if (DamageBar.fillAmount == 0F)
            {
                PlayerPrefs.SetInt("FullyDamage", 0);
                mainScript.Loss();
            }
        }
    }

    private void OnCollisionStay(Collision collision)
    {
    }


    // Update is called once per frame
    private void Update()
    {
        // Flipping the car records the time, righting it clears the state, and two seconds flipped
        // ends the level.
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
    }
}
