using UnityEngine;
using System.Collections;

/// <summary>
/// GameManager is a singleton and would live between scene, Contains game state status,game data and global level events
/// </summary>
public class GameManager : MonoBehaviour
{
    //Static singleton property
    public static GameManager instance
    {
        // This is a lazy lookup used when instance is read before Awake. If the scene has no
        // GameManager, _instance.gameObject throws.
        get
        {
            //If _instance hasn't been set yet, we grab it from the scene!
            //This will only happen the first time this reference is used.
            if(_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GameManager>();
               DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
    private static GameManager _instance = null;
    //Flag to toggle to show debug-logs in the console 
    public bool ShowDebugLogs;

    // Game Data in array list
    public ArrayList levelsDataList;
    public ArrayList colorsDataList;
    public ArrayList rimsDataList;

    // Game State flags
    [HideInInspector]
    public bool isGameFirstLoop;
    [HideInInspector]
    public bool isRewardedVideoAvailable;
    [HideInInspector]
    public bool isVideoRewardEarned;

    //Game Coins
    [HideInInspector]
    public int curreny;

    // Selected Item data
    public LevelItem selectedLevel;
    public UpgradeItem selectedColor;
    public UpgradeItem selectedRim;

    [HideInInspector]
    public bool isGamePaused, isGameEnded,isSettingsOn,isUnityAdShown;

	public static bool applicationIsQuitting;

    /// <summary>
    /// initializing game data
    /// </summary>
    void Awake()
    {
        Debug.Log("Awake Called");
        // A scene that contains its own GameManager brings a duplicate when reloaded. Only the
        // first copy is kept.
        if (_instance == null)
        {
            //If I am the first instance, make me the Singleton
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            //If a Singleton already exists and you find
            //another reference in scene, destroy it!
            if (this != _instance)
                Destroy(this.gameObject);
        }
    }
    void Update()
    {

    }
    /// <summary>
    /// Start runs once for the persistent object, so these resets and the PlayerPrefs load happen
    /// once per app run.
    /// </summary>
    void Start()
    {
        Debug.Log("Start Called");
        isGamePaused = false;
        isGameEnded = false;
        isGameFirstLoop = true;
        isRewardedVideoAvailable = false;
        isVideoRewardEarned = false;
        isUnityAdShown = false;
        selectedLevel = null;
        selectedColor = null;
        selectedRim = null;
        SetData();
        SetSavedStates();
    }
    void OnEnable()
    {
        Debug.Log("OnEnable Called");
    }
    void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit Called");
        applicationIsQuitting = true;
    }
    void OnDisable()
    {
        Debug.Log("OnDisable Called");
        // OnApplicationQuit runs before OnDisable on quit, so the map scene is not built while the
        // app is closing.
        if (!applicationIsQuitting)
        {
            NavigationManager.instance.ReplaceScene(GameScene.MAP);
        }
    }
    void OnDestroy()
    {
        Debug.Log("OnApplicationQuit Called");
        applicationIsQuitting = true;
    }
    //SETTING GAMEDATA
    void SetData()
    {
        //SETTING GAME LEVELS
        levelsDataList = DataProvider.GetLevelsDataList();
        //LOADING TRUCK COLORS AND RIMS DATA FOR CUSTOMIZATION
        colorsDataList = DataProvider.GetTruckColorsDataList();
        rimsDataList = DataProvider.GetTruckRimsDataList();
    }
    //INITIALIZE SAVED GAME STATUS AND SELCETED COLORR AND RIMS FOR TRUCK
    void SetSavedStates()
    {
        //FOR GAME COINS
        curreny = PlayerPrefs.GetInt("CTXC_Curreny", 0);
        // A stored balance of zero, including a missing key, triggers a 2000 starting grant.
        if (curreny == 0)
        {
            UpdateCurrencyStatus(GameUtils.START_CURRENCY);
        }
        int colorStatus = 0;
        //UNLOCK COLOR
        UpgradeItem ct = null;
        // Index 0 is the free default item, so the loop starts at 1. A missing key defaults to 1,
        // which means locked.
        for (int i = 1; i < colorsDataList.Count; i++)
        {
            ct = colorsDataList[i] as UpgradeItem;
            colorStatus = PlayerPrefs.GetInt(ct.baseName + "_isLocked",1);
            if (colorStatus == 0)
            {
                ct.isLocked = false;
            }  
        }

        //UNLOCK RIMS
        int rimStatus = 0;
        UpgradeItem rt = null;
        for (int i = 1; i < rimsDataList.Count; i++)
        {
            rt = rimsDataList[i] as UpgradeItem;
            rimStatus = PlayerPrefs.GetInt(rt.baseName + "_isLocked",1);
            if (rimStatus == 0)
            {
                rt.isLocked = false;
            }
        }

		// Level 2's lock key serves as the first-run marker. While it is still locked, only Level1
		// is written as unlocked. Once Level 2 is unlocked, every level's saved flag is applied.
		int levelStatus = PlayerPrefs.GetInt ((levelsDataList[1] as LevelItem).baseName + "_isLocked", 1);
		if (levelStatus == 1) 
		{
			PlayerPrefs.SetInt ((levelsDataList[0] as LevelItem).baseName + "_isLocked", 0);
			PlayerPrefs.SetInt ((levelsDataList[0] as LevelItem).baseName + "_earnedStars", 0);



			PlayerPrefs.Save();
		}
		else
		{


			//UNLOCK LEVELS
			LevelItem lt = null;
			for (int i = 0; i < levelsDataList.Count; i++)
			{
				lt = levelsDataList[i] as LevelItem;
				levelStatus = PlayerPrefs.GetInt(lt.baseName + "_isLocked",1);
				if (levelStatus == 0)
				{
					lt.isLocked = false;
				}
			}

		}

    }

    //LOG DEBUGGING
    public void LogDebug(string message)
    {
        if (ShowDebugLogs)
        {
            Debug.Log("GameManager >> " + message);
        }
    }
    //LOG DEBUGGING ERROR

    void LogErrorDebug(string message)
    {
        if (ShowDebugLogs)
        {
            Debug.LogError("GameManager >> " + message);
        }
    }
    //UPDATING GAME COINS
    public void UpdateCurrencyStatus(int value)
    {
        // The value is not bounded, so negative amounts act as spending. Every change, including
        // level rewards, sets isVideoRewardEarned.
        curreny += value;
		PlayerPrefs.SetInt("CTXC_Curreny",curreny);
        PlayerPrefs.Save();
        isVideoRewardEarned = true;
    }
}
