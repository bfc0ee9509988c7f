/*
 * Runs one mission of a driving game. Awake builds the mission from LevelManager, Start spawns the
 * player and wires the HUD timer, and a StateMachine<GameState> then moves through the start-up
 * countdown, play, rewind and game over. The Begin_, Update_ and End_ methods are named after
 * those states and are not called directly in this class; they freeze or release the current car,
 * start and stop the timer, and switch the music and the VHS camera effect. GameOver and
 * GameFinish end a run, open the matching menu and move to GameOver. Start depends on Awake having
 * already set currentMissions.
 */
using UnityEngine;
using Chronos;
using System;
using UnityEngine.UI;
using WelbeVel.Menus;
using WelbeVel;

public class GameManager : MonoBehaviour {

    public enum GameOverType {
        OutOfTime,
        TooMuchDamage,
        OffRoad
    }

    public enum GameState {
        GameStartUp,
        GameInProgress,
        GameRewind,
        GameOver
    }

    // Rewind

    [Header("Rewind")]
    public GlobalClock clock;
    /// <summary>
    /// Set as the Chronos clock's localTimeScale while rewinding. A negative value runs time
    /// backwards.
    /// </summary>
    public float rewindSpeed = -1;
    /// <summary>
    /// Longest rewind in seconds. Update_GameRewind counts it down with Time.deltaTime.
    /// </summary>
    public float rewindtime = 2.0f;
    float rewindCounter;

    // Menu 
    [Header("Menus")]
    [MenuName]public int GameOverMenuName;
    [MenuName]public int GameFinishMenuName;

 //    In Game Music
    [Header("In Game Music")]
    public AudioClip gameMusic;
    public AudioClip missionfinishSounds;
    public AudioClip missionFailedSounds;

    // Warnings

    public GameObject goatWarning;
    public GameObject rockSlide;
    public GameObject nextMission;

    /// <summary>
    /// Invoked on every assignment to currentCar, including null or the same car.
    /// </summary>
    public Action<CarPlayer> carChanged;
    public static GameManager instance;

    public CarPlayer currentCar { 
        get{ return _currentCar;}
        set
        {
            _currentCar = value;
            if (carChanged != null)
            {
                carChanged(_currentCar);
            }
        }
    }

    public Mission currentMissions { get; set; }

    public StateMachine<GameState> state { get; private set; }

    CarPlayer _currentCar;
    GameHud gameHud;

    CameraFilterPack_TV_VHS camFx;

    public GameObject CanBuyNewcarGO;
    public GameObject TurnAroundGO;


    void Awake()
    {
        
        // The first GameManager to wake becomes the instance. Later ones keep running but never
        // replace it.
        if (instance == null)
        {
            instance = this;
        }

        // Falls back to the first GlobalClock in the scene. Rewind and GameOver write its
        // localTimeScale, so one must exist.
        if(clock == null)
        {
            clock = FindObjectOfType<GlobalClock>();
        }

        state = new StateMachine<GameState>(this);

        // Runs in Awake so that Start can already call SpawnPlayer and read missionTime and
        // recordTime.
        CreateMission();

    }

    void Start()
    {
        gameHud = GameHud.instance;
        currentMissions.SpawnPlayer();

     

        camFx  = Camera.main.GetComponent<CameraFilterPack_TV_VHS>();
  

        // The VHS filter stays off until a rewind, and End_GameRewind turns it off again.
        camFx.enabled = false;

        gameHud.timerUI.time = currentMissions.missionTime;
        gameHud.timerUI.recordTime = currentMissions.recordTime;


        // When the countdown timer runs out, the run ends as OutOfTime.
        gameHud.timerUI.onComplete = () => { GameOver(GameOverType.OutOfTime); };

        

       


        // Entering GameStartUp runs the countdown, which then moves the game on to GameInProgress.
        state.SetState(GameState.GameStartUp);

       

    }

    void Update()
    {
        state.Update();
    }

    public void CreateMission()
    {

        


        // Destroys any previous mission object before a new copy is instantiated, so only one
        // mission copy from this method is live at a time.
        if(currentMissions != null)
        {
            Destroy(currentMissions.gameObject);
        }

              currentMissions = Instantiate<Mission>(LevelManager.instance.GetMission());
        // The copy is explicitly activated before StartMission, whatever the active state of the
        // source object.
        currentMissions.gameObject.SetActive(true);
        currentMissions.StartMission();





    }

    public void NextObjective()
    {
        // A true result ends the mission as a success through GameFinish.
        if(currentMissions.ActivateNextParkSpot())
        {
            GameFinish();
        }
    }

   void Begin_GameStartUp()
    {
        gameHud.countDown.StartCountDown();
        // This callback is the only path from GameStartUp to GameInProgress in this class.
        gameHud.countDown.OnComplete = () => {
            state.SetState(GameState.GameInProgress);

            

        };

        gameHud.ResetUI();

        if (currentCar != null)
        {
            if (currentCar.axisCarController != null)
            {
                currentCar.axisCarController.disableInput = true;
            }

            // The car is frozen during the countdown: no input, no physics and no damage until
            // Begin_GameInProgress undoes each of these.
            currentCar.carRigidbody.isKinematic = true;
            currentCar.disableDamage = true;


            Debug.Log(GameObject.Find("RCCMainCamera"));
            Debug.Log(GameObject.Find("RCCMainCamera").GetComponent<RCC_Camera>());

            // A scene object named RCCMainCamera with an RCC_Camera component must exist, or this
            // line throws. The camera is pointed at the current car.
            GameObject.Find("RCCMainCamera").GetComponent<RCC_Camera>().playerCar = currentCar.transform;
        }
    }

    void Begin_GameInProgress()
    {

        AudioManager.instance.PlayMusic(gameMusic);


        if (currentCar != null)
        {
            // Undoes the start-up freeze so the car drives and can take damage.
            currentCar.carRigidbody.isKinematic = false;
            currentCar.disableDamage = false;

            if (currentCar.axisCarController != null)
            {
                currentCar.axisCarController.disableInput = false;
            }
        }

        gameHud.timerUI.StartTimer();
        gameHud.SetGearShiftArrow(currentMissions.startGearSiftArrow);
    }

    void Begin_GameRewind()
    {

        // Music plays faster during a rewind. End_GameRewind restores a pitch of 1.
        AudioManager.instance.musicAudioSource.pitch = 1.5f;
        AudioManager.instance.PlayMusic(gameMusic);

        // Adds one to the rewind achievement for each rewind started.
        AchievementsManager.instance.ProgressAchievement(AchievementsManager.AchievementsType.RewindTime,1);

        gameHud.timerUI.StopTimer();
        // The HUD timer is stopped first, then the clock is set to rewindSpeed to run the rewind.
        clock.localTimeScale = rewindSpeed;

        if (currentCar != null)
        {
            if (currentCar.axisCarController != null)
            {
                currentCar.axisCarController.disableInput = true;
            }

            currentCar.carRigidbody.isKinematic = true;
            currentCar.disableDamage = true;

            if (currentCar.trailer != null)
            {
                // The trailer is frozen as well, so it isn't pushed around while the car is
                // kinematic.
                currentCar.trailer.GetComponent<Rigidbody>().isKinematic = true;
            }
            
        }

        // Restarts the countdown for every rewind.
        rewindCounter = rewindtime;
        camFx.enabled = true;
    }

    void Update_GameRewind()
    {
        rewindCounter -= Time.deltaTime;
        // Ends the rewind early once the remaining time is within a second of the full mission
        // time. For example, with missionTime 60 a timer reading 59.2 forces the counter to -1.
        if(gameHud.timerUI.time >= currentMissions.missionTime - 1 )
        {
            rewindCounter = -1;
        }

        if(rewindCounter < 0)
        {
            



            // After a rewind the game goes back through the start-up countdown instead of straight
            // to play.
            state.SetState(GameState.GameStartUp);
        }
    }

    void End_GameRewind()
    {
        AudioManager.instance.musicAudioSource.pitch =1f;
        camFx.enabled = false;
        // Normal time is restored before the car is reset, so that later play runs forward.
        clock.localTimeScale = 1.0f;

        if (currentCar != null)
        {
            if (currentCar.axisCarController != null)
            {
                // The car restarts in input gear 3 and with zero velocity.
                currentCar.axisCarController.inputGear = 3;
            }

            currentCar.carRigidbody.velocity = Vector3.zero;

            currentCar.disableDamage = false;
            currentCar.ResetCar();


            if (currentCar.trailer != null)
            {
                currentCar.trailer.GetComponent<Rigidbody>().velocity = Vector3.zero;

                currentCar.trailer.GetComponent<Rigidbody>().isKinematic = false;
            }

        }

    }

    void Begin_GameOver()
    {
        if (currentCar != null)
        {
            currentCar.disableDamage = true;
        }

        gameHud.timerUI.StopTimer();

        // Stop player
        if (currentCar != null)
        {
            if (currentCar.axisCarController != null)
            {
                currentCar.axisCarController.disableInput = true;
            }

            currentCar.carRigidbody.isKinematic = true;
            currentCar.ResetCar();
            if (currentCar.axisCarController != null)
            {
                currentCar.axisCarController.disableInput = false;
            }
        }
        AudioManager.instance.StopMusic();
    }

    public void GameOver(GameOverType type)
    {
		// Analytic end
		AnalyticsManager.instance.CreateEvent ("Level Failed","Level: " + LevelManager.instance.currentLevel + "Mission: " + LevelManager.instance.currentMissions);



        CanBuyNewCarCheck();



        MissionFailedMenu menu = MenuManager.instance.OpenMenu(GameOverMenuName).menu.GetComponent<MissionFailedMenu>();
        switch (type)
        {
            case GameOverType.OutOfTime: menu.missionFailText.text = "Out Of Time!";
                break;
            case GameOverType.TooMuchDamage: menu.missionFailText.text = "Too Much Damage!";
                break;
            case GameOverType.OffRoad :
                menu.missionFailText.text = "Off Road!";
                break;
        }
        if(currentCar != null)
        {
            currentCar.ResetCar();
        }

        // Freezes the Chronos clock on failure. GameFinish does not change the clock.
        clock.localTimeScale = 0;


        AudioManager.instance.PlayOneShot(missionFailedSounds, 1, AudioManager.AudioType.FX);
        state.SetState(GameState.GameOver);
    }

    public void GameFinish()
    {
		// Analytic end
		AnalyticsManager.instance.CreateEvent ("Level Finish","Level: " + LevelManager.instance.currentLevel + "Mission: " + LevelManager.instance.currentMissions);

        if(currentCar != null)
        {
            currentCar.ResetCar();
        }

        // The timer counts down, so time used is missionTime minus what is left. For example, 90
        // minus 35 gives 55 seconds.
        float elapsedTime = currentMissions.missionTime - GameHud.instance.timerUI.time ;



        // Passes the elapsed time, the time remaining and the difficulty.
        LevelManager.instance.CompleteMission(elapsedTime,GameHud.instance.timerUI.time, LevelManager.instance.difficulty);


        MissionCompletedMenu menu = MenuManager.instance.OpenMenu(GameFinishMenuName).menu.GetComponent<MissionCompletedMenu>();

        menu.currentTime.text = TimerUI.FormatedTimeString(elapsedTime);
        menu.yourBestTime.text = TimerUI.FormatedTimeString(LevelManager.instance.GetMissionRecord());

        // The star count scales with the time left relative to recordTime. For example, 20 s left
        // against a recordTime of 30 s gives RoundToInt(2.0) = 2 stars. The count is capped at 3,
        // and a recordTime of zero gives 3.
        int stars = currentMissions.recordTime > 0 ? Math.Min(Mathf.RoundToInt(GameHud.instance.timerUI.time/ currentMissions.recordTime * 3), 3) : 3;
        menu.SetStars(stars);

        GameData.instance.AddMoney(currentMissions.reward);



        AudioManager.instance.PlayOneShot(missionfinishSounds, 1, AudioManager.AudioType.FX);

        CanBuyNewCarCheck();

        // Show RateMe
        PlayerPrefs.SetInt("ShowRateMe",PlayerPrefs.GetInt("ShowRateMe" )+1 );

        // PlayerPrefs returns 0 for a missing key, so the prompt appears on every second finish:
        // the count goes 1, then 2, is shown, and resets to 0.
        if(PlayerPrefs.GetInt("ShowRateMe") >= 2)
        {
            PlayerPrefs.SetInt("ShowRateMe", 0);
            WelbeVel.Rateme.RatemeHandler.instance.ShowNow();
        }

        state.SetState(GameState.GameOver);
    }

    public void RewardVideo()
    {
        // The cast truncates, so a reward of 15 gives 22 rather than 22.5.
        int adReward = (int)(currentMissions.reward*1.5f);
        GameData.instance.AddMoney(adReward);
        // Reads the menu that is already registered instead of opening it again.
        MissionCompletedMenu menu =  MenuManager.instance.menus[GameFinishMenuName].menu.GetComponent<MissionCompletedMenu>();
        // The video credits 1.5 times the reward, and the animation shows that amount. For example,
        // a reward of 100 credits and animates to 150.
        menu.CountAdAnim(adReward);
    }


    /// <summary>
    /// Hides both hints, then shows CanBuyNewcarGO if any car at index 1 to 4 is both affordable
    /// and missing from purchasedCars. TurnAroundGO is always left hidden. For example, with 500
    /// money, a cost of 400 for cars[2] and purchasedCars {0, 1}, the hint is shown.
    /// </summary>
    public void CanBuyNewCarCheck()
    {
        TurnAroundGO.SetActive(false);
        CanBuyNewcarGO.SetActive(false);
        // The flag is reset before each car. One affordable, unowned car is enough to show the
        // hint.
        bool CanBuy = true;
        if(GameData.instance.totalmoney >= GameData.instance.cars[1].GetComponent<ShopItem>().softCost)
        {
            for(int i = 0;  i <  GameData.instance.purchasedCars.Count; i ++)
            {
                if(GameData.instance.purchasedCars[i] == 1)
                {
                    CanBuy = false;
                }
            }

            if(CanBuy)
            {
                Debug.Log("Can buy new car");
                CanBuyNewcarGO.SetActive(true);
            }
        }

        CanBuy = true;
        if(GameData.instance.totalmoney >= GameData.instance.cars[2].GetComponent<ShopItem>().softCost)
        {
            for(int i = 0;  i <  GameData.instance.purchasedCars.Count; i ++)
            {
                if(GameData.instance.purchasedCars[i] == 2)
                {
                    CanBuy = false;
                }
            }

            if(CanBuy)
            {
                Debug.Log("Can buy new car");
                CanBuyNewcarGO.SetActive(true);
            }
        }

        CanBuy = true;
        if(GameData.instance.totalmoney >= GameData.instance.cars[3].GetComponent<ShopItem>().softCost)
        {
            for(int i = 0;  i <  GameData.instance.purchasedCars.Count; i ++)
            {
                if(GameData.instance.purchasedCars[i] == 3)
                {
                    CanBuy = false;
                }
            }

            if(CanBuy)
            {
                Debug.Log("Can buy new car");
                CanBuyNewcarGO.SetActive(true);
            }
        }

        CanBuy = true;
        if(GameData.instance.totalmoney >= GameData.instance.cars[4].GetComponent<ShopItem>().softCost)
        {
            for(int i = 0;  i <  GameData.instance.purchasedCars.Count; i ++)
            {
                if(GameData.instance.purchasedCars[i] == 4)
                {
                    CanBuy = false;
                }
            }

            if(CanBuy)
            {
                Debug.Log("Can buy new car");
                CanBuyNewcarGO.SetActive(true);
            }
        }
    }
}
