/*
 * When the button is clicked, wipes all saved progress through GameData.ClearAllData. It then
 * reloads the active scene so that its objects start again from the defaults.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class ResetProgressButton : MonoBehaviour
{
    public Button resetButton;
    public TMP_Text scoreText;

    void Start()
    {
        if (resetButton != null)
        {
            resetButton.onClick.AddListener(ResetProgress);
        }
    }

    void ResetProgress()
    {
        GameData.ClearAllData();
        
        if (scoreText != null)
        {
            scoreText.text = "Деньги: 0";
        }
        
        Debug.Log("Прогресс сброшен!");
        
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
