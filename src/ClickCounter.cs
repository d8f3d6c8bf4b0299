/*
 * Shows the shared money total from GameData on a text label and adds ClicksPerClick to it on each
 * AddNumber call. It also sets the click button's sprite and tint from the selected upgrade, or
 * from the inspector defaults when none is selected. Start fills in a missing Button and Image
 * before the first refresh. Every click, pause and quit writes GameData to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ClickCounter : MonoBehaviour
{
    public TMP_Text scoreText;
    public Button clickButton;
    public Image buttonImage;
    public Sprite defaultButtonSprite;
    public Color defaultButtonColor = Color.white;

    void Start()
    {
        // The Image lookup below needs clickButton, so the Button fallback has to run first.
        if (clickButton == null)
        {
            clickButton = GetComponent<Button>();
        }

        if (buttonImage == null && clickButton != null)
        {
            buttonImage = clickButton.GetComponent<Image>();
        }

        UpdateScoreText();
        ApplyButtonAppearance();
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so on the first enable buttonImage may still be unset and
        // the appearance step does nothing; scoreText must be assigned, since UpdateScoreText uses
        // it without a check.
        UpdateScoreText();
        ApplyButtonAppearance();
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

    // Основная функция клика
    public void AddNumber()
    {
        // With the default of 1 per click, a total of 10 becomes 11, and the new total is saved
        // straight away.
        GameData.TotalClicks += GameData.ClicksPerClick;
        UpdateScoreText();
        GameData.SaveAllData();
    }

    private void UpdateScoreText()
    {
        scoreText.text = "Деньги: " + GameData.TotalClicks;
    }

    private void ApplyButtonAppearance()
    {
        if (buttonImage != null)
        {
            // Если есть куплено улучшение, показываем его спрайт
            if (GameData.CurrentButtonSprite != null)
            {
                buttonImage.sprite = GameData.CurrentButtonSprite;
                buttonImage.color = Color.white;
            }
            // Иначе показываем стандартный спрайт (если задан)
            else if (defaultButtonSprite != null)
            {
                buttonImage.sprite = defaultButtonSprite;
                buttonImage.color = defaultButtonColor;
            }
        }
    }

    public void UpdateButtonSprite(Sprite newSprite)
    {
        if (buttonImage != null && newSprite != null)
        {
            buttonImage.sprite = newSprite;
            buttonImage.color = Color.white;
        }
    }
}
