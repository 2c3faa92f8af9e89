/*
 * Keeps a single background-music object alive across scene loads and switches its AudioSource off
 * or on each frame from the musicOff preference.
 */
using UnityEngine;

public class musicController : MonoBehaviour
{
    AudioSource gvAudio;
     
	private static musicController gvMusicController = null;
	private void Awake()
	{
		if(gvMusicController != null)
		{
			// A duplicate goes with its GameObject, so its AudioSource does not play as well.
			Destroy(gameObject);
			return;
		}
		gvMusicController = this;
	}
	
	private void Start()
	{
		DontDestroyOnLoad(gameObject);
		gvAudio = GetComponent<AudioSource>();
    }
	
	private void Update()
	{
        // Only 1 disables the audio; any other value, including the 0 read for a missing key,
        // enables it.
        if (customPlayerPrefs.getInt("musicOff") == 1)
        {
            gvAudio.enabled = false;
        }
        else
        {
            gvAudio.enabled = true;
        }
	}

    public void pause()
    {
        gvAudio.Pause();
    }
    public void play()
    {
        gvAudio.Play();
    }
}
