/*
 * Runs one level of a vehicle transport game. Awake reads the saved level and car choice and
 * activates that level's mission objects and car. Start places the car at the mission's start
 * pose, frozen, then runs a routine chosen by mission type that hands control either to an ATV
 * under the bike camera or to the player car. A dialog panel shows for five seconds, after which
 * Play restores time and lets Update run the countdown. ATVLoad and ATVUnload are public; each
 * call either hands over the ATV at ATVIndex or, once none is left, completes the level. LevelUp
 * and LevelFail each check the other's flag before running, and the remaining members serve UI
 * buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;


[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/AI Controller")]

public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Backing cache for RCCSettings, filled on the first read.
    /// </summary>
    private RCC_Settings RCCSettingsInstance;

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened GamePlay.
    /// </summary>
    public static GamePlay instance { get; set; }
    /// <summary>
    /// Reads RCC_Settings.Instance once and reuses it; the steering-mode methods at the end write
    /// through this property.
    /// </summary>
    RCC_Settings RCCSettings
    {
        get
        {
            if (RCCSettingsInstance == null)
                RCCSettingsInstance = RCC_Settings.Instance;
            return RCCSettingsInstance;
        }
    }

    /// <summary>
    /// One-based level number; every mission lookup indexes _Missions with levelNo - 1, so level 1
    /// reads _Missions[0].
    /// </summary>
    public int levelNo =1;
    /// <summary>
    /// Index into PlayerCars of the car currently driven; CarChange reassigns it.
    /// </summary>
    public int carIndex;

    [Header("Objects")]
    public RCC_Camera playerCam;
    public BikeCamera bikeCam; //For Camera;
    public bl_MiniMap playerMiniMapTarget;
    public GameObject[] PlayerCars;
    public GameObject miniMap;
    public GameObject slowMotionCamera;
    GameObject actionCamera;
    public int ATVIndex;

    [Header("GUI")]
    public Button volumeBtn;
    public Sprite[] volImg;
    public GameObject carControls;
    public GameObject bikeControlls;
    public GameObject OnPlay_pnl;
    public GameObject Pause_pnl;
    public GameObject dialog_pnl;
    public GameObject upgradeInstruction_pnl;
    public GameObject landSliding_pnl;
    /// <summary>
    /// True while the game runs; PauseUnPause flips it, so false means the pause panel is showing.
    /// </summary>
    bool pause = true;

    public Text timerTxt;
    public Text driverDialog_txt;
    public Text customerDialog_txt;
    public Text onPlayTotalScore_txt;

    [Header("Level UP")]
    public GameObject LevelUp_pnl;
    public Text totalScore_txt;
    public Text reward_txt;
    public Text fair_txt;

    [Header("Level Fail")]
    public GameObject LevelFail_pnl;

    bool isLevelComplete;
    bool isLevelFail;
    /// <summary>
    /// While true, Update does not run the countdown; Start sets it, Play clears it, and either
    /// ending sets it again.
    /// </summary>
    bool gameEnd;
    bool gameStart;
    /// <summary>
    /// Set by CameraRotate; makes Update orbit actionCamera around the current car every frame.
    /// </summary>
    bool inStartRotateCam;

    [HideInInspector]
    public bool levelComplete;
    /// <summary>
    /// Load and Unload hand control to an ATV on bike controls, while Transport drives the player
    /// car on car controls.
    /// </summary>
    public enum MissionType { Load, Unload, Transport };

    [HideInInspector]
    public bool atvLoad;
    [HideInInspector]
    public bool atvUnload;
    [HideInInspector]
    public bool atvTransport;

    /// <summary>
    /// Per-level setup, selected by levelNo - 1.
    /// </summary>
    [System.Serializable]
    public class Missions
    {
        public MissionType missionType;
        public GameObject levelToActivate;
        public GameObject[] ATVs;
        public Transform playerPosition;
        /// <summary>
        /// Seconds left on the level clock; Update decrements this field in place, so the
        /// serialized value changes during play.
        /// </summary>
        public float myTimer;

        /// <summary>
        /// These flags pick which of TruckController's ramp ATV arrays ATVUnload draws from,
        /// checked in the order ramp1, ramp2, ramp3.
        /// </summary>
        public bool ramp1;
        public bool ramp2;
        public bool ramp3;

        public string[] customerDialog;
        public string[] driverDialog;
       

    }
    public Missions[] _Missions = new Missions[2];


    public Button Tilt_btn;
    public Button Menul_btn;
    public Button Steering_btn;

    [Header("SOund Track")]
    public int audioNumber;
    public AudioClip[] tracks;
    AudioSource audioSource;

    private void Awake()
    {
        instance = this;
        levelNo = PlayerPrefs.GetInt("CurrentLevel");
        carIndex = PlayerPrefs.GetInt("CarIndex");
        // From level 8 on, a saved car index other than 1 hides the mini-map and shows the upgrade
        // instruction panel; carIndex keeps the saved value either way.
        if (levelNo >= 8)
        {
            if (PlayerPrefs.GetInt("CarIndex") == 1)
            {
                carIndex = 1;
            }
            else
            {
                miniMap.SetActive(false);
                upgradeInstruction_pnl.SetActive(true);
            }
        }
        // Activating the level objects and car here means they exist before this component's Start
        // positions the car and runs the mission routine.
        _Missions[levelNo - 1].levelToActivate.SetActive(true);
        PlayerCars[carIndex].SetActive(true);
        audioSource = GetComponent<AudioSource>();
    }
    private void Start()
    {
        gameEnd = true;
        levelComplete = false;
        ATVActiveAccordingLevel();
        onPlayTotalScore_txt.text = PlayerPrefs.GetInt("Score").ToString();
        
        // The car is frozen until a mission routine releases it. Load and Unload free only the
        // ATV, so in those missions the car stays frozen.
        PlayerCars[carIndex].transform.position = _Missions[levelNo - 1].playerPosition.transform.position;
        PlayerCars[carIndex].transform.rotation = _Missions[levelNo - 1].playerPosition.transform.rotation;
        PlayerCars[carIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        if (_Missions[levelNo-1].missionType == MissionType.Load)
        {
            atvLoad = true;
            bikeControlls.SetActive(true);
            carControls.SetActive(false);
            ATVLoad();
        }
        else if (_Missions[levelNo - 1].missionType == MissionType.Unload)
        {
            atvUnload = true;
            bikeControlls.SetActive(true);
            carControls.SetActive(false);
            ATVUnload();
        }
        else if (_Missions[levelNo - 1].missionType == MissionType.Transport)
        {
            atvTransport = true;
            bikeControlls.SetActive(false);
            carControls.SetActive(true);
            ATVTransport();
        }
        StartCoroutine(DialogSystem());
        
        // Sound Track
        audioNumber = Random.Range(0, tracks.Length);
        // Random.Range with ints excludes the upper bound, so audioNumber is always a valid index
        // and the loop plays only that track. With an empty tracks array, nothing plays.
        for (int i = 0; i < tracks.Length; i++)
        {
            if (i == audioNumber)
            {
                audioSource.clip = tracks[i];
                audioSource.Play();
            }
        }

    }

    private void Update()
    {
        // The clock runs only after Play clears gameEnd. For example, at 60 fps a 90-second timer
        // loses about 0.0167 s per frame. The frame where it reaches 0 or below clamps it to 0,
        // sets gameEnd and starts LevelFail once.
        if (!gameEnd)
        {
            if (_Missions[levelNo-1].myTimer > 0f)
            {
                ConvertTimer();
                _Missions[levelNo - 1].myTimer -= Time.deltaTime;
            }
            else if(_Missions[levelNo - 1].myTimer <= 0f)
            {
                _Missions[levelNo - 1].myTimer = 0;
                gameEnd = true;
                StartCoroutine(LevelFail());
            }
        }
        // RotateAround's axis points along world up and turns 0.25 degrees per frame, so orbit
        // speed follows the frame rate.
        if (inStartRotateCam)
        {
            actionCamera.transform.LookAt(PlayerCars[carIndex].transform.position);
            actionCamera.transform.RotateAround(PlayerCars[carIndex].transform.position, new Vector3(0, 5, 0), 0.25f);
        }
    }
    /// <summary>
    /// Fills the dialog with fixed text and schedules Play by name after five seconds of scaled
    /// time, so renaming Play breaks the call without a compile error.
    /// </summary>
    public IEnumerator DialogSystem()
    {
        customerDialog_txt.text = "任务目标";
        driverDialog_txt.text = "将车开到目标处";
        dialog_pnl.SetActive(true);
        Invoke("Play", 5f);
        yield break;
    }

    public void Play()
    {
        //ADS
        if (ads == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(0);
            ads = 1;
        }
        else
        {
            ads++;
        }
        
        // Restores normal time and starts the countdown that Update runs.
        Time.timeScale = 1;
        gameEnd = false;
        dialog_pnl.SetActive(false);
        miniMap.SetActive(true);
    }

    /// <summary>
    /// Presets TruckController's dummy ATVs for levels 2, 3, 6 and 9; other levels leave it
    /// untouched. Level 2 shows the third dummy on the second ramp and advances dropPointIndex by
    /// one. Levels 3, 6 and 9 fill a whole ramp with dummies and hide each matching drop point.
    /// </summary>
    public void ATVActiveAccordingLevel()
    {
        if (levelNo == 2)
        {
            TruckController.ins.dumyATVsSecondRamp[2].SetActive(true);
            TruckController.ins.dropPointIndex++;
        }
        else if (levelNo == 3)
        {
            // The drop point array must be at least as long as the dummy array. The ramps are
            // switched off on every pass, which repeats the same result.
            for (int i = 0; i < TruckController.ins.dumyATVsSecondRamp.Length; i++)
            {
                TruckController.ins.dumyATVsSecondRamp[i].SetActive(true);
                TruckController.ins.secondTrackDropPoints[i].SetActive(false);
                TruckController.ins.ramp1.SetActive(false);
                TruckController.ins.ramp2.SetActive(false);
                if(TruckController.ins.ramp3 != null)
                {
                    TruckController.ins.ramp3.SetActive(false);
                }
            }
        }

        else if (levelNo == 6)
        {
            print("Level" +levelNo);
            for (int i = 0; i < TruckController.ins.dumyATVsFirstRamp.Length; i++)
            {
                TruckController.ins.dumyATVsFirstRamp[i].SetActive(true);
                TruckController.ins.firstTrackDropPoints[i].SetActive(false);
                TruckController.ins.ramp1.SetActive(false);
                TruckController.ins.ramp2.SetActive(false);
                if (TruckController.ins.ramp3 != null)
                {
                    TruckController.ins.ramp3.SetActive(false);
                }
            }
        }
        else if (levelNo == 9)
        {
            for (int i = 0; i < TruckController.ins.dumyATVs3rdRamp.Length; i++)
            {
                TruckController.ins.dumyATVs3rdRamp[i].SetActive(true);
                TruckController.ins.thirdTrackDropPoints[i].SetActive(false);
                TruckController.ins.ramp1.SetActive(false);
                TruckController.ins.ramp2.SetActive(false);
                if (TruckController.ins.ramp3 != null)
                {
                    TruckController.ins.ramp3.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Hands the ATV at ATVIndex to the player with bike controls, bike camera and mini-map target.
    /// Once ATVIndex reaches the mission's ATV count, or the level is done, or atvLoad is false, it
    /// completes the level instead. With three ATVs, for example, ATVIndex 3 triggers LevelUp.
    /// </summary>
    public void ATVLoad()
    {
        if ((_Missions[levelNo-1].ATVs.Length > ATVIndex) && (!levelComplete && atvLoad))
        {
            _Missions[levelNo-1].ATVs[ATVIndex].SetActive(true);
            // Clearing the constraints lets physics move the ATV.
            _Missions[levelNo-1].ATVs[ATVIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            bikeControlls.SetActive(true);
            carControls.SetActive(false);
            playerCam.gameObject.SetActive(false);
            bikeCam.gameObject.SetActive(true);
            bikeCam.target = _Missions[levelNo-1].ATVs[ATVIndex].transform;
            playerMiniMapTarget.m_Target = _Missions[levelNo-1].ATVs[ATVIndex];
            TruckController.ins.RampControl();
        }
        else
        {
            levelComplete = true;
            StartCoroutine(LevelUp());
            print("Up at load");
        }
    }
    /// <summary>
    /// Tries the ramps in order, and the first whose mission flag is set and whose array still has
    /// an entry at ATVIndex gets the handover. If ramp1 is flagged but its array is exhausted, a
    /// flagged ramp2 is tried next at the same index. When no branch matches, the level completes.
    /// </summary>
    public void ATVUnload()
    {
        // Normal time is set before any branch, including the one that completes the level.
        Time.timeScale = 1;
        if ((TruckController.ins.ATVsFirstRamp.Length > ATVIndex) && (!levelComplete && atvUnload && _Missions[levelNo - 1].ramp1))
        {
            // Hides every ATV on the ramp so only the indexed one is active and drivable.
            for (int i = 0; i < TruckController.ins.ATVsFirstRamp.Length; i++)
            {
                TruckController.ins.ATVsFirstRamp[i].SetActive(false);
            }
            TruckController.ins.ATVsFirstRamp[ATVIndex].SetActive(true);
            TruckController.ins.ATVsFirstRamp[ATVIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            bikeControlls.SetActive(true);
            carControls.SetActive(false);
            playerCam.gameObject.SetActive(false);
            bikeCam.gameObject.SetActive(true);
            bikeCam.target = TruckController.ins.ATVsFirstRamp[ATVIndex].transform;
            playerMiniMapTarget.m_Target = TruckController.ins.ATVsFirstRamp[ATVIndex];
            TruckController.ins.RampControl();
        }
        else if ((TruckController.ins.ATVsSecondRamp.Length > ATVIndex) && (!levelComplete && atvUnload && _Missions[levelNo-1].ramp2))
        {
            for (int i = 0; i < TruckController.ins.ATVsSecondRamp.Length; i++)
            {
                TruckController.ins.ATVsSecondRamp[i].SetActive(false);
            }
            print(ATVIndex);
            TruckController.ins.ATVsSecondRamp[ATVIndex].SetActive(true);
            TruckController.ins.ATVsSecondRamp[ATVIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            bikeControlls.SetActive(true);
            carControls.SetActive(false);
            playerCam.gameObject.SetActive(false);
            bikeCam.gameObject.SetActive(true);
            bikeCam.target = TruckController.ins.ATVsSecondRamp[ATVIndex].transform;
            playerMiniMapTarget.m_Target = TruckController.ins.ATVsSecondRamp[ATVIndex];
            TruckController.ins.RampControl();
        }
        else if ((TruckController.ins.ATVs3rdRamp.Length > ATVIndex) && (!levelComplete && atvUnload && _Missions[levelNo - 1].ramp3))
        {
            for (int i = 0; i < TruckController.ins.ATVs3rdRamp.Length; i++)
            {
                TruckController.ins.ATVs3rdRamp[i].SetActive(false);
            }
            print(ATVIndex);
            TruckController.ins.ATVs3rdRamp[ATVIndex].SetActive(true);
            TruckController.ins.ATVs3rdRamp[ATVIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            bikeControlls.SetActive(true);
            carControls.SetActive(false);
            playerCam.gameObject.SetActive(false);
            bikeCam.gameObject.SetActive(true);
            bikeCam.target = TruckController.ins.ATVs3rdRamp[ATVIndex].transform;
            playerMiniMapTarget.m_Target = TruckController.ins.ATVs3rdRamp[ATVIndex];
            TruckController.ins.RampControl();
        }
        else
        {
            levelComplete = true;
            StartCoroutine(LevelUp());
            print("Up at Unload with ATV index  :" + ATVIndex);
        }
    }

    /// <summary>
    /// Acts only when atvTransport is set and the level isn't done. It releases the frozen car,
    /// enables its control and engine, and points the chase camera and mini-map at it; otherwise it
    /// returns with no effect.
    /// </summary>
    public void ATVTransport()
    {
        if (!levelComplete && atvTransport)
        {
            PlayerCars[carIndex].SetActive(true);
            PlayerCars[carIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            PlayerCars[carIndex].GetComponent<RCC_CarControllerV3>().canControl = true;
            PlayerCars[carIndex].GetComponent<RCC_CarControllerV3>().StartEngine();
            playerCam.SetPlayerCar(PlayerCars[carIndex]);
            playerMiniMapTarget.m_Target = PlayerCars[carIndex];
        }
        else
        {
            return;
        }
    }

    public void ConvertTimer()
    {
        // Example: 125.4 seconds gives Floor(2.09) = "02" and Floor(5.4) = "05", so the label reads
        // "02:05".
        string miniutes = Mathf.Floor(_Missions[levelNo - 1].myTimer / 60).ToString("00");
        string seconds = Mathf.Floor(_Missions[levelNo - 1].myTimer % 60).ToString("00");
        timerTxt.text = miniutes + ":" + seconds;
    }

    /// <summary>
    /// Switches to the slow motion camera and starts the orbit that Update performs; nothing in
    /// this class sets inStartRotateCam back to false.
    /// </summary>
    public void CameraRotate()
    {
        slowMotionCamera.SetActive(true);
        actionCamera = slowMotionCamera;
        inStartRotateCam = true;
    }
    /// <summary>
    /// Called by name through Invoke in PauseUnPause.
    /// </summary>
    public void TimeStop()
    {
        Time.timeScale = 0;
    }
    public void CarChange(string carName)
    {
        for(int i = 0; i < PlayerCars.Length; i++)
        {
            print(carName);
            // The matching car is spawned as a new instance at the current car's pose, and the
            // instance takes its place as the current car. Every other entry, and the matching
            // one itself, is deactivated.
            if(PlayerCars[i].name == carName)
            {
                print("Inside If");
                // Position and rotation are read from PlayerCars[carIndex] before carIndex is
                // reassigned, so the new car appears where the old one was.
                GameObject car = Instantiate(PlayerCars[i],PlayerCars[carIndex].transform.position,PlayerCars[carIndex].transform.rotation);
                car.name = carName;
                car.SetActive(true);
                PlayerCars[i].SetActive(false);
                PlayerCars[i] = car;
                carIndex = i;
                playerCam.SetPlayerCar(car);
            }
            else
            {
                PlayerCars[i].SetActive(false);
            }
        }
    }
    public void PauseUnPause()
    {
        // Pausing kills the engine, freezes the car and lowers the music, then stops time one
        // second later through TimeStop. Invoke counts scaled time, so that second still passes at
        // normal speed.
        if (pause)
        {
            pause = false;
            Pause_pnl.SetActive(true);
            OnPlay_pnl.SetActive(false);
            PlayerCars[carIndex].GetComponent<RCC_CarControllerV3>().KillEngine();
            PlayerCars[carIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            audioSource.volume = 0.2f;
            Invoke("TimeStop", 1f);
        }
        else if (!pause)
        {
            pause = true;
            Pause_pnl.SetActive(false);
            OnPlay_pnl.SetActive(true);
            PlayerCars[carIndex].GetComponent<RCC_CarControllerV3>().StartEngine();
            PlayerCars[carIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            audioSource.volume = 0.5f;
            // Resuming sets timeScale straight back to 1 and cancels a TimeStop still pending.
            Time.timeScale = 1;
            CancelInvoke("TimeStop");
        }
    }
    /// <summary>
    /// Runs only if no failure was recorded. Odd levels award 250 plus a bonus of 150, adding 400
    /// to the score; even levels award 170 plus 250, adding 420. Levels outside 1 to 10 add nothing
    /// and leave the reward texts as they were.
    /// </summary>
    public IEnumerator LevelUp()
    {
        bikeControlls.SetActive(false);
        carControls.SetActive(false);
        if(!isLevelFail)
        {
            if (LevelUp_pnl != null)
            {
                gameEnd = true;
                isLevelComplete = true;
                int scoreValue = 0;
                int fairValue = 0;
                audioSource.volume = 0.1f;
                PlayerCars[carIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                if (levelNo == 1 || levelNo == 3 || levelNo == 5 || levelNo == 7 || levelNo == 9)
                {
                    scoreValue = 250;
                    fairValue = 150;

                    reward_txt.text = "奖励: " + scoreValue.ToString();
                    fair_txt.text = "额外奖励: " + fairValue.ToString();
                    scoreValue += fairValue;

                    Score(scoreValue);
                }
                else if (levelNo == 2 || levelNo == 4 || levelNo == 6 || levelNo == 8 || levelNo == 10)
                {
                    scoreValue = 170;
                    fairValue = 250;

                    reward_txt.text = "奖励: " + scoreValue.ToString();
                    fair_txt.text = "额外奖励: " + fairValue.ToString();
                    scoreValue += fairValue;

                    Score(scoreValue);
                }
                // Waits briefly in scaled time before swapping the mini-map for the level up
                // panel.
                yield return new WaitForSeconds(0.01f);
                miniMap.SetActive(false);
                LevelUp_pnl.SetActive(true);
            }
            else
            {
                Debug.Log("Error! Level Up Panle Has Not Been Assign");
                yield return new WaitForSeconds(0);
            }
            // The completion event is sent even when the panel is not assigned.
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Levels", "Level" + levelNo);
        }
    }
    /// <summary>
    /// Runs only if LevelUp has not marked completion. It sets its own flags first so a later
    /// LevelUp skips, freezes the car, and after half a second of scaled time swaps the panels and
    /// hides all controls. The failure event is sent whether or not the panel is assigned.
    /// </summary>
    public IEnumerator LevelFail()
    {
        if (!isLevelComplete)
        {
            if (LevelFail_pnl != null)
            {
                isLevelFail = true;
                gameEnd = true;

                PlayerCars[carIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                yield return new WaitForSeconds(0.5f);
                audioSource.volume = 0.1f;
                OnPlay_pnl.SetActive(false);
                miniMap.SetActive(false);
                LevelFail_pnl.SetActive(true);
                carControls.SetActive(false);
                bikeControlls.SetActive(false);
            }
            else
            {
                Debug.Log("Error! LevelFail Panel Has Not Been Assign");
            }
            yield return new WaitForSeconds(0);
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "Levels", "Level" + levelNo);
        }
    }


    /// <summary>
    /// Shows an interstitial, reports completion to LevelManger, then loads the level selection
    /// scene.
    /// </summary>
    public void NextLevel()
    {
        ConsoliAds.Instance.ShowInterstitial(1);
        LevelManger.ins.LevelCompleted(3);
        SceneManager.LoadScene("LevelSelection");
    }
    public void MainMenu()
    {
        SceneManager.LoadScene("InAppPurchase");
    }
    public void Restart()
    {
        ConsoliAds.Instance.ShowInterstitial(2);
        // timeScale is global and outlives scene loads, so it is reset before reloading.
        Time.timeScale = 1;
        SceneManager.LoadScene("MainScene");
    }

    /// <summary>
    /// Adds to the running total stored in PlayerPrefs and shows it. For example, a stored 1000
    /// plus a 400 reward saves and displays 1400.
    /// </summary>
    public void Score(int scoreVal)
    {
        int score = 0;
        score = PlayerPrefs.GetInt("Score");
        score = score + scoreVal;
        PlayerPrefs.SetInt("Score", score);
        totalScore_txt.text = score.ToString();
    }
    public void triggerAudio()
    {
        // Toggles global volume between 0 and 1, and any level above 0 counts as on. volImg[0]
        // marks the muted state and volImg[1] the sound-on state.
        if (AudioListener.volume > 0)
        {
            AudioListener.volume = 0;
            volumeBtn.GetComponent<Image>().sprite = volImg[0]; //muteImg;
        }
        else
        {
            AudioListener.volume = 1;
            volumeBtn.GetComponent<Image>().sprite = volImg[1]; //volumeImg;
        }
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    /// <summary>
    /// Opens a fixed store page through Application.OpenURL, as moregames does below.
    /// </summary>
    public void rateUrl()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.biketransporter");
    }
    public void moregames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    /// <summary>
    /// Tilt, Steering and Buttons each select one of three steering modes in the shared RCC
    /// settings. Each disables its own button and enables the other two, so the disabled button
    /// marks the active mode. Buttons mode clears both steering flags.
    /// </summary>
    public void Tilt()
    {
        RCCSettings.useAccelerometerForSteering = true;
        RCCSettings.useSteeringWheelForSteering = false;
        Tilt_btn.interactable = false;
        Steering_btn.interactable = true;
        Menul_btn.interactable = true;
    }
    public void Steering()
    {
        RCCSettings.useAccelerometerForSteering = false;
        RCCSettings.useSteeringWheelForSteering = true;
        Tilt_btn.interactable = true;
        Steering_btn.interactable = false;
        Menul_btn.interactable = true;
    }
   public void Buttons()
    {
        RCCSettings.useAccelerometerForSteering = false;
        RCCSettings.useSteeringWheelForSteering = false;
        Tilt_btn.interactable = true;
        Steering_btn.interactable = true;
        Menul_btn.interactable = false;
    }

    /// <summary>
    /// Static, so the count survives scene reloads for the life of the process.
    /// </summary>
    private static int ads;
}
