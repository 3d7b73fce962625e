using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests
{
    /// <summary>
    /// Reads the world position of the object found by that name; the tests compare these positions
    /// with each other or with fixed values.
    /// </summary>
    static Vector3 Position(string name) => Play.Get<Transform>(name).position;

    [Fact]
    public void TapPlaysTheLevelWithProgressTrailAndSteering()
    {
        Play.Start();
        Assert.Contains("TJGsa: level start Level1", Play.Do("click StartPanel"));
        Assert.Equal("1", Play.Text("GamePanelCurrent"));
        Assert.Equal("2", Play.Text("GamePanelNext"));
        Assert.Equal("0", Play.Text("GamePanelCoinText"));
        Play.Do("wait 2");
        Assert.True(Play.Get<TrailRenderer>("Trail0").enabled);
        // The fill is only checked within a band, not for an exact value.
        Assert.InRange(Play.Get<Image>("GamePanelFill").fillAmount, 0.15f, 0.25f);
        Play.Do("press 0.8 0.5", "wait 0.2");
        // Pressing at 0.8 of the screen width steers the ball to x 0.8, compared to three decimal
        // places.
        Assert.Equal(0.8f, Position("Ball").x, 3);
        Play.Do("release", "wait 0.1");
        // After release the ball ends level with the MaxFrontRang marker on z.
        Assert.Equal(Position("MaxFrontRang").z, Position("Ball").z, 3);
    }

    [Fact]
    public void LevelsAreGeneratedFromTheirNumber()
    {
        Play.Start();
        // A fresh start has no saved level, so level 0 is built, using Platform0 and a finish at z
        // 42.
        Assert.Equal("Platform0", Play.Get<MeshRenderer>("Platform").material.name);
        Assert.Equal("Enemy", GameObject.Find("Obstacle0").tag);
        Assert.Equal("Obstacle0", Play.Get<MeshRenderer>("Obstacle0").material.name);
        Assert.Equal("Untagged", GameObject.Find("Obstacle2").tag);
        Assert.Equal("Obstacle10", Play.Get<MeshRenderer>("Obstacle2").material.name);
        Assert.NotNull(Play.Get<Move>("Obstacle1"));
        Assert.Null(GameObject.Find("Obstacle5"));
        Assert.Equal(42f, Position("Finish").z);

        GameObject first = GameObject.Find("Obstacle0");
        LevelGenerator.mInstance.CreateLevel(15);
        // The check uses == rather than Assert.Null because Unity's overloaded == reports a
        // destroyed object as null while the reference itself is not null.
        Assert.True(first == null);
        Assert.Equal("Platform4", Play.Get<MeshRenderer>("Platform").material.name);
        Assert.Equal("Obstacle4", Play.Get<MeshRenderer>("Obstacle0").material.name);
        Assert.NotNull(GameObject.Find("Obstacle7"));
        Assert.Equal(70f, Position("Finish").z);
        // Obstacle 7 moves on pattern 1, round its own place, not near the origin.
        Vector3 start = Position("Obstacle7");
        Play.Do("wait 1");
        Vector3 now = Position("Obstacle7");
        Assert.NotEqual(start.x, now.x);
        Assert.InRange(now.z - start.z, -2f, 2f);
    }

    [Fact]
    public void FinishSavesTheLevelShowsTheEffectAndTheWinAd()
    {
        Play.Start();
        // 10.4 seconds is just short of the finish, so the next 0.2 seconds crosses it.
        Play.Do("click StartPanel", "wait 10.4");
        Assert.False(Play.Shown("FinishEffectobj"));
        Assert.Contains("TJGsa: level finish Level1", Play.Do("wait 0.2"));
        Assert.True(Play.Shown("FinishEffectobj"));
        // Finishing saves the next level as 1, and the finish is later rebuilt at z 44 for it.
        Assert.Equal(1, GameManager.GetCurLevel());
        Play.Do("wait 2.1");
        Assert.False(Play.Shown("FinishEffectobj"));
        Assert.True(Play.Shown("RatePanel"));
        Play.Do("click CancelBtn", "click WatchAdBtn");
        // The coins from the ad are checked against a range rather than a fixed amount.
        Assert.InRange(Play.Coins, 3, 8);
        Assert.False(Play.Shown("WatchAdBtn"));
        Assert.Equal(44f, Position("Finish").z);
    }

    [Fact]
    public void LastLevelOpensPassAllWhosePlayAgainAndResetReturnToStart()
    {
        // before runs ahead of Program.Boot, so the game boots with the saved level 99, and the
        // next-level text reads MAX.
        Play.Start(before: () => PlayerPrefs.SetInt("CurLevel", 99));
        Play.Do("click StartPanel");
        Assert.Equal("MAX", Play.Text("GamePanelNext"));
        Play.Do("wait 62.2");
        Assert.True(Play.Shown("PassAllLevelPanel"));
        Assert.Equal(99, GameManager.GetCurLevel());
        Play.Do("click PlayAgain");
        Assert.True(Play.Shown("StartPanel"));
        Assert.Equal(240f, Position("Finish").z);

        // ResetAllLevel sets the saved level back to 0 and rebuilds level 0, with its finish at z
        // 42.
        Play.Do("click StartPanel", "wait 62.2", "click ResetAllLevel");
        Assert.True(Play.Shown("StartPanel"));
        Assert.Equal(0, GameManager.GetCurLevel());
        Assert.Equal(42f, Position("Finish").z);
    }

    [Fact]
    public void DropEndsTheRunAndTheCountdownRestartsIt()
    {
        Play.Start();
        Play.Do("click StartPanel", "press 0.5 0.5");
        Assert.Contains("TJGsa: level fail Level1", Play.Do("wait 2.5"));
        Assert.True(Play.Shown("GameOverPanel"));
        // The countdown starts at 9, the restart button is hidden, and the camera is off centre on
        // x.
        Assert.Equal("9", Play.Text("CountdownText"));
        Assert.False(Play.Shown("RestartBtn"));
        Assert.NotEqual(0f, Play.Get<Transform>("Main Camera").localPosition.x);
        Play.Do("release", "wait 3.2");
        // 3.2 seconds later the text reads 6, one step per second: 9 - 3 = 6.
        Assert.Equal("6", Play.Text("CountdownText"));
        Assert.True(Play.Shown("RestartBtn"));
        // Another 6.2 seconds runs the countdown out, which returns to the StartPanel.
        Play.Do("wait 6.2");
        Assert.True(Play.Shown("StartPanel"));
        Assert.False(GameManager.gm.boolGameOver);
    }

    [Fact]
    public void ReviveOnceThenASecondDropRestarts()
    {
        Play.Start();
        Play.Do("click StartPanel", "press 0.5 0.5", "wait 2.5", "release");
        Play.Do("click ReviveBtn");
        Assert.True(Play.Shown("GamePanel"));
        Assert.True(Play.Shown("ReviveEffect"));
        // Reviving puts the ball between the back and front range markers on z.
        Assert.InRange(Position("Ball").z, Position("MaxBackRang").z, Position("MaxFrontRang").z);
        Play.Do("wait 2.6");
        Assert.False(Play.Shown("ReviveEffect"));
        Play.Do("press 0.5 0.5", "wait 0.1");
        Assert.False(Play.Shown("GameOverPanel"));
        // The second drop skips the GameOverPanel and goes straight back to the StartPanel with
        // the camera at z 0.
        Play.Do("release", "wait 1.6");
        Assert.True(Play.Shown("StartPanel"));
        Assert.Equal(0f, Position("Main Camera").z);
    }

    [Fact]
    public void ReviveWithNoAdToastsAndStays()
    {
        Play.Start();
        Play.Do("click StartPanel", "press 0.5 0.5", "wait 2.5", "release");
        // noFill is set only after the drop, so the failing ad affects the revive alone.
        TJAds.noFill = true;
        Assert.Contains("Toast: 暂无广告，请稍后尝试", Play.Do("click ReviveBtn"));
        Assert.True(Play.Shown("GameOverPanel"));
        Assert.True(GameManager.gm.boolGameOver);
    }

    [Fact]
    public void RestartReturnsCameraBallTrailAndLevelToTheirStart()
    {
        Play.Start();
        GameObject obstacle = GameObject.Find("Obstacle0");
        // The 3.2-second wait lets the RestartBtn appear before it is clicked.
        Play.Do("click StartPanel", "press 0.7 0.5", "wait 2.5", "release", "wait 3.2", "click RestartBtn");
        Assert.True(Play.Shown("StartPanel"));
        Assert.Equal(0f, Position("Main Camera").z);
        Assert.Equal(0f, Position("Ball").x);
        Assert.False(Play.Get<TrailRenderer>("Trail0").enabled);
        // The old obstacle is destroyed and a new Obstacle0 is created.
        Assert.True(obstacle == null);
        Assert.NotNull(GameObject.Find("Obstacle0"));
        GameManager gm = GameManager.gm;
        Assert.False(gm.boolGameStart || gm.boolGameOver || gm.boolGameComplete || gm.boolGameReviving);
    }

    [Fact]
    public void DelayTimerOfTheSameNameIsReplaced()
    {
        Play.Start();
        string fired = "";
        TimerManager.AddDelayTimer("t", 0.5f, arg => fired += "a");
        // The second timer takes the name "t", so the 0.5-second one never fires; only "b" fires,
        // 1.2 seconds in.
        TimerManager.AddDelayTimer("t", 1f, arg => fired += "b");
        Play.Do("wait 0.7");
        Assert.Equal("", fired);
        Play.Do("wait 0.5");
        Assert.Equal("b", fired);
    }
}
