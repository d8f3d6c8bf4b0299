/*
 * Connects a volume slider, an on/off toggle, a status label and a next-track button to the
 * persistent MusicManager. Start copies the manager's current state into the controls before
 * subscribing, so those first values do not trigger the handlers. Every handler checks
 * MusicManager.Instance and does nothing when no manager exists.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MusicSettings : MonoBehaviour
{
    public Slider volumeSlider;
    public Toggle musicToggle;
    public TMP_Text musicStatusText;
    public Button nextTrackButton;
    
    void Start()
    {
        if (volumeSlider != null)
        {
            // Without a manager the slider just shows 0.5.
            volumeSlider.value = MusicManager.Instance != null ? 
                MusicManager.Instance.GetComponent<AudioSource>().volume : 0.5f;
            volumeSlider.onValueChanged.AddListener(OnVolumeChanged);
        }
        
        if (musicToggle != null)
        {
            musicToggle.isOn = MusicManager.Instance != null ? 
                MusicManager.Instance.IsMusicPlaying() : true;
            musicToggle.onValueChanged.AddListener(OnMusicToggle);
        }
        
        if (nextTrackButton != null)
        {
            nextTrackButton.onClick.AddListener(PlayNextTrack);
        }
        
        UpdateMusicStatus();
    }
    
    void OnVolumeChanged(float volume)
    {
        if (MusicManager.Instance != null)
        {
            MusicManager.Instance.SetVolume(volume);
        }
    }
    
    void OnMusicToggle(bool isOn)
    {
        if (MusicManager.Instance != null)
        {
            if (isOn)
            {
                MusicManager.Instance.PlayMusic();
            }
            else
            {
                MusicManager.Instance.PauseMusic();
            }
            
            UpdateMusicStatus();
        }
    }
    
    void PlayNextTrack()
    {
        if (MusicManager.Instance != null)
        {
            StartCoroutine(ForceNextTrack());
        }
    }
    
    System.Collections.IEnumerator ForceNextTrack()
    {
        // When nothing is playing the coroutine ends at once, so the button does nothing while
        // music is paused. The one-frame yield leaves the source stopped for MusicManager's
        // Update, which starts a track switch when its source is not playing.
        if (MusicManager.Instance != null && MusicManager.Instance.GetComponent<AudioSource>().isPlaying)
        {
            MusicManager.Instance.GetComponent<AudioSource>().Stop();
            yield return null;
            MusicManager.Instance.PlayMusic();
        }
    }
    
    void UpdateMusicStatus()
    {
        if (musicStatusText != null && MusicManager.Instance != null)
        {
            musicStatusText.text = MusicManager.Instance.IsMusicPlaying() ? 
                "Музыка: ВКЛ" : "Музыка: ВЫКЛ";
        }
    }
    
    /// <summary>
    /// The manager is flipped first and the toggle is synced afterwards; setting isOn raises
    /// onValueChanged, which calls OnMusicToggle with the state the manager already has.
    /// </summary>
    public void ToggleMusic()
    {
        if (MusicManager.Instance != null)
        {
            MusicManager.Instance.ToggleMusic();
            UpdateMusicStatus();
            
            if (musicToggle != null)
            {
                musicToggle.isOn = MusicManager.Instance.IsMusicPlaying();
            }
        }
    }
    
    public void IncreaseVolume()
    {
        if (MusicManager.Instance != null && volumeSlider != null)
        {
            // Steps by 0.1 within 0..1: 0.95 becomes 1, and 0.05 becomes 0. Setting the slider
            // value also raises OnVolumeChanged, so SetVolume runs twice with the same value.
            float newVolume = Mathf.Clamp01(volumeSlider.value + 0.1f);
            volumeSlider.value = newVolume;
            MusicManager.Instance.SetVolume(newVolume);
        }
    }
    
    public void DecreaseVolume()
    {
        if (MusicManager.Instance != null && volumeSlider != null)
        {
            float newVolume = Mathf.Clamp01(volumeSlider.value - 0.1f);
            volumeSlider.value = newVolume;
            MusicManager.Instance.SetVolume(newVolume);
        }
    }
}
