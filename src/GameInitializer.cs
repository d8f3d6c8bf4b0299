/*
 * Writes the defaults on first run, reloads GameData on Awake, keeps its object across scene loads
 * and saves on pause or quit.
 */
using UnityEngine;

public class GameInitializer : MonoBehaviour
{
    void Awake()
    {
        // Проверяем, есть ли сохраненные данные
        if (!PlayerPrefs.HasKey("TotalClicks"))
        {
            Debug.Log("Первая загрузка игры, устанавливаем значения по умолчанию");
            GameData.SaveAllData();
        }
        
        // Загружаем данные
        GameData.LoadAllData();
        
        DontDestroyOnLoad(gameObject);
    }

    void OnApplicationQuit()
    {
        GameData.SaveAllData();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            GameData.SaveAllData();
        }
    }
}
