/*
 * Keeps one persistent AudioSource for one-shot effects and plays the purchase clip at the volume
 * stored in GameData. Setting that volume clamps it to 0..1 and saves it at once. A serializable
 * record of an upgrade's cost, income, sprite and description is declared alongside.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    
    public AudioClip purchaseSound;
    
    private AudioSource audioSource;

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
        
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
        
        audioSource.playOnAwake = false;
        audioSource.loop = false;
    }

    public void PlayPurchaseSound()
    {
        if (purchaseSound != null && audioSource != null)
        {
            // The second argument scales only this one shot and leaves the source's own volume as
            // it is.
            audioSource.PlayOneShot(purchaseSound, GameData.SoundVolume);
        }
    }

    public void SetSoundVolume(float volume)
    {
        GameData.SoundVolume = Mathf.Clamp01(volume);
        GameData.SaveAllData();
    }
}

[System.Serializable]
public class UpgradeInfo
{
    public int cost;
    public int incomeIncrease;
    public Sprite buttonSprite;
    public string description;
}
