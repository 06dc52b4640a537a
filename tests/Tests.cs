/*
 * Drives whole levels through the example host's Begin, Step and Status and checks the printed
 * status text. Each test starts its level with Begin, which rebuilds the scene, and then feeds
 * lines as a player would. Because the engine's state is static, everything a test depends on must
 * be reset before it runs, either by Begin or by the constructor. The local Step also asserts that
 * the host is still inside the driving levels before it reads the status.
 */
using UnityEngine;
using static UnitySampleAssets.CrossPlatformInput.CrossPlatformInputManager;
using Xunit;

// One class: the engine's state is static, so the tests never run in parallel.
public class Tests
{
    public Tests()
    {
        // Begin clears only the scene and the Invokes, so without this the scores and unlocked
        // levels stored by an earlier test would carry over.
        PlayerPrefs.DeleteAll();
    }

    // A line as the example runs it, then the state it prints.
    private static string Step(string line)
    {
        Assert.True(Example.Step(line));
        return Example.Status();
    }

    [Fact]
    public void LevelStartKeepsTheChosenTruckAndTrailerAndWaitsForTheObjective()
    {
        Example.Begin("5", "Truck2", "Trailer2", "trailer_look");
        // Forty frames pass at time x0, so nothing advances until hideObjective sets the scale
        // back to 1.
        Assert.Contains("time x0, truck Truck2, camera on Trailer2, shown: Objective", Step("wait 10"));
        Assert.Null(GameObject.Find("Trailer1"));
        Assert.Contains("time x1", Step("hideObjective"));
    }

    [Fact]
    public void FlightLevelShowsItsHelpForTwoSecondsThenThePlaneControls()
    {
        Example.Begin("7", "Truck1", "Trailer1", "flight");
        Step("hideObjective");
        // Each one-second wait is four frames at scale 1: Help is shown after the first and
        // replaced by PlaneControls after the second.
        Assert.Contains("shown: GameControls PauseButton Help,", Step("wait 1"));
        Assert.Contains("shown: GameControls PauseButton PlaneControls,", Step("wait 1"));
    }

    [Fact]
    public void PauseFreezesTimeAndResumeRestartsIt()
    {
        Example.Begin("4");
        Step("hideObjective");
        Assert.Matches("x0.*PauseButton PauseDialog,", Step("PauseGame"));
        Assert.Matches("x1.*PauseButton,", Step("ResumeGame"));
    }

    [Fact]
    public void ButtonsLoadTheirLevels()
    {
        Example.Begin("6");
        Step("hideObjective");
        VirtualAxes.Add("Vertical");
        // The button reloads level 6 and Step rebuilds it, so the Objective is shown again and the
        // registered axis has been removed.
        Assert.Matches("level 6.*Objective", Step("RestartGame"));
        Assert.Empty(VirtualAxes);
        VirtualAxes.Add("Vertical");
        Assert.StartsWith("level 7,", Step("NextButton"));
        Assert.Empty(VirtualAxes);
        VirtualAxes.Add("Vertical");
        // The main menu is level 1, which Build rejects, so Step returns false.
        Assert.False(Example.Step("MainMenuButton"));
        Assert.Empty(VirtualAxes);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void ParkingTheChassisWins()
    {
        Example.Begin("5");
        Step("hideObjective");
        Step("wait 3");
        Assert.Contains("shown: GameControls PauseButton,", Step("park Cabin"));
        // Parking the Cabin changes nothing, but the Chassis ends level 5 after 3 seconds with a
        // score of 1000 and sets levels to 3.
        Assert.Matches("x0.*: PauseButton GameOverDialog NextButton, over: 3 Sec 1000 , levels 3", Step("park Chassis"));
    }

    [Fact]
    public void WinsAddToTheScoreUnlockTheNextLevelNeverLowerItAndTheLastHasNoNext()
    {
        Example.Begin("6");
        // Level 6 sets levels to 4; winning level 5 afterwards adds 1000 to the score but leaves
        // levels at 4, and level 13 shows no NextButton.
        Assert.EndsWith("NextButton, over: 0 Sec 1000 , levels 4", Step("park Chassis"));
        Example.Begin("5");
        Assert.EndsWith("NextButton, over: 0 Sec 2000 , levels 4", Step("park Chassis"));
        Example.Begin("13");
        Assert.EndsWith("GameOverDialog, over: 0 Sec 3000 , levels 11", Step("park Chassis"));
    }

    [Theory]
    [InlineData("6", 40)]
    [InlineData("5", 150)]
    public void TimeRunsOutAtTheLevelsOwnTimeAndNotWhilePaused(string level, int seconds)
    {
        Example.Begin(level);
        Step("hideObjective");
        Step("PauseGame");
        // While paused, 200 seconds of frames advance nothing, so the timer counts only from the
        // resume: 40 seconds on level 6 and 150 on level 5.
        Step("wait 200");
        Step("ResumeGame");
        Assert.DoesNotContain("GameOverDialog", Step($"wait {seconds - 1}"));
        Assert.Contains($"shown: PauseButton GameOverDialog, over: {seconds} Sec 0 TIMES-UP", Step("wait 1"));
    }

    [Fact]
    public void CrashEndsTheLevelAndPauseIsIgnoredAfterIt()
    {
        Example.Begin("4");
        Step("hideObjective");
        // Message ID 3 ends the level with the car-crashed image, and the later PauseGame no
        // longer opens the pause dialog.
        Assert.Matches("x0.*: PauseButton GameOverDialog, over: 0 Sec 0 car-crashed", Step("GameOverMessage 3"));
        Assert.DoesNotContain("PauseDialog", Step("PauseGame"));
    }
}
