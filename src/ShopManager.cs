/*
 * Runs a shop of upgrade buttons paid for with money from GameData. Buying an item raises
 * ClicksPerClick once; after that, clicking it only selects its sprite for the main click button.
 * Every frame the shop recomputes which items are affordable and redraws their labels and colours
 * from GameData. A purchase or selection updates GameData, passes the sprite to the ClickCounter
 * found in another loaded scene, and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class ShopManager : MonoBehaviour
{
    [Serializable]
    public struct ShopItem
    {
        public Button button;
        public TMP_Text text;
        public Image itemImage;
        public int cost;
        public int increaseAmount;
        public Sprite upgradeSprite;
        public string description;
        /// <summary>
        /// Set on each redraw to whether this item is the one in CurrentUpgradeIndex.
        /// </summary>
        [HideInInspector] public bool isSelected;
    }
    
    [Header("Улучшения (7 штук)")]
    public ShopItem[] shopItems;
    
    [Header("Звуки")]
    public AudioClip purchaseSound;
    
    private AudioSource audioSource;
    private ClickCounter mainClickCounter;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
        }
        
        FindMainClickCounter();
        InitializeButtons();
        UpdateAllButtons();
    }
    
    void OnEnable()
    {
        FindMainClickCounter();
        UpdateAllButtons();
    }
    
    void FindMainClickCounter()
    {
        // Only a ClickCounter in a different scene is taken, so one in the shop's own scene is
        // skipped; if none is found, mainClickCounter keeps its previous value, which may be null.
        foreach (var counter in FindObjectsOfType<ClickCounter>())
        {
            if (counter.gameObject.scene != gameObject.scene)
            {
                mainClickCounter = counter;
                break;
            }
        }
        
        if (mainClickCounter == null)
        {
            Debug.Log("ClickCounter не найден. Убедитесь, что он есть на главной сцене.");
        }
    }
    
    void InitializeButtons()
    {
        for (int i = 0; i < shopItems.Length; i++)
        {
            // The loop variable is copied so each listener captures its own index; capturing i
            // directly would give every button the final value.
            int index = i;
            shopItems[i].button.onClick.AddListener(() => BuyUpgrade(index));
            UpdateButtonUI(index);
        }
    }
    
    void UpdateButtonUI(int index)
    {
        // Three states: bought and selected shows green, bought but not selected shows yellow, and
        // not bought shows the description, price and bonus on white.
        if (GameData.UpgradesBought[index])
        {
            if (GameData.CurrentUpgradeIndex == index)
            {
                shopItems[index].text.text = $"Выбрано\n+{shopItems[index].increaseAmount} за клик";
                shopItems[index].button.image.color = Color.green;
                shopItems[index].isSelected = true;
            }
            else
            {
                shopItems[index].text.text = "Куплено\nВыбрать?";
                shopItems[index].button.image.color = Color.yellow;
                shopItems[index].isSelected = false;
            }
        }
        else
        {
            shopItems[index].text.text = $"{shopItems[index].description}\nЦена: {shopItems[index].cost}\n+{shopItems[index].increaseAmount} за клик";
            shopItems[index].button.image.color = Color.white;
            shopItems[index].isSelected = false;
        }
    }
    
    void BuyUpgrade(int index)
    {
        if (!GameData.UpgradesBought[index])
        {
            // With 120 money and an item costing 100 that gives +2 per click, money becomes 20 and
            // ClicksPerClick rises by 2.
            if (GameData.TotalClicks >= shopItems[index].cost)
            {
                GameData.TotalClicks -= shopItems[index].cost;
                // The bonus adds to earlier bonuses and stays even when a different bought item is
                // selected later.
                GameData.ClicksPerClick += shopItems[index].increaseAmount;
                GameData.UpgradesBought[index] = true;
                GameData.CurrentUpgradeIndex = index;
                GameData.CurrentButtonSprite = shopItems[index].upgradeSprite;
                
                PlayPurchaseSound();
                ApplyUpgradeToMainButton(index);
                UpdateAllButtons();
                GameData.SaveAllData();
                
                Debug.Log($"Куплено улучшение: {shopItems[index].description}");
            }
            else
            {
                Debug.Log($"Недостаточно денег! Нужно: {shopItems[index].cost}");
            }
        }
        else
        {
            // Reselecting a bought item is free and leaves ClicksPerClick unchanged; only the
            // shown sprite changes.
            GameData.CurrentUpgradeIndex = index;
            GameData.CurrentButtonSprite = shopItems[index].upgradeSprite;
            ApplyUpgradeToMainButton(index);
            UpdateAllButtons();
            GameData.SaveAllData();
            
            Debug.Log($"Выбрано улучшение: {shopItems[index].description}");
        }
    }
    
    void PlayPurchaseSound()
    {
        if (purchaseSound != null && audioSource != null)
        {
            audioSource.PlayOneShot(purchaseSound);
        }
    }
    
    void ApplyUpgradeToMainButton(int index)
    {
        // A null sprite leaves the main button as it is, but CurrentButtonSprite is still set to
        // null below, so ClickCounter's next refresh falls back to its default sprite.
        if (mainClickCounter != null && shopItems[index].upgradeSprite != null)
        {
            mainClickCounter.UpdateButtonSprite(shopItems[index].upgradeSprite);
        }
        
        GameData.CurrentButtonSprite = shopItems[index].upgradeSprite;
    }
    
    void UpdateAllButtons()
    {
        for (int i = 0; i < shopItems.Length; i++)
        {
            if (!GameData.UpgradesBought[i])
            {
                // Unbought items the player cannot afford are greyed out and cannot be clicked;
                // bought items stay clickable so they can be selected.
                bool canAfford = GameData.TotalClicks >= shopItems[i].cost;
                shopItems[i].button.interactable = canAfford;
                shopItems[i].text.color = canAfford ? Color.white : new Color(0.5f, 0.5f, 0.5f, 0.7f);
                
                if (shopItems[i].itemImage != null)
                {
                    shopItems[i].itemImage.color = canAfford ? Color.white : new Color(0.5f, 0.5f, 0.5f, 0.3f);
                }
            }
            else
            {
                shopItems[i].button.interactable = true;
                shopItems[i].text.color = Color.white;
                
                if (shopItems[i].itemImage != null)
                {
                    shopItems[i].itemImage.color = Color.white;
                }
            }
            
            UpdateButtonUI(i);
        }
    }
    
    void Update()
    {
        // Redrawing every frame keeps affordability current as the money total changes elsewhere.
        UpdateAllButtons();
    }
}
