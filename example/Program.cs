/*
 * Runs the example scene without an engine: it builds the scene, steps the stub player loop in
 * fixed frames until the game state is GameOver, and prints a line of state, countdown and timer
 * text each time that line changes. At the end it prints the text of the mission-failed menu.
 * Nothing drives the car, so the run ends when the mission timer runs out, as
 * OutOfTimeFailsMission also shows.
 */
using System;
using Chronos;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Menus;
using WelbeVel.Rateme;

GameManager game = ExampleScene.Build();
string shown = "";
while (game.state.currentState != GameManager.GameState.GameOver)
{
    // Each call is one frame of 0.02 s, so 50 calls make one second of game time.
    PlayerLoop.Frame(0.02f);
    string hud = game.state.currentState + " " + GameHud.instance.countDown.countDownText.text + " " + GameHud.instance.timerUI.timerText.text;
    // Printing only on change gives one line per distinct display; the timer shows whole seconds,
    // so while it runs a new line comes about once a second.
    if (hud != shown)
    {
        shown = hud;
        Console.WriteLine(hud);
    }
}
// FindObjectOfType skips inactive objects, so this finds the menu only because the game ended in
// failure and that menu was opened.
Console.WriteLine(GameObject.FindObjectOfType<MissionFailedMenu>().missionFailText.text);

// Builds in code the scene that a Unity scene file would hold, in script execution order.
public static class ExampleScene
{
    /// <summary>
    /// Each Add runs the new component's Awake at once, so a manager's static instance is set as
    /// soon as it is added, and later lines such as the RatemeHandler one can use it.
    /// </summary>
    public static GameManager Build()
    {
        // Destroys whatever an earlier Build left, so tests can build again and the new managers
        // replace the old instances.
        PlayerLoop.LoadScene();
        Add<GlobalClock>("Chronos");
        Add<Camera>("Main Camera").gameObject.AddComponent<CameraFilterPack_TV_VHS>();
        Add<RCC_Camera>("RCCMainCamera");

        GameHud hud = Add<GameHud>("GameHud");
        hud.timerUI = Add<TimerUI>("Timer");
        hud.timerUI.timerText = hud.timerUI.gameObject.AddComponent<Text>();
        hud.countDown = Add<CountDown>("CountDown");
        hud.countDown.countDownText = hud.countDown.gameObject.AddComponent<Text>();
        hud.gearShiftArrow = new GameObject("GearShiftArrow");

        MissionFailedMenu failed = Add<MissionFailedMenu>("MissionFailedMenu");
        failed.missionFailText = Add<Text>("MissionFailText");
        MissionCompletedMenu completed = Add<MissionCompletedMenu>("MissionCompletedMenu");
        completed.currentTime = Add<Text>("CurrentTime");
        completed.yourBestTime = Add<Text>("YourBestTime");
        completed.rewardText = Add<Text>("RewardText");
        completed.stars = new[] { new GameObject("Star1"), new GameObject("Star2"), new GameObject("Star3") };
        // The menus start hidden and opening one activates it; inactive objects get no Update, so
        // the completed menu's reward count runs only once that menu is shown.
        failed.gameObject.SetActive(false);
        completed.gameObject.SetActive(false);
        // This order fixes the indexes: 0 is the failed menu and 1 the completed menu, the values
        // given to GameOverMenuName and GameFinishMenuName below.
        Add<MenuManager>("MenuManager").menus = new[]
        {
            new MenuManager.Menu { name = "Mission Failed", menu = failed.gameObject },
            new MenuManager.Menu { name = "Mission Completed", menu = completed.gameObject }
        };

        AudioManager audio = Add<AudioManager>("AudioManager");
        audio.musicAudioSource = audio.gameObject.AddComponent<AudioSource>();
        audio.fxAudioSource = audio.gameObject.AddComponent<AudioSource>();
        Add<AchievementsManager>("AchievementsManager");
        Add<AnalyticsManager>("AnalyticsManager");
        Add<RatemeHandler>("Rateme").ratemePanel = new GameObject("RatemePanel");
        RatemeHandler.instance.ratemePanel.SetActive(false);

        GameData data = Add<GameData>("GameData");
        // Car i costs i * 1000, so the prices are 0, 1000, 2000, 3000 and 4000, and car 0 is owned
        // from the start.
        data.cars = new GameObject[5];
        for (int i = 0; i < data.cars.Length; i++)
        {
            data.cars[i] = new GameObject("Car" + i);
            data.cars[i].AddComponent<ShopItem>().softCost = i * 1000;
        }
        data.purchasedCars.Add(0);

        // The Rigidbody and AxisCarController go on before CarPlayer because CarPlayer's Awake,
        // run by AddComponent, looks them up. This car is a template, and the mission spawns a
        // copy of it.
        GameObject car = new GameObject("Car");
        car.AddComponent<Rigidbody>();
        car.AddComponent<AxisCarController>();
        CarPlayer carPlayer = car.AddComponent<CarPlayer>();
        carPlayer.trailer = new GameObject("Trailer");
        carPlayer.trailer.AddComponent<Rigidbody>();
        Mission mission = Add<Mission>("Mission");
        mission.car = carPlayer;
        // Three spots make three objectives, and Mission reports the mission done after the third.
        mission.parkSpots = new[] { new GameObject("ParkSpot1"), new GameObject("ParkSpot2"), new GameObject("ParkSpot3") };
        mission.missionTime = 90;
        mission.recordTime = 30;
        mission.reward = 100;
        mission.startGearSiftArrow = true;
        mission.gameObject.SetActive(false);
        Add<LevelManager>("LevelManager").levels = new[] { new LevelManager.Level { missions = new[] { mission } } };

        // Added last, so every object it refers to exists before the first PlayerLoop.Frame, which
        // is when the tests see the car spawned.
        GameManager game = Add<GameManager>("GameManager");
        game.GameOverMenuName = 0;
        game.GameFinishMenuName = 1;
        game.gameMusic = new AudioClip();
        game.missionfinishSounds = new AudioClip();
        game.missionFailedSounds = new AudioClip();
        game.CanBuyNewcarGO = new GameObject("CanBuyNewCar");
        game.CanBuyNewcarGO.SetActive(false);
        game.TurnAroundGO = new GameObject("TurnAround");
        return game;
    }

    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }
}
