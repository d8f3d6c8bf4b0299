/*
 * Saves GameData and then switches scenes, either at once or after a 0.1 second wait run as a
 * coroutine on this object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public void LoadScene(string sceneName)
    {
        GameData.SaveAllData();
        SceneManager.LoadScene(sceneName);
    }
    
    public void LoadSceneWithSave(string sceneName)
    {
        GameData.SaveAllData();
        StartCoroutine(LoadSceneDelayed(sceneName, 0.1f));
    }
    
    IEnumerator LoadSceneDelayed(string sceneName, float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(sceneName);
    }
}
