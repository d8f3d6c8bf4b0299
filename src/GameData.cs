/*
 * Holds the game's progress in static fields shared by every scene and maps them to PlayerPrefs
 * keys. The static constructor loads the saved values on first access. SaveAllData writes them
 * back and flushes them. ClearAllData wipes PlayerPrefs and restores the defaults.
 */
using UnityEngine;

public static class GameData
{
    // Текущее количество денег
    public static int TotalClicks = 0;
    
    // Количество денег за клик
    public static int ClicksPerClick = 1;
    
    // Улучшения (7 штук, true = куплено)
    public static bool[] UpgradesBought = new bool[7];
    
    // Текущее улучшение (индекс, -1 если нет)
    public static int CurrentUpgradeIndex = -1;
    
    // Текущий спрайт кнопки (null если стандартный)
    public static Sprite CurrentButtonSprite = null;
    
    // Громкость звуков (0 - 1)
    public static float SoundVolume = 1f;

    // Ключи для PlayerPrefs
    private const string TOTAL_CLICKS_KEY = "TotalClicks";
    private const string CLICKS_PER_CLICK_KEY = "ClicksPerClick";
    /// <summary>
    /// Used as a prefix: upgrade i is stored under this text with i appended, holding 1 when bought
    /// and 0 otherwise.
    /// </summary>
    private const string UPGRADES_BOUGHT_KEY = "Upgrade_";
    private const string CURRENT_UPGRADE_KEY = "CurrentUpgrade";
    private const string SOUND_VOLUME_KEY = "SoundVolume";

    // Автоматическая загрузка при первом обращении
    static GameData()
    {
        LoadAllData();
    }

    // Загрузка всех данных
    public static void LoadAllData()
    {
        TotalClicks = PlayerPrefs.GetInt(TOTAL_CLICKS_KEY, 0);
        ClicksPerClick = PlayerPrefs.GetInt(CLICKS_PER_CLICK_KEY, 1);
        // Only the selected index is stored and loaded; CurrentButtonSprite is not read here, so
        // it keeps its in-memory value until a shop action sets it.
        CurrentUpgradeIndex = PlayerPrefs.GetInt(CURRENT_UPGRADE_KEY, -1);
        SoundVolume = PlayerPrefs.GetFloat(SOUND_VOLUME_KEY, 1f);

        // The bound of 7 matches the array created above; ShopManager indexes this array by item
        // position, so it can use at most 7 items.
        for (int i = 0; i < 7; i++)
        {
            UpgradesBought[i] = PlayerPrefs.GetInt(UPGRADES_BOUGHT_KEY + i, 0) == 1;
        }

        Debug.Log("Данные загружены!");
        Debug.Log($"Кликов: {TotalClicks}, За клик: {ClicksPerClick}, Текущее улучшение: {CurrentUpgradeIndex}");
    }

    // Сохранение всех данных
    public static void SaveAllData()
    {
        PlayerPrefs.SetInt(TOTAL_CLICKS_KEY, TotalClicks);
        PlayerPrefs.SetInt(CLICKS_PER_CLICK_KEY, ClicksPerClick);
        PlayerPrefs.SetInt(CURRENT_UPGRADE_KEY, CurrentUpgradeIndex);
        PlayerPrefs.SetFloat(SOUND_VOLUME_KEY, SoundVolume);

        for (int i = 0; i < 7; i++)
        {
            PlayerPrefs.SetInt(UPGRADES_BOUGHT_KEY + i, UpgradesBought[i] ? 1 : 0);
        }

        PlayerPrefs.Save();
        Debug.Log("Данные сохранены!");
    }

    // Сброс всех данных
    public static void ClearAllData()
    {
        // DeleteAll removes every PlayerPrefs key, not only the ones listed here; the upgrade
        // array is replaced with a fresh all-false one.
        PlayerPrefs.DeleteAll();
        TotalClicks = 0;
        ClicksPerClick = 1;
        UpgradesBought = new bool[7];
        CurrentUpgradeIndex = -1;
        CurrentButtonSprite = null;
        SoundVolume = 1f;
        Debug.Log("Все данные сброшены!");
    }
}
