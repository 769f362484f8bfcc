/*
 * Keeps one audio controller that survives scene loads. At start it restores saved music and
 * effect volumes into two audio mixer parameters, and it saves any later volume change to
 * PlayerPrefs. It also plays short one-shot clips on a shared effects source.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    public bool isTesting;
    public AudioSource backgroundLoop;
    public AudioSource soundEffects;

    public AudioClip buttonClick;
    public AudioClip buttonClick2;
    public AudioClip failure;
    public AudioClip success;
    public AudioMixerGroup gameSound;
    public AudioMixerGroup musicVolume;

    public bool showDebugLogs;


    // Statics
    private static SoundManager _instance;

    /// <summary>
    /// On first access this finds the scene's SoundManager and marks it to survive scene loads, so
    /// callers can use it before Awake has run.
    /// </summary>
    public static SoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SoundManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    /// <summary>
    /// The first instance to wake becomes the singleton. Any later instance, such as a copy in a
    /// reloaded scene, destroys its whole GameObject.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _instance)
                Destroy(this.gameObject);
        }


    }

    private void Update()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        SetDefaults();
        
    }

    void SetDefaults()
    {
        // Missing keys fall back to 1, so on a first launch both mixer parameters are set to 1.
        musicVolume.audioMixer.SetFloat("musicVolume", PlayerPrefs.GetFloat("_bgMusicVolume", 1));
        gameSound.audioMixer.SetFloat("gameSound", PlayerPrefs.GetFloat("_soundVolume", 1));
    }

    public void SetBackgroundMusicVolume(float value)
    {
        musicVolume.audioMixer.SetFloat("musicVolume",value);
        // SetDefaults reads this same key, so the saved value comes back on the next start.
        PlayerPrefs.SetFloat("_bgMusicVolume",value);
    }

    public void SetSoundVolume(float value)
    {
        gameSound.audioMixer.SetFloat("gameSound", value);
        PlayerPrefs.SetFloat("_soundVolume", value);
    }


    public void SetBackgroundMusicPitch(float value)
    {
        backgroundLoop.pitch= value;
    }

    public void PlayButtonClickSound()
    {
        if (buttonClick)
        {
            soundEffects.PlayOneShot(buttonClick);
        }
    }

    public void ButtonClickSoundInGamePlay()
    {
        if (buttonClick2)
        {
            soundEffects.PlayOneShot(buttonClick2);
        }
    }

    public void PlaySuccess()
    {
        if (success)
        {
            soundEffects.PlayOneShot(success);
        }
    }

    public void PlayFailure()
    {
        if (failure)
        {
            soundEffects.PlayOneShot(failure);
        }
    }

    
}
