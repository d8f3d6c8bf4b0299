/*
 * Checks that taps and the pause, resume and quit events read and write progress in the prefs
 * file.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void TapAddsTheIncomeToSavedMoneyShowsAndSavesIt()
    {
        string prefs = Play.NewPrefs("TotalClicks=5\nClicksPerClick=3\n");
        Play.Launch(prefs);
        Assert.Equal("Деньги: 5", Play.Text("Score"));

        Play.Do("click Tap");

        Assert.Equal("Деньги: 8", Play.Text("Score"));
        Assert.Contains("TotalClicks=8", Play.Saved(prefs));
    }

    [Fact]
    public void FirstLaunchWritesTheDefaultsAndPauseAndQuitSave()
    {
        string prefs = Play.NewPrefs();
        Play.Launch(prefs);
        Assert.Contains("ClicksPerClick=1", Play.Saved(prefs));

        GameData.TotalClicks = 7;
        Play.Do("resume");
        // Resume writes nothing, so the file still holds the 0 from the first launch, while pause
        // writes 7.
        Assert.Contains("TotalClicks=0", Play.Saved(prefs));
        Play.Do("pause");
        Assert.Contains("TotalClicks=7", Play.Saved(prefs));

        GameData.TotalClicks = 9;
        Play.Do("click Exit");
        Assert.True(Engine.quitting);
        Assert.Contains("TotalClicks=9", Play.Saved(prefs));
    }
}
