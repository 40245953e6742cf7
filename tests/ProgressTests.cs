/*
 * Exercises the persistent GameController singleton and the menus that read it. The tests cover
 * the defaults with a missing or unreadable save file, saving to and loading from a JSON file in
 * the test's own folder, and ResetAll. They also cover locked level buttons, tower unlocks from
 * pairs of scores or from rewarded videos, and the average score label. Tests set fields on
 * GameController.control directly, then let a frame run so the UI components pick the values up.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// progress, level select and the unlock screen
public class ProgressTests : SceneTest
{
    GameController control { get { return GameController.control; } }

    [Fact]
    public void NoSaveGivesDefaultsAndASecondControllerDestroysItself()
    {
        Begin();
        Assert.Same(level.gameController, control);
        // With no save file the game starts at level 0 with two charges and camera speed 1, and
        // only the first of six towers is unlocked.
        Assert.Equal(0, control.level);
        Assert.Equal(2, control.charges);
        Assert.Equal(1, control.CamSpeed);
        Assert.Equal(new[] { true, false, false, false, false, false }, gui.UnlockedTowers);

        // In a fresh scene, an extra controller made before Begin is destroyed, and the static
        // instance stays the level's own one.
        Host.NewScene();
        GameController second = Level.Make("GameController", null, typeof(GameController)).GetComponent<GameController>();
        Begin();
        Assert.True(second == null);
        Assert.True(level.gameController != null);
        Assert.Same(level.gameController, control);
    }

    [Fact]
    public void SaveFileThatIsNotJsonGivesDefaults()
    {
        // Content that cannot be parsed falls back to the same defaults instead of failing.
        File.WriteAllText(SaveFile, "not json {");
        Begin();
        Assert.Equal(2, control.charges);
        Assert.Equal(new[] { true, false, false, false, false, false }, gui.UnlockedTowers);
    }

    [Fact]
    public void LoadDataSavesAndLoadsBackWithUnlocksAndCameraSpeed()
    {
        Begin();
        control.level = 3;
        control.charges = 5;
        control.scores[0] = 80;
        control.scores[1] = 71;
        control.scores[2] = 80;
        control.scores[3] = 70;
        control.vidFourWatched = true;
        Slider slider = Level.Make("Slider", null, typeof(Slider)).GetComponent<Slider>();
        // A slider value of 2.6 gives a camera speed of 3.
        slider.value = 2.6f;
        control.cycleSpeed(slider);
        Assert.Equal(3, control.CamSpeed);
        // On its first frame LoadData writes the save file and applies the camera speed and the
        // tower unlocks.
        Level.Make("LoadData", null, typeof(LoadData));
        Frames(1);

        Assert.Contains("\"level\":3", File.ReadAllText(SaveFile));
        Assert.Equal(3, level.cameraPan.speed);
        // tower 2 averages 75.5, tower 3 exactly 75, tower 4 had its video watched
        Assert.Equal(new[] { true, true, false, true, false, false }, gui.UnlockedTowers);

        // Clearing the fields and then calling Load brings back the saved values, so the file
        // round-trips.
        control.level = 0;
        control.charges = 0;
        control.Load();
        Assert.Equal(3, control.level);
        Assert.Equal(5, control.charges);
        Assert.Equal(80f, control.scores[0]);
        Assert.True(control.vidFourWatched);
    }

    [Fact]
    public void ResetAllClearsProgressKeepsCameraSpeedAndSaves()
    {
        Begin();
        control.level = 4;
        control.charges = 0;
        control.scores[5] = 90;
        control.vidSixWatched = true;
        control.CamSpeed = 3;
        // ResetAll zeroes the level, scores and video flags, restores two charges, keeps CamSpeed
        // and writes the file at once.
        control.ResetAll();

        Assert.Equal(0, control.level);
        Assert.Equal(2, control.charges);
        Assert.All(control.scores.Take(10), s => Assert.Equal(0f, s));
        Assert.False(control.vidSixWatched);
        Assert.Equal(3, control.CamSpeed);
        string saved = File.ReadAllText(SaveFile);
        Assert.Contains("\"charges\":2", saved);
        Assert.Contains("\"camSpeed\":3", saved);
    }

    [Fact]
    public void LevelButtonsAboveTheSavedLevelAreLocked()
    {
        Begin();
        control.level = 1;
        // Level 1 equals the saved level and stays open and white, while level 2 is above it and
        // turns gray and non-interactable.
        ActivateLevel open = Level.Make("Level1", null, typeof(Button), typeof(Image), typeof(ActivateLevel)).GetComponent<ActivateLevel>();
        open.buttonLevel = 1;
        ActivateLevel locked = Level.Make("Level2", null, typeof(Button), typeof(Image), typeof(ActivateLevel)).GetComponent<ActivateLevel>();
        locked.buttonLevel = 2;
        Frames(1);

        Assert.True(open.GetComponent<Button>().interactable);
        Assert.Equal(Color.white, open.GetComponent<Image>().color);
        Assert.False(locked.GetComponent<Button>().interactable);
        Assert.Equal(Color.gray, locked.GetComponent<Image>().color);
    }

    /// <summary>
    /// Builds an unlock button for one tower number, with a Text child for its label and a Check
    /// object the component shows or hides.
    /// </summary>
    UnlockTower UnlockButton(int towerNumber)
    {
        GameObject button = Level.Make("Unlock" + towerNumber, null, typeof(Button), typeof(UnlockTower));
        Level.Make("Label", button, typeof(Text));
        UnlockTower unlock = button.GetComponent<UnlockTower>();
        unlock.towerNumber = towerNumber;
        unlock.check = Level.Make("Check", button);
        return unlock;
    }

    /// <summary>
    /// An unlocked tower shows its check, disables its button and reads "Unlocked"; a locked tower
    /// shows the opposite on all three.
    /// </summary>
    static void AssertUnlocked(UnlockTower unlock, bool unlocked)
    {
        Assert.Equal(unlocked, unlock.check.activeSelf);
        Assert.Equal(!unlocked, unlock.GetComponent<Button>().interactable);
        Assert.Equal(unlocked, unlock.GetComponentInChildren<Text>().text == "Unlocked");
    }

    [Fact]
    public void UnlockScreenShowsTowersUnlockedByScoresAboveSeventyFiveOrVideo()
    {
        Begin();
        // Tower 2 reads scores 0 and 1, which average 75.5 and unlock it; tower 3 reads scores 2
        // and 3, whose average of exactly 75 is not enough.
        control.scores[0] = 80;
        control.scores[1] = 71;
        control.scores[2] = 80;
        control.scores[3] = 70;
        control.vidSixWatched = true;
        UnlockTower two = UnlockButton(2), three = UnlockButton(3), six = UnlockButton(6);
        Frames(1);

        AssertUnlocked(two, true);
        AssertUnlocked(three, false);
        AssertUnlocked(six, true);
    }

    [Fact]
    public void AFinishedAdUnlocksAndSavesWhileSkippedFailedOrMissingAdsDoNothing()
    {
        Begin();
        UnlockTower five = UnlockButton(5);
        Frames(1);

        // With no ad loaded, pressing does nothing, and skipped or failed results also leave the
        // flag clear and write no save file.
        five.UseButton(5);
        Host.LoadAd("rewardedVideo", ShowResult.Skipped);
        five.UseButton(5);
        Host.LoadAd("rewardedVideo", ShowResult.Failed);
        five.UseButton(5);
        Assert.False(control.vidFiveWatched);
        AssertUnlocked(five, false);
        Assert.False(File.Exists(SaveFile));

        // Only a finished rewarded video sets the flag, updates the button and saves.
        Host.LoadAd("rewardedVideo", ShowResult.Finished);
        five.UseButton(5);
        Assert.True(control.vidFiveWatched);
        AssertUnlocked(five, true);
        Assert.Contains("\"watchedVidFive\":true", File.ReadAllText(SaveFile));
    }

    [Fact]
    public void AverageScoreShowsTheMeanOfTwoLevels()
    {
        Begin();
        control.scores[2] = 80;
        control.scores[3] = 90;
        GetAverageScore average = Level.Make("Average", null, typeof(Text), typeof(GetAverageScore)).GetComponent<GetAverageScore>();
        // Levels are numbered from 1, so levels 3 and 4 read scores[2] and scores[3]: (80 + 90) /
        // 2 = 85.
        average.levelA = 3;
        average.levelB = 4;
        Frames(1);
        Assert.Equal("Current Average: 85%", average.GetComponent<Text>().text);
    }
}
