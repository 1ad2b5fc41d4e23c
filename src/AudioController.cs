/*
 * Keeps one persistent audio object. Every clip under Resources/Sounds is loaded into a name-keyed
 * dictionary, a fixed pool of AudioSources plays effects, and a separate looping source with a
 * low-pass filter plays background music. Play borrows an idle pooled source, reconfigures it and
 * starts it, while the volume, pitch, filter and mute helpers act on sources found by clip name.
 * Music and sound switches come from UserPreferences.instance, which is cached at the end of
 * Awake; the methods that check it for null do nothing until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AudioController : Singleton<AudioController>
{
    [SerializeField]
    private List<AudioClip> audioClips = new List<AudioClip>();

    /// <summary>
    /// Awake reads this once to build the pool, so it caps how many effects can sound at the same
    /// time; Play returns null when every one of them is busy.
    /// </summary>
    private int maxClipsAtOnce = 25;

    private List<AudioSource> soundObjects = new List<AudioSource>();

    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    [HideInInspector]
    public AudioSource background;

    private string[] backgroundsMusicNames = new string[]
    {
        "msc_game_1",
        "msc_game_2",
        "msc_game_3"
    };

    private UserPreferences userPreferences;

    /// <summary>
    /// Returns an empty string while the music is stopped or muted, otherwise the name of its
    /// current clip.
    /// </summary>
    public string GetBackground()
    {
        if (!background.isPlaying || background.mute)
            return "";
        return background.clip.name;
    }

    private void Awake()
    {   
        // Clip names become dictionary keys, so two clips with the same name anywhere under Sounds
        // make Add throw.
        foreach (var clip in Resources.LoadAll<AudioClip>("Sounds/"))
        {
            clips.Add(clip.name, clip);
        }

        // Keeps this object, and whatever stays parented to it, alive across scene loads.
        DontDestroyOnLoad(gameObject);

        for (int i = 0; i < maxClipsAtOnce; i++)
        {
            GameObject soundObject = new GameObject("SoundObject_" + i);

            AudioSource audioSource = soundObject.AddComponent<AudioSource>();
            
            // Each pooled object also gets a SoundController, which Play configures through
            // SetMultipleScenes.
            soundObject.AddComponent<SoundController>();
            soundObject.transform.SetParent(transform);
            soundObjects.Add(audioSource);
        }

        // BACKGROUND MUSIC
        var backgroundObject = new GameObject("Background");
        background = backgroundObject.AddComponent<AudioSource>();
        background.transform.SetParent(transform);
        background.gameObject.AddComponent<AudioLowPassFilter>();
        // The filter starts disabled; SetBackgroundLowPassFilter turns it on.
        ResetBackgroundLowPassFilter();
        userPreferences = UserPreferences.instance;
    }

    /// <summary>
    /// The pool is built once in Awake, so a later change here does not add or remove sources.
    /// </summary>
    public void SetMaxClips(int count)
    {
        maxClipsAtOnce = count;
    }

    /// <summary>
    /// Returns at once if music is already playing, so repeated calls do not restart the track.
    /// </summary>
    public void PlayBackgroundMusicInLoop()
    {
        if (IsBackgroundPlaying())
        {
            return;
        }

        // "msc_game" must be among the loaded clips, because the dictionary indexer throws
        // KeyNotFoundException otherwise.
        background.clip = clips["msc_game"];
        background.loop = true;
        background.Play();
        // Starts silent and, only if music is enabled, fades up to full volume over 0.4 s.
        SetBackgroundVolume(0.0f, 0.0f);

        if (UserPreferences.instance.playerData.music)
        {
            SetBackgroundVolume(1.0f, 0.4f);
        }
    }
    
    private IEnumerator WaitForBackgroundMusicToEnd(float time, int musicIndex)
    {
        yield return new WaitForSeconds(time);
        if (++musicIndex >= backgroundsMusicNames.Length)
        {
            musicIndex = 0;
        }
    }

    /// <summary>
    /// A positive target is ignored while music is off, so a fade up cannot make music audible, but
    /// a fade to zero always goes through. With a time above zero, iTween calls
    /// BackgroundVolumeTween by name on each update, and ignoretimescale keeps the fade running
    /// while Time.timeScale is 0.
    /// </summary>
    public void SetBackgroundVolume(float targetVolume, float time)
    {   
        if (targetVolume > 0f && !userPreferences.playerData.music)
        {
            return;
        }

        float oldVolume = background.volume;
        if (time > 0.0f)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
            "from", oldVolume,
            "to", targetVolume,
            "time", time,
            "onupdate", "BackgroundVolumeTween",
			"ignoretimescale", true));
        }
        else
        {
            BackgroundVolumeTween(targetVolume);
        }
    }

    private void BackgroundVolumeTween(float volume)
    {
        background.volume = volume;
    }

    public bool IsBackgroundPlaying()
    {
        return background.isPlaying;
    }

    /// <summary>
    /// Fades the background to 1 or 0 over 0.3 s to match the saved music setting.
    /// </summary>
    public void EnableDisableMusic()
    {
        if (userPreferences == null)
            return;
        if (userPreferences.playerData.music)
        {
            SetBackgroundVolume(1, 0.3f);
        }
        else
        {
            SetBackgroundVolume(0, 0.3f);
        }
    }

    /// <summary>
    /// Mutes or unmutes every pooled effect source to match the saved sound setting; the background
    /// source is left as it is.
    /// </summary>
    public void EnableDisableAllSounds()
    {
        if (userPreferences == null)
            return;
        for (int i = 0; i < soundObjects.Count; i++)
        {
            if (!userPreferences.playerData.sound)
            {
                soundObjects[i].mute = true;
            }
            else
            {
                soundObjects[i].mute = false;
            }
        }
    }

    public void DisableAllSounds()
    {
        for (int i = 0; i < soundObjects.Count; i++)
        {
            soundObjects[i].mute = true;
        }
    }

    public void StopAllSounds()
    {
        for (int i = 0; i < soundObjects.Count; i++)
        {
            soundObjects[i].Stop();
        }
    }

    /// <summary>
    /// Returns null when preferences are not cached yet, sound is off, the name is unknown (logged
    /// as an error) or every pooled source is busy. An idle source that already holds this clip is
    /// reused first; otherwise the first idle source takes the clip and has its pitch reset to 1.
    /// The chosen source is renamed, optionally parented under obj, given the scene and loop flags,
    /// and started, and the caller gets its GameObject.
    /// </summary>
    public GameObject Play(string name, GameObject obj = null, bool multipleScenes = false, bool loop = false)
    {
		if (userPreferences == null)
			return null;

		if (!userPreferences.playerData.sound)
        {
            return null;
        }

        if (!clips.ContainsKey(name))
        {
            Debug.LogError("No SoundClip with name=" + name);
            return null;
        }

        AudioSource audioSource = Exist(name);
        AudioClip clip = clips[name];
        
        if (audioSource == null)
        {
            for (int i = 0; i < soundObjects.Count; i++)
            {
                if (!soundObjects[i].isPlaying)
                {
                    audioSource = soundObjects[i];
                    SoundController soundController = audioSource.GetComponent<SoundController>();

                    audioSource.name = name;
                    if (obj != null)
                    {
                        audioSource.transform.SetParent(obj.transform);
                    }
                    soundController.SetMultipleScenes(multipleScenes);
                    audioSource.loop = loop;
                    audioSource.clip = clip;
                    audioSource.pitch = 1.0f;
                    break;
                }
            }
        }

        // Both the reused source and the newly taken one reach this block, because neither is
        // playing yet.
        if (audioSource != null && !audioSource.isPlaying)
        {
            SoundController soundController = audioSource.GetComponent<SoundController>();
            audioSource.name = name;
            if (obj != null)
            {
                audioSource.transform.SetParent(obj.transform);
            }
            soundController.SetMultipleScenes(multipleScenes);
            audioSource.loop = loop;
            audioSource.clip = clip;
            audioSource.Play();
        }

        return audioSource != null ? audioSource.gameObject : null;
    }

    public AudioSource Exist(string name)
    {
        // Finds an idle source whose last clip has this name, so a finished effect can be replayed
        // on the same source.
        return soundObjects.Find(x => x.clip != null && !x.isPlaying && x.clip.name == name);
    }

    public bool IsPlaying(string name)
    {
        return soundObjects.Find(x => x.clip != null && x.isPlaying && x.clip.name == name) != null;
    }

    /// <summary>
    /// With time 0 the pitch jumps straight to goalLevel. Otherwise each call moves it one step
    /// toward goalLevel at |goalLevel|/time per second of unscaled time: for goalLevel 2 and time
    /// 0.5 that is 4 per second, about 0.067 per call at 60 frames per second.
    /// </summary>
    public void SetPitch(float goalLevel, float time, AudioSource audioSource)
    {
        if (audioSource == null)
        {
            return;
        }
        if (time == 0.0f)
        {
            audioSource.pitch = goalLevel;
        }
        else
        {
            if (audioSource.pitch > goalLevel)
            {
                audioSource.pitch -= Time.unscaledDeltaTime * Mathf.Abs(goalLevel) / time;
            }
            if (audioSource.pitch < goalLevel)
            {
                audioSource.pitch += Time.unscaledDeltaTime * Mathf.Abs(goalLevel) / time;
            }
        }
    }

    public AudioClip GetClip(string name)
    {
        if (!clips.ContainsKey(name))
        {
            return null;
        }

        return clips[name];
    }
    
    /// <summary>
    /// Pauses rather than stops the first pooled source holding this clip, whether or not it is
    /// playing.
    /// </summary>
    public void StopSounds(string name)
    {
        AudioSource audioSource = FindSources(name);
        if (audioSource != null)
        {
            audioSource.Pause();
        }
    }

    public void SetBackgroundLowPassFilter(float value)
    {
        var lowpass = background.gameObject.GetComponent<AudioLowPassFilter>();
        lowpass.enabled = true;
        lowpass.cutoffFrequency = value;
    }

    public void ResetBackgroundLowPassFilter()
    {
        var lowpass = background.gameObject.GetComponent<AudioLowPassFilter>();
        lowpass.enabled = false;
    }

    public void SetClipLowPassFilter(string name, float value)
    {
        AudioSource audioSource = FindSources(name);
        if (audioSource != null)
        {
            var lowpass = audioSource.gameObject.GetOrAddComponent<AudioLowPassFilter>();
            lowpass.cutoffFrequency = value;
        }
    }

    /// <summary>
    /// Matches on the clip name alone, playing or idle, and returns the first match in pool order.
    /// </summary>
    private AudioSource FindSources(string name)
    {
        return soundObjects.Find(x => x.clip != null && x.clip.name == name);
    }
    
    public void SetClipVolume(float targetVolume, float time, string clipName)
    {
        AudioSource audioSource = FindSources(clipName);
        StartCoroutine(SettingClipVolumeCoroutine(targetVolume, time, audioSource));
    }

    /// <summary>
    /// A null source ends the coroutine at once. Otherwise it moves the volume linearly toward the
    /// target on unscaled time, reaching it after about time seconds, then sets it exactly to the
    /// target. Going from 0.2 to 1.0 over 2 s adds 0.4 per second.
    /// </summary>
    IEnumerator SettingClipVolumeCoroutine(float targetVolume, float time, AudioSource audioSource)
    {
        if (audioSource == null)
        {
            yield break;
        }

        float volumeDelta = targetVolume - audioSource.volume;
		while (true)
		{
			if (volumeDelta > 0)
			{
				audioSource.volume += volumeDelta * Time.unscaledDeltaTime / time;
				if (audioSource.volume >= targetVolume)
				{
					audioSource.volume = targetVolume;
					break;
				}
			}
			else if (volumeDelta < 0)
			{
				audioSource.volume += volumeDelta * Time.unscaledDeltaTime / time;
				if (audioSource.volume <= targetVolume)
				{
					audioSource.volume = targetVolume;
					break;
				}
			}

			yield return null;
		}
	}

    public void SetBackgroundMusicSpeed(float speed, float time)
    {
    }

    /// <summary>
    /// Counts loaded clips whose name contains soundName, so a shared prefix counts all numbered
    /// variants of a sound.
    /// </summary>
    public int CalculateSoundCount(string soundName)
    {
        return clips
            .Where(item => item.Value.name.Contains(soundName))
            .Count();
    }
}
