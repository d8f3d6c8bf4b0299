/*
 * Drives the music and sound scripts through console commands on a fresh progress file and checks
 * the printed Play lines, the audio sources and the saved file. Time advances only through waits,
 * at 60 frames a second, so a wait of 2.5 s lands inside Track 1, which lasts 3 s.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AudioTests
{
    [Fact]
    public void MusicPlaysTheTracksInTurnAtTheVolumeFromBeforeTheFadeWithOnePlayer()
    {
        Play.Launch(Play.NewPrefs());
        MusicManager music = MusicManager.Instance;
        music.SetVolume(0.5f);

        // 150 frames: Track 1 is still playing, with its volume already below the 0.5 that was
        // set.
        Play.Do("wait 2.5");
        Assert.True(music.audioSource.isPlaying && music.audioSource.volume < 0.5f);
        Play.Do("wait 0.6");
        Assert.Equal(("Track 2", true), (music.audioSource.clip.name, music.audioSource.isPlaying));
        Play.Do("wait 7.5");

        var played = Regex.Matches(Play.Output.ToString(), @"Music: Play (Track \d), volume ([\d.]+)")
            .Select(match => match.Groups[1].Value + " at " + match.Groups[2].Value);
        Assert.Equal(new[] { "Track 1 at 1", "Track 1 at 1", "Track 2 at 0.5", "Track 3 at 0.5", "Track 1 at 0.5" }, played);

        Play.Do("click Shop", "click Back");
        Assert.Same(music, Assert.Single(Object.FindObjectsOfType<MusicManager>()));
        Assert.True(music.audioSource.isPlaying);
    }

    [Fact]
    public void SettingsSetTheMusicVolumePauseResumeAndMoveToTheNextTrack()
    {
        Play.Launch(Play.NewPrefs());
        AudioSource source = MusicManager.Instance.audioSource;
        MusicManager.Instance.SetVolume(0.7f);
        Play.Do("click Settings");
        Assert.Equal(0.7f, Play.Get<Slider>("Volume").value);

        Play.Do("slide Volume 0.3", "click VolumeUp");
        // 0.3 plus one VolumeUp gives 0.4, a step of 0.1.
        Assert.Equal(0.4f, source.volume, 0.001f);
        Play.Do("slide Volume 0.95", "click VolumeUp");
        // 0.95 plus 0.1 stops at 1.
        Assert.Equal(1f, source.volume);
        Play.Do("click VolumeDown");
        Assert.Equal(0.9f, source.volume, 0.001f);

        Play.Do("wait 2.5", "toggle MusicOn", "wait 1");
        Assert.Equal("Музыка: ВЫКЛ", Play.Text("MusicStatus"));
        Assert.Equal(("Track 2", false), (source.clip.name, source.isPlaying));
        Play.Do("click MusicButton");
        Assert.Equal("Музыка: ВКЛ", Play.Text("MusicStatus"));
        Assert.True(source.isPlaying && Play.Get<Toggle>("MusicOn").isOn);

        Play.Do("click NextTrack", "wait 1.5");
        Assert.Equal("Track 3", source.clip.name);
    }

    [Fact]
    public void EffectsVolumeIsClampedSavedUsedByTestSoundAndKeptAfterARestart()
    {
        string prefs = Play.NewPrefs();
        Play.Launch(prefs);
        Play.Do("click Settings");
        // 1.5 is clamped to 1.
        SoundManager.Instance.SetSoundVolume(1.5f);
        Assert.Equal(1f, GameData.SoundVolume);

        Play.Do("slide SoundVolume 0.4", "click TestSound");
        Assert.Contains("SoundVolume=0.4", Play.Saved(prefs));
        Assert.Contains("Sound: PlayOneShot purchase, volume 0.4", Play.Output.ToString());

        // A second launch on the same file stands for a restart of the program.
        Play.Launch(prefs);
        Play.Do("click Settings", "click TestSound");
        Assert.Contains("Sound: PlayOneShot purchase, volume 0.4", Play.Output.ToString());
    }
}
