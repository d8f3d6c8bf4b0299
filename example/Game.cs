// The console start: it does Unity's part for the game's scripts, on the stand-in in stubs/. It builds
// the three scenes from code, with the values an inspector would give them, runs the frames and turns
// typed lines into a player's presses.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// The sprite, clips and the three per-item tables are shared by every scene build; BuildShop
    /// reads index i of upgradeSprites, costs, increases and descriptions together, so all four
    /// need seven entries in the same order.
    /// </summary>
    static readonly Sprite defaultSprite = new Sprite("default");
    static readonly Sprite[] upgradeSprites = Enumerable.Range(0, 7).Select(i => new Sprite("upgrade" + i)).ToArray();
    static readonly AudioClip purchase = new AudioClip("purchase", 1f);
    static readonly AudioClip[] tracks = { new AudioClip("Track 1", 3f), new AudioClip("Track 2", 4f), new AudioClip("Track 3", 3f) };
    /// <summary>
    /// Index i pairs a price with the income it adds: Item1 costs 50 and adds 3 per tap, as the
    /// shop tests expect.
    /// </summary>
    static readonly int[] costs = { 10, 50, 200, 1000, 5000, 20000, 100000 };
    static readonly int[] increases = { 1, 3, 10, 30, 100, 300, 1000 };
    static readonly string[] descriptions = { "Бронзовая кнопка", "Серебряная кнопка", "Золотая кнопка", "Изумрудная кнопка", "Рубиновая кнопка", "Алмазная кнопка", "Звёздная кнопка" };

    static void Main()
    {
        // Interpolated numbers, such as the slider values printed by Show, then use a dot whatever
        // the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The Russian label texts only print readably with UTF-8 output.
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // Start runs the first frame before any input; in the loop that follows, end of input
        // (ReadLine giving null) becomes "quit", which sets Engine.quitting so the loop ends.
        Start();
        while (!Engine.quitting) Do(Console.ReadLine() ?? "quit");
    }

    /// <summary>Tells the scene manager how the scenes are built, loads "Main" and runs one frame.</summary>
    public static void Start()
    {
        // Every builder has to be registered before the first LoadScene, which looks the scene
        // name up in this dictionary.
        SceneManager.builders["Main"] = BuildMain;
        SceneManager.builders["Shop"] = BuildShop;
        SceneManager.builders["Settings"] = BuildSettings;
        SceneManager.LoadScene("Main");
        // This first frame sends Start to the new components before the first command is read.
        Engine.Frame();
    }

    /// <summary>One typed line, a player's action, then one frame.</summary>
    public static void Do(string line)
    {
        // Repeated spaces are dropped, so "slide  Volume 0.3" still gives the three words slide,
        // Volume and 0.3.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = words.Length > 1 ? words[1] : "";
        // A blank line gives null here, which falls through to the help text.
        switch (words.FirstOrDefault())
        {
            case "click":
                Button button = Find<Button>(name);
                // A press on a button that is not interactable is dropped here: with 60 money,
                // "click Item2" on a 200-cost item does nothing.
                if (button != null && button.interactable) button.onClick.Invoke();
                break;
            case "slide":
                Slider slider = Find<Slider>(name);
                // The Slider setter clamps to 0..1 and fires onValueChanged only when the clamped
                // value differs from the current one.
                if (slider != null) slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "toggle":
                Toggle toggle = Find<Toggle>(name);
                // Flipping through isOn fires the toggle's onValueChanged listeners.
                if (toggle != null) toggle.isOn = !toggle.isOn;
                break;
            // The number of frames is seconds divided by the fixed 1/60 step, rounded: "wait 2.5"
            // is 150 frames, 149 here plus the one after the switch, and "wait 0.05" is 3.
            case "wait":
                // The last of these frames is the one that follows every line.
                for (int frames = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) / Time.deltaTime); frames > 1; frames--) Engine.Frame();
                break;
            case "pause":
            case "resume":
                // One message covers both commands: true for pause, false for resume, sent to
                // every live component.
                Engine.SendAll("OnApplicationPause", words[0] == "pause");
                break;
            case "show":
                Show();
                break;
            case "quit":
                // The frame after the switch still runs after Quit; the main loop ends only once
                // that line is done.
                Application.Quit();
                break;
            default:
                Console.WriteLine("commands: click NAME, slide NAME VALUE, toggle NAME, wait SECONDS, pause, resume, show, quit");
                break;
        }
        // Every line, even an unknown command, advances time by one frame.
        Engine.Frame();
    }

    /// <summary>
    /// Components take their object's name, so the lookup returns the first component of type T on
    /// an object with that name, in creation order. An object can hold a Button and a TMP_Text
    /// under one name (Item0), and the type tells them apart. When nothing matches, it prints a
    /// message and returns null.
    /// </summary>
    static T Find<T>(string name) where T : Component
    {
        T found = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(component => component.name == name);
        if (found == null) Console.WriteLine($"unknown {typeof(T).Name.ToLowerInvariant()}: {name}");
        return found;
    }

    /// <summary>
    /// Prints each kind in creation order, replacing line breaks in texts with " | "; only sources
    /// that are playing are listed.
    /// </summary>
    static void Show()
    {
        foreach (TMP_Text text in UnityEngine.Object.FindObjectsOfType<TMP_Text>())
            Console.WriteLine($"{text.name}: \"{text.text.Replace("\n", " | ")}\" {text.color}");
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
            Console.WriteLine($"[{button.name}] {(button.interactable ? "" : "not ")}interactable, {button.image.color}, sprite {button.image.sprite?.name ?? "none"}");
        foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
            Console.WriteLine($"{slider.name} slider: {slider.value:0.##}");
        foreach (Toggle toggle in UnityEngine.Object.FindObjectsOfType<Toggle>())
            Console.WriteLine($"{toggle.name} toggle: {(toggle.isOn ? "on" : "off")}");
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(source => source.isPlaying))
            Console.WriteLine($"{source.name} playing {source.clip.name}, volume {source.volume:0.##}");
    }

    /// <summary>
    /// The Image goes on first so that button.image, a GetComponent&lt;Image&gt;, finds it.
    /// </summary>
    static Button MakeButton(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.AddComponent<Image>();
        return gameObject.AddComponent<Button>();
    }

    /// <summary>A button whose press goes to a SceneLoader on it, as a scene's OnClick would.</summary>
    static void MakeSceneButton(string name, string sceneName, bool withSave = false)
    {
        Button button = MakeButton(name);
        // The loader sits on the button's own object; withSave is read at press time to choose
        // LoadSceneWithSave or LoadScene.
        SceneLoader loader = button.gameObject.AddComponent<SceneLoader>();
        button.onClick.AddListener(() =>
        {
            if (withSave) loader.LoadSceneWithSave(sceneName);
            else loader.LoadScene(sceneName);
        });
    }

    static void BuildMain()
    {
        // Made first, so Awaken sends Awake to GameInitializer before any other component of the
        // scene.
        new GameObject("GameInitializer").AddComponent<GameInitializer>();
        // One text is shared by the click counter and the reset button.
        TMP_Text score = new GameObject("Score").AddComponent<TMP_Text>();

        Button tap = MakeButton("Tap");
        tap.image.sprite = defaultSprite;
        ClickCounter counter = tap.gameObject.AddComponent<ClickCounter>();
        counter.scoreText = score;
        counter.defaultButtonSprite = defaultSprite;
        tap.onClick.AddListener(counter.AddNumber);

        Button reset = MakeButton("Reset");
        ResetProgressButton resetter = reset.gameObject.AddComponent<ResetProgressButton>();
        resetter.resetButton = reset;
        resetter.scoreText = score;

        Button exit = MakeButton("Exit");
        exit.onClick.AddListener(exit.gameObject.AddComponent<ExitBut>().Exit);
        MakeSceneButton("Shop", "Shop");
        MakeSceneButton("Settings", "Settings");

        // These objects are made again on each load of Main, for example after Back from the shop.
        new GameObject("Music").AddComponent<MusicManager>().musicTracks = tracks;
        new GameObject("Sound").AddComponent<SoundManager>().purchaseSound = purchase;
    }

    static void BuildShop()
    {
        ShopManager shop = new GameObject("ShopManager").AddComponent<ShopManager>();
        shop.purchaseSound = purchase;
        // Item i is a Button and a TMP_Text on one object named "Item"+i, plus a separate icon
        // object; for i = 1 that is cost 50, increase 3 and sprite upgrade1.
        shop.shopItems = new ShopManager.ShopItem[7];
        for (int i = 0; i < 7; i++)
        {
            Button button = MakeButton("Item" + i);
            Image icon = new GameObject("Item" + i + "Icon").AddComponent<Image>();
            icon.sprite = upgradeSprites[i];
            shop.shopItems[i] = new ShopManager.ShopItem
            {
                button = button,
                text = button.gameObject.AddComponent<TMP_Text>(),
                itemImage = icon,
                cost = costs[i],
                increaseAmount = increases[i],
                upgradeSprite = upgradeSprites[i],
                description = descriptions[i],
            };
        }
        MakeSceneButton("Back", "Main");
    }

    static void BuildSettings()
    {
        MusicSettings settings = new GameObject("MusicSettings").AddComponent<MusicSettings>();
        settings.volumeSlider = new GameObject("Volume").AddComponent<Slider>();
        settings.musicToggle = new GameObject("MusicOn").AddComponent<Toggle>();
        settings.musicStatusText = new GameObject("MusicStatus").AddComponent<TMP_Text>();
        settings.nextTrackButton = MakeButton("NextTrack");
        MakeButton("VolumeUp").onClick.AddListener(settings.IncreaseVolume);
        MakeButton("VolumeDown").onClick.AddListener(settings.DecreaseVolume);
        MakeButton("MusicButton").onClick.AddListener(settings.ToggleMusic);

        Slider soundVolume = new GameObject("SoundVolume").AddComponent<Slider>();
        // The slider starts at 0, so this change would fire onValueChanged, but it happens before
        // the listener is added, so nothing calls SoundManager during the build.
        soundVolume.value = 1f;
        // SoundManager.Instance is read at each change, not when the scene is built.
        soundVolume.onValueChanged.AddListener(volume => SoundManager.Instance.SetSoundVolume(volume));
        MakeButton("TestSound").onClick.AddListener(() => SoundManager.Instance.PlayPurchaseSound());
        // Only this Back saves before loading; the other scene buttons use plain LoadScene.
        MakeSceneButton("Back", "Main", withSave: true);
    }
}
