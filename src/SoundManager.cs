/*
 * Central audio playback and on/off switches over four sources: music, general effects, effects
 * with a caller-set volume, and effects that cut off their own previous clip. Awake builds
 * AudioDic from ListAudio; every play method looks clips up there, so an unregistered type throws
 * KeyNotFoundException. The isSoundOn and isMusicOn setters change source volumes as a side
 * effect, while the Change and Set methods also write the volume into GameManager.dataSave and
 * save it. Sound on means volume 1 and music on means 0.5.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    public AudioSource AS_MUSIC;                // Variable AS_MUSIC is music AudioSource
    public AudioSource AS_SOUND;                // AS_SOUND is sound effect 
    public AudioSource AS_SOUND_VOLUME;         // AS_SOUND_VOLUME is sound effect 
    public AudioSource AS_SOUND_ONLY;

    public static SoundManager instance;

    /// <summary>
    /// Index 0 is the off icon and 1 the on icon; the Change methods return the one matching the
    /// new state.
    /// </summary>
    public Sprite[] soundSprites;
    public Sprite[] musicSprites;

    /// <summary>
    /// Backing fields for the properties below; assigning them directly skips the volume changes.
    /// </summary>
    public bool _isSoundOn = false;
    public bool _isMusicOn = false;

    /// <summary>
    /// Toggles and saves; the isSoundOn setter also sets the other two effect sources, so all three
    /// follow AS_SOUND.
    /// </summary>
    public Sprite ChangeSoundStatus()
    {
        if (isSoundOn)
        {
            isSoundOn = false;
            AS_SOUND.volume = 0f;
            // Persists 0 or 1, which PlaySoundSelf later checks to mute the caller's source.
            GameManager.dataSave.soundVolume = AS_SOUND.volume;
            GameManager.SaveData();
            return soundSprites[0];
        }
        else
        {
            AS_SOUND.volume = 1f;
            isSoundOn = true;
            GameManager.dataSave.soundVolume = AS_SOUND.volume;
            GameManager.SaveData();
            return soundSprites[1];
        }
    }

    public Sprite ChangeMusicStatus()
    {
        if (isMusicOn)
        {
            isMusicOn = false;
            AS_MUSIC.volume = 0f;
            GameManager.dataSave.musicVolume = AS_MUSIC.volume;
            GameManager.SaveData();
            return musicSprites[0];
        }
        else
        {
            isMusicOn = true;
            AS_MUSIC.volume = 0.5f;
            GameManager.dataSave.musicVolume = AS_MUSIC.volume;
            GameManager.SaveData();
            return musicSprites[1];
        }
    }

    /// <summary>
    /// Sets an explicit state instead of toggling, and saves even when the state is unchanged.
    /// </summary>
    public void SetSoundStatus(bool isOn)
    {
        if (!isOn)
        {
            isSoundOn = false;
            AS_SOUND.volume = 0f;
            AS_SOUND_VOLUME.volume = 0f;
            AS_SOUND_ONLY.volume = 0f;
            GameManager.dataSave.soundVolume = AS_SOUND.volume;
            GameManager.SaveData();
        }
        else
        {
            AS_SOUND.volume = 1f;
            AS_SOUND_VOLUME.volume = 1f;
            AS_SOUND_ONLY.volume = 1f;
            isSoundOn = true;
            GameManager.dataSave.soundVolume = AS_SOUND.volume;
            GameManager.SaveData();
        }
    }

    public void SetMusicStatus(bool isOn)
    {
        if (!isOn)
        {
            isMusicOn = false;
            AS_MUSIC.volume = 0f;
            GameManager.dataSave.musicVolume = AS_MUSIC.volume;
            GameManager.SaveData();
        }
        else
        {
            isMusicOn = true;
            AS_MUSIC.volume = 0.5f;
            GameManager.dataSave.musicVolume = AS_MUSIC.volume;
            GameManager.SaveData();
        }
    }

    [System.Serializable]
    public struct AudioStruct
    {
        public AudioClipType type;
        public AudioClip clip;
    }
    public AudioStruct[] ListAudio;
    public Dictionary<AudioClipType, AudioClip> AudioDic;



    // Use this for initialization
    void Awake()
    {
        instance = this;
        AudioDic = new Dictionary<AudioClipType, AudioClip>();
        foreach (AudioStruct a in ListAudio)
        {
            // If ListAudio repeats a type, the first clip wins and later ones are ignored.
            if (!AudioDic.ContainsKey(a.type))
            {
                AudioDic.Add(a.type, a.clip);
            }
        }
    }

    void Start()
    {
    }

    public bool isSoundOn
    {
        get
        {
            return _isSoundOn;
        }
        set
        {
            _isSoundOn = value;
            if (!value)
            {
                AS_SOUND.volume = 0f; // turn off sound
                AS_SOUND_VOLUME.volume = 0f;
                AS_SOUND_ONLY.volume = 0f;
            }
            else
            {
                AS_SOUND_ONLY.volume = 1f;
                AS_SOUND.volume = 1f; // turn on sound
                AS_SOUND_VOLUME.volume = 1f;
            }
        }
    }

    public bool isMusicOn
    {
        get
        {
            return _isMusicOn;
        }
        set
        {
            _isMusicOn = value;
            if (!value)
            {
                AS_MUSIC.volume = 0f; // turn off music
            }
            else
            {
                AS_MUSIC.volume = 0.5f;
            }
        }
    }

    public void PlaySound(AudioClipType type)
    {
        // Reset on each call; the clip plays at 0.9 of the source's current volume, so nothing is
        // heard while sound is off.
        AS_SOUND.maxDistance = 0.1f;
        AS_SOUND.PlayOneShot(AudioDic[type], 0.9f);
    }

    public void PlaySoundSelf(AudioSource AS, AudioClipType type, float volume = 1f)
    {
        // Gates on the saved soundVolume rather than isSoundOn, and changes the caller's own
        // source.
        if (GameManager.dataSave.soundVolume == 0f)
        {
            AS.volume = 0f;
        }
        else
        {
            AS.volume = volume;
        }

        // Stopping first cuts anything already playing on that source before the new clip starts.
        AS.Stop();
        AS.PlayOneShot(AudioDic[type]);
    }

    public void PlaySoundOnly(AudioClipType type)
    {
        // Each call interrupts the clip started by the previous call on this source.
        AS_SOUND_ONLY.Stop();
        AS_SOUND_ONLY.PlayOneShot(AudioDic[type]);
    }

    public void PlaySoundVolume(AudioClipType type, float volume)
    {
        // This volume stays on the source for later plays; while sound is off it stays 0.
        AS_SOUND_VOLUME.volume = isSoundOn ? volume : 0f;
        AS_SOUND_VOLUME.PlayOneShot(AudioDic[type]);
    }

    public void PlayMusic(AudioClipType type)
    {
        // Setting the clip and calling Play restarts music from the start even when the same clip
        // is already playing.
        AS_MUSIC.clip = AudioDic[type];
        AS_MUSIC.Play();
    }

    public AudioClip GetMusicClip(AudioClipType type)
    {
        return AudioDic[type];
    }

    public void StopMusic()
    {
        AS_MUSIC.Stop();
    }

    public void StopSound()
    {
        AS_SOUND.Stop();
        AS_SOUND_VOLUME.Stop();
        AS_SOUND_ONLY.Stop();

    }

}
