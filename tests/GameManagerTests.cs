/*
 * Drives the example scene through the stub player loop and checks what GameManager's states do to
 * the car, HUD, audio, menus, money and saved records. xUnit makes a new instance for each test,
 * and the constructor clears PlayerPrefs and builds a fresh scene, so records and counters start
 * empty in every test.
 */
using UnityEngine;
using WelbeVel.Menus;
using WelbeVel.Rateme;
using Xunit;

public class GameManagerTests
{
    GameManager game;

    public GameManagerTests()
    {
        PlayerPrefs.DeleteAll();
        game = ExampleScene.Build();
    }

    /// <summary>
    /// Steps 0.02 s frames until the given time has passed, about 50 frames a second, so Play(3.1f)
    /// runs about 155 frames.
    /// </summary>
    static void Play(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.02f)
        {
            PlayerLoop.Frame(0.02f);
        }
    }

    /// <summary>
    /// Gives null for a menu that is not active, so reading a field of an unopened menu throws and
    /// fails the test.
    /// </summary>
    static T Menu<T>(int index)
    {
        GameObject menu = MenuManager.instance.menus[index].menu;
        return menu.activeSelf ? menu.GetComponent<T>() : default(T);
    }

    /// <summary>
    /// Waits out the three-second countdown, sets the time left, then reaches the three park spots.
    /// The state must still be in progress before each call, so the mission ends only on the third.
    /// </summary>
    void Finish(float timeLeft)
    {
        Play(3.1f);
        GameHud.instance.timerUI.time = timeLeft;
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(GameManager.GameState.GameInProgress, game.state.currentState);
            game.NextObjective();
        }
    }

    [Fact]
    public void StartSpawnsFrozenCarAndRunsCountdown()
    {
        CarPlayer changed = null;
        game.carChanged = car => changed = car;
        // One frame runs every Start; the car must then be a copy of the mission's template,
        // frozen while the countdown shows 3 and the timer holds the full 90.
        PlayerLoop.Frame(0.02f);

        CarPlayer car = game.currentCar;
        Assert.Same(car, changed);
        Assert.NotSame(game.currentMissions.car, car);
        Assert.Equal(90, GameHud.instance.timerUI.time);
        Assert.Equal("3", GameHud.instance.countDown.countDownText.text);
        Assert.True(car.carRigidbody.isKinematic && car.axisCarController.disableInput && car.disableDamage);
        Assert.Same(car.transform, Object.FindObjectOfType<RCC_Camera>().playerCar);
        Assert.False(Camera.main.GetComponent<CameraFilterPack_TV_VHS>().enabled);
    }

    [Fact]
    public void CountdownOverFreesCarAndRunsTimer()
    {
        Play(3.1f);

        CarPlayer car = game.currentCar;
        Assert.Same(game.gameMusic, AudioManager.instance.musicAudioSource.clip);
        Assert.True(AudioManager.instance.musicAudioSource.isPlaying);
        Assert.False(car.carRigidbody.isKinematic || car.axisCarController.disableInput || car.disableDamage);
        Assert.True(GameHud.instance.gearShiftArrow.activeSelf);
    }

    [Fact]
    public void OutOfTimeFailsMission()
    {
        // 94 s covers the 3 s countdown, the 90 s timer and some margin.
        Play(94);

        Assert.Equal(GameManager.GameState.GameOver, game.state.currentState);
        Assert.Equal("Out Of Time!", Menu<MissionFailedMenu>(0).missionFailText.text);
        Assert.Equal(0, game.clock.localTimeScale);
        Assert.True(game.currentCar.carRigidbody.isKinematic);
        Assert.False(AudioManager.instance.musicAudioSource.isPlaying);
    }

    [Theory]
    [InlineData(GameManager.GameOverType.OutOfTime, "Out Of Time!")]
    [InlineData(GameManager.GameOverType.TooMuchDamage, "Too Much Damage!")]
    [InlineData(GameManager.GameOverType.OffRoad, "Off Road!")]
    public void GameOverShowsItsReason(GameManager.GameOverType type, string text)
    {
        // Five seconds takes the game past the countdown before GameOver is called directly.
        Play(5);
        game.GameOver(type);

        Assert.Equal(GameManager.GameState.GameOver, game.state.currentState);
        Assert.Equal(text, Menu<MissionFailedMenu>(0).missionFailText.text);
    }

    [Fact]
    public void LastObjectiveFinishesMission()
    {
        Finish(20);

        MissionCompletedMenu menu = Menu<MissionCompletedMenu>(1);
        Assert.Equal(GameManager.GameState.GameOver, game.state.currentState);
        // With 90 s allowed and 20 left, 70 s were used, shown as 01:10; on a first finish the
        // best time is the same.
        Assert.Equal("01:10", menu.currentTime.text);
        Assert.Equal("01:10", menu.yourBestTime.text);
        Assert.True(menu.stars[1].activeSelf && !menu.stars[2].activeSelf);
        // The money equals the mission's reward of 100.
        Assert.Equal(100, GameData.instance.totalmoney);
    }

    [Fact]
    public void RewardVideoAddsRewardAndCountsUp()
    {
        Finish(20);
        game.RewardVideo();
        Play(1.5f);

        // 100 from the finish plus 150 from the video; the 1.5 s run gives the one-second count-up
        // time to reach 150.
        Assert.Equal(250, GameData.instance.totalmoney);
        Assert.Equal("150", Menu<MissionCompletedMenu>(1).rewardText.text);
    }

    [Fact]
    public void RepeatedFinishesKeepLowestRecordAndAskRatingEverySecondTime()
    {
        // Times left of 20, 10 and 30 mean 70, 80 and 60 s used, so the best stays at 70 (01:10)
        // and then drops to 60 (01:00). PlayerPrefs is cleared only in the constructor, so the
        // record carries across the rebuilt scenes.
        float[] timesLeft = { 20, 10, 30 };
        string[] bestTimes = { "01:10", "01:10", "01:00" };
        bool[] rateme = { false, true, false };
        for (int i = 0; i < timesLeft.Length; i++)
        {
            game = ExampleScene.Build();
            Finish(timesLeft[i]);
            Assert.Equal(bestTimes[i], Menu<MissionCompletedMenu>(1).yourBestTime.text);
            Assert.Equal(rateme[i], RatemeHandler.instance.ratemePanel.activeSelf);
        }
    }

    [Theory]
    [InlineData(50, 2)]
    [InlineData(89.5f, 0.02f)]
    public void RewindFreezesThenReturnsToCountdown(float timeLeft, float rewindSeconds)
    {
        Play(3.1f);
        GameHud.instance.timerUI.time = timeLeft;
        CarPlayer car = game.currentCar;
        Rigidbody trailer = car.trailer.GetComponent<Rigidbody>();
        CameraFilterPack_TV_VHS vhs = Camera.main.GetComponent<CameraFilterPack_TV_VHS>();
        game.state.SetState(GameManager.GameState.GameRewind);

        Assert.Equal(-1, game.clock.localTimeScale);
        Assert.True(vhs.enabled);
        Assert.Equal(1.5f, AudioManager.instance.musicAudioSource.pitch);
        // The count is 1 because PlayerPrefs starts empty in each test and one rewind was made.
        Assert.Equal(1, PlayerPrefs.GetInt("RewindTime"));
        Assert.True(car.carRigidbody.isKinematic && trailer.isKinematic);
        // Stopping 0.03 s short of rewindSeconds and then running 0.04 s more brackets the moment
        // the rewind ends; for 0.02 the first span is negative and runs no frame.
        Play(rewindSeconds - 0.03f);
        Assert.Equal(GameManager.GameState.GameRewind, game.state.currentState);
        // The timer must not move during the rewind.
        Assert.Equal(timeLeft, GameHud.instance.timerUI.time);
        Play(0.04f);

        Assert.Equal(GameManager.GameState.GameStartUp, game.state.currentState);
        Assert.Equal(1, game.clock.localTimeScale);
        Assert.False(vhs.enabled);
        Assert.Equal(1, AudioManager.instance.musicAudioSource.pitch);
        Assert.Equal(3, car.axisCarController.inputGear);
        Assert.True(car.carRigidbody.isKinematic);
        Assert.False(trailer.isKinematic);
    }

    /// <summary>
    /// Car prices are 0, 1000, 2000, 3000 and 4000, so 999 buys nothing. With 2000 and car 1 owned,
    /// car 2 is affordable and the hint shows; with cars 1 and 2 owned, the next car costs 3000, so
    /// it does not.
    /// </summary>
    [Theory]
    [InlineData(999, new int[0], false)]
    [InlineData(2000, new[] { 1 }, true)]
    [InlineData(2000, new[] { 1, 2 }, false)]
    public void NewCarHintShowsForAffordableCarNotOwned(int money, int[] owned, bool hint)
    {
        GameData.instance.totalmoney = money;
        // Adds to the list, which already holds car 0.
        GameData.instance.purchasedCars.AddRange(owned);
        Play(5);
        game.GameOver(GameManager.GameOverType.OffRoad);

        Assert.Equal(hint, game.CanBuyNewcarGO.activeSelf);
        Assert.False(game.TurnAroundGO.activeSelf);
    }
}
