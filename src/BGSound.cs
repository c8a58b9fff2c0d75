/*
 * Keeps one background music player alive across scenes and sets its clip and play state from the
 * SoundON preference. Awake keeps the first instance and destroys later copies. Start adds an
 * AudioSource if none exists. Each scene load picks sound1 for menu scenes or sound2 otherwise,
 * and restarts playback only when the clip group changes.
 */
using UnityEngine;

public class BGSound : MonoBehaviour {

	public static BGSound instance ;
	public AudioClip sound1;
	public AudioClip sound2;
	private int clipIndex ;
	private int newClipIndex ;
	void Awake() 
	{
		// A copy arriving with a new scene destroys itself so the music isn't doubled, and the
		// return keeps it from replacing instance.
		if(instance!=null && instance!=this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
		}
		DontDestroyOnLoad(transform.gameObject);
	}

	void Start () 
	{ 
		if(GetComponent<AudioSource>() == null)
		{
			gameObject.AddComponent<AudioSource>();
			GetComponent<AudioSource>().clip = sound1;
			GetComponent<AudioSource>().Stop();
		}
		
		if(PlayerPrefs.GetInt("SoundON") == 0)
		{
			GetComponent<AudioSource>().Stop();
		}
		else if(PlayerPrefs.GetInt("SoundON")!= 0) 
		{
			GetComponent<AudioSource>().Play();
		}
	}

	void OnLevelWasLoaded(int level)
	{
		if(Application.loadedLevelName == "Scene7Setting")
		{
			if(PlayerPrefs.GetInt("SoundON") == 0)
			{
				GetComponent<AudioSource>().Stop();
			}
			else if(PlayerPrefs.GetInt("SoundON")!= 0 && !GetComponent<AudioSource>().isPlaying) 
			{
				GetComponent<AudioSource>().Play();
			}
		}
		
		
		// Menu scenes use sound1, every other scene uses sound2; newClipIndex is 0 or 1 to match.
		if(Application.loadedLevelName == "Scene2Main"
		   || Application.loadedLevelName == "Scene3Level"
		   || Application.loadedLevelName == "Scene4CarShop" 
		   || Application.loadedLevelName == "Scene5FreeVD" 
		   || Application.loadedLevelName == "Scene6Buy" 
		   || Application.loadedLevelName == "Scene7Setting" )
		{
            newClipIndex = 0;
			GetComponent<AudioSource>().clip = sound1;
		}
		else
		{
            newClipIndex = 1;
			GetComponent<AudioSource>().clip = sound2;
		}
		// clipIndex starts at 0, so the first non-menu scene counts as a change; Play is called
		// only on a switch between the two groups.
		if ( clipIndex != newClipIndex) 
		{
			if(PlayerPrefs.GetInt("SoundON") != 0)
			{
				GetComponent<AudioSource>().Play();
			}
			clipIndex = newClipIndex;
		}
		// Sound off always wins and stops anything the steps above started.
		if (PlayerPrefs.GetInt("SoundON") == 0) 
		{
			GetComponent<AudioSource>().Stop();
		}
	}


}
