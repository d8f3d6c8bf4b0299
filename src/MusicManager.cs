/*
 * Plays a list of clips one after another through one persistent AudioSource, wrapping back to the
 * first clip after the last. Each clip is faded out near its end before the next one starts. Later
 * copies of the manager destroy themselves. isMusicPlaying holds the on/off choice that Update,
 * StartMusic and the fade all check, and isSwitchingTrack keeps fades from overlapping.
 */
using UnityEngine;
using System.Collections;

public class MusicManager : MonoBehaviour
{
    public static MusicManager Instance;
    
    public AudioClip[] musicTracks;
    public AudioSource audioSource;
    
    private int currentTrackIndex = 0;
    private bool isMusicPlaying = true;
    private bool isSwitchingTrack = false;
    public float fadeDuration = 1.0f;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
            if (audioSource == null)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
            }
        }
        
        // Looping is off, so a clip ends on its own and Update then moves on to the next one.
        audioSource.loop = false;
        
        StartMusic();
    }

    void Start()
    {
        StartMusic();
    }

    void Update()
    {
        // The fade starts fadeDuration before the clip ends, so it fades the clip's last part. The
        // isSwitchingTrack check stops a new fade from starting every frame while one is already
        // running.
        if (isMusicPlaying && !isSwitchingTrack && musicTracks.Length > 0 &&
            (!audioSource.isPlaying || audioSource.time >= audioSource.clip.length - fadeDuration))
        {
            PlayNextTrack();
        }
    }

    void StartMusic()
    {
        if (musicTracks.Length > 0 && audioSource != null && isMusicPlaying)
        {
            audioSource.clip = musicTracks[currentTrackIndex];
            audioSource.Play();
        }
    }

    void PlayNextTrack()
    {
        if (musicTracks.Length == 0) return;
        
        StartCoroutine(FadeToNextTrack());
    }

    IEnumerator FadeToNextTrack()
    {
        isSwitchingTrack = true;
        float startVolume = audioSource.volume;
        
        // The volume falls linearly toward zero: with fadeDuration 1 and a start volume of 0.8, it
        // is about 0.4 after half a second.
        for (float t = 0; t < fadeDuration; t += Time.deltaTime)
        {
            audioSource.volume = Mathf.Lerp(startVolume, 0, t / fadeDuration);
            yield return null;
        }
        
        audioSource.Stop();
        
        // With three tracks, index 2 wraps to 0.
        currentTrackIndex = (currentTrackIndex + 1) % musicTracks.Length;
        
        audioSource.clip = musicTracks[currentTrackIndex];
        audioSource.volume = startVolume;
        // Music paused during the fade stays paused; PlayMusic starts the next track.
        if (isMusicPlaying) audioSource.Play();
        isSwitchingTrack = false;
    }

    public void PlayMusic()
    {
        isMusicPlaying = true;
        // Nothing happens when the source is already playing, so calling this twice does not
        // restart the clip.
        if (!audioSource.isPlaying && musicTracks.Length > 0)
        {
            audioSource.Play();
        }
    }

    public void PauseMusic()
    {
        isMusicPlaying = false;
        audioSource.Pause();
    }

    public void StopMusic()
    {
        isMusicPlaying = false;
        audioSource.Stop();
    }

    public void ToggleMusic()
    {
        // The flag is flipped here, and PlayMusic or PauseMusic then sets it again to the same
        // value.
        isMusicPlaying = !isMusicPlaying;
        
        if (isMusicPlaying)
        {
            PlayMusic();
        }
        else
        {
            PauseMusic();
        }
    }

    public void SetVolume(float volume)
    {
        // The fade reads this value as its start volume and restores it afterwards, so a change
        // made before a fade survives the switch.
        audioSource.volume = Mathf.Clamp01(volume);
    }
    
    public bool IsMusicPlaying()
    {
        return isMusicPlaying;
    }
}
