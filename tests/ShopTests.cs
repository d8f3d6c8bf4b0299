/*
 * Plays the shop, the reset and the scene buttons from fresh prefs files and checks GameData, the
 * items' look and the saved file.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    [Fact]
    public void BuyingTakesTheCostRaisesTheIncomeSelectsAndSaves()
    {
        string prefs = Play.NewPrefs("TotalClicks=60\n");
        Play.Launch(prefs);
        Play.Do("click Shop");
        // 60 money is below the 200 cost of Item2.
        Assert.False(Play.Get<Button>("Item2").interactable);

        // The console drops the press on Item2; Item1 then costs 50, leaving 60 - 50 = 10, and the
        // income becomes 1 + 3 = 4.
        Play.Do("click Item2", "click Item1");

        Assert.Equal((10, 4), (GameData.TotalClicks, GameData.ClicksPerClick));
        Assert.Equal(new[] { false, true, false }, GameData.UpgradesBought.Take(3));
        Assert.Equal("Выбрано\n+3 за клик", Play.Text("Item1"));
        Assert.Equal(Color.green, Play.Get<Button>("Item1").image.color);
        Assert.True(Play.Get<Button>("Item1").interactable);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.7f), Play.Get<TMPro.TMP_Text>("Item2").color);
        Assert.Contains("ShopManager: PlayOneShot purchase, volume 1", Play.Output.ToString());
        Assert.DoesNotContain("Недостаточно денег", Play.Output.ToString());
        Assert.Contains("Upgrade_1=1", Play.Saved(prefs));
        Assert.Contains("TotalClicks=10", Play.Saved(prefs));
    }

    [Fact]
    public void BuyingWithTooLittleMoneyChangesNothing()
    {
        Play.Launch(Play.NewPrefs("TotalClicks=5\n"));
        Play.Do("click Shop");

        // Invoking onClick directly bypasses the console's interactable check, so this tests the
        // shop's own money check.
        Play.Get<Button>("Item0").onClick.Invoke();

        Assert.Equal((5, 1, -1), (GameData.TotalClicks, GameData.ClicksPerClick, GameData.CurrentUpgradeIndex));
        Assert.DoesNotContain(true, GameData.UpgradesBought);
    }

    [Fact]
    public void ChoosingABoughtItemIsFreeAndTheTapButtonShowsTheChosenSprite()
    {
        Play.Launch(Play.NewPrefs("TotalClicks=60\n"));
        Image tap = Play.Get<Button>("Tap").image;
        Assert.Equal(("default", Color.white), (tap.sprite.name, tap.color));

        // 60 - 10 - 50 = 0 and 1 + 1 + 3 = 5; choosing Item0 again charges nothing.
        Play.Do("click Shop", "click Item0", "click Item1", "click Item0");

        Assert.Equal((0, 5), (GameData.TotalClicks, GameData.ClicksPerClick));
        Assert.Equal(Color.green, Play.Get<Button>("Item0").image.color);
        Assert.Equal("Куплено\nВыбрать?", Play.Text("Item1"));
        Assert.Equal(Color.yellow, Play.Get<Button>("Item1").image.color);

        Play.Do("click Back", "click Tap");
        tap = Play.Get<Button>("Tap").image;
        Assert.Equal(("upgrade0", Color.white), (tap.sprite.name, tap.color));
        // One tap at an income of 5, from 0.
        Assert.Equal("Деньги: 5", Play.Text("Score"));
    }

    [Fact]
    public void ResetWipesProgressAndReloadsTheScene()
    {
        string prefs = Play.NewPrefs("TotalClicks=60\nClicksPerClick=2\nUpgrade_0=1\nCurrentUpgrade=0\n");
        Play.Launch(prefs);
        Scene before = SceneManager.GetActiveScene();

        Play.Do("click Reset");

        Assert.Equal("Деньги: 0", Play.Text("Score"));
        Assert.NotEqual(before, SceneManager.GetActiveScene());
        Play.Launch(prefs);
        Assert.Equal((0, 1, -1), (GameData.TotalClicks, GameData.ClicksPerClick, GameData.CurrentUpgradeIndex));
        Assert.DoesNotContain(true, GameData.UpgradesBought);
    }

    [Fact]
    public void SceneButtonsSaveThenLoadAndSettingsBackWaitsATenthOfASecond()
    {
        string prefs = Play.NewPrefs();
        Play.Launch(prefs);
        GameData.TotalClicks = 3;
        Play.Do("click Shop");
        Assert.Equal("Shop", SceneManager.GetActiveScene().name);
        Assert.Contains("TotalClicks=3", Play.Saved(prefs));

        Play.Do("click Back", "click Settings");
        Assert.Equal("Settings", SceneManager.GetActiveScene().name);

        GameData.TotalClicks = 4;
        // The press frame plus 3 waiting frames is about 0.067 s, still short of the delay; the
        // next 6 frames pass it.
        Play.Do("click Back", "wait 0.05");
        Assert.Contains("TotalClicks=4", Play.Saved(prefs));
        Assert.Equal("Settings", SceneManager.GetActiveScene().name);
        Play.Do("wait 0.1");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }
}
