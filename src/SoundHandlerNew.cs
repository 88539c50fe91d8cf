/*
 * Keeps the global audio state and a UI icon in step. Start applies SoundManager.Sounds to
 * AudioListener.volume and the sprite, Sound flips that state and saves it under "MyAudio", and
 * the two effect methods play only while sound is on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SoundHandlerNew : MonoBehaviour {

	[Header ("Classes")]
	public SaveLoadManager saveLoadManager;

	[Header ("Sound")]
	public Image soundImage;
    public Sprite soundEnabled;
    public Sprite soundDisabled;
    public AudioSource click;
	public AudioSource cardPlace;
	public static bool soundOn;
	
	void Start () {
		if (!SoundManager.Sounds) {
			AudioListener.volume = 0;
			SoundManager.Sounds = false;
			soundImage.sprite = soundDisabled;
		} else {
			AudioListener.volume = 1;
			SoundManager.Sounds = true;
			soundImage.sprite = soundEnabled;
		}
	}
    
    void Update()
    {
        
    }
    void OnGUI ()
	{
	}
	/// <summary>
	/// This mutes all scene audio through AudioListener.volume, not a single AudioSource.
	/// </summary>
	public void Sound ()
	{
		if (!SoundManager.Sounds) {
			PlayerPrefs .SetInt ("MyAudio",1) ;
			AudioListener.volume = 1;
			SoundManager.Sounds = true;
			soundImage.sprite = soundEnabled;
		} else {
			PlayerPrefs .SetInt ("MyAudio",0) ;
			AudioListener.volume = 0;
			SoundManager.Sounds = false;
			soundImage.sprite = soundDisabled;
		}
	}
		/// <summary>
		/// Both effect methods check the shared flag on each call, so a toggle takes effect at
		/// once.
		/// </summary>
		public void ClickSound()
		{ 
			if (SoundManager.Sounds)
				click.Play ();
		}
		public void CardPlaceSound()
		{
			if (SoundManager.Sounds)
				cardPlace.Play ();
		}
	}
