/*
 * Runs a level's truck loading and unloading flow. Awake reads the selected level's settings from
 * GameManager, resets the counters, activates the level object, sets the environment and starts a
 * one-second countdown. Each load, unload or destination call bumps a counter, and per-level
 * branches then either reveal the next car and slot or give driving back through
 * EnablePlayerTruckControls. CheckLevelStatus decides completion. The three counters index
 * LevelData's arrays and carParkingPointsOnTruck, so each must stay below the matching array's
 * length whenever it is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelHandler : MonoBehaviour
{

    public static LevelHandler instance;

    [HideInInspector]
    public int numOfCarsToLoad;
    [HideInInspector]
    public int numOfCarsToUnLoad;
    [HideInInspector]
    public int numOfDestinations;
    [HideInInspector]
    public int numOfCarsLoaded;
    [HideInInspector]
    public int numOfCarsUnLoaded;
    [HideInInspector]
    public int numOfDestinationCovers;
    [HideInInspector]
    public int level;

    private int totalLevelTime;
    private int min;
    private int sec;

    public GameObject playerTruckAndParkingPoints;
    public GameObject playerTruck;
    public GameObject lowerPlank;
    public GameObject upperPlank;
    public GameObject playerCamera;
    public GameObject carsOnDummyTruck;
    public GameObject dummyCarsInCity;
    public GameObject parkingPointsObjectOnTruck;
    public GameObject[] carParkingPointsOnTruck;
    public GameObject[] levels;

    private GameObject car;

    public Image parkingImage;
    public GameObject parkingPointer;
    public GameObject arrowPointer;

    public Text carsLoadingStatusText;
    public Text carsUnloadingStatusText;
    public Text totalLevelTimeText;
    public Text LevelTimeRunningText;

    public Material nightSky;
    public Light directionalLight;
    void Awake()
    {
        // SetDefaults runs in Awake so the level object, and with it LevelData, is active before
        // any Start runs.
        instance = this;
        SetDefaults();
    }

    void SetDefaults()
    {
        // Normal time flow is needed for the countdown's WaitForSeconds to advance.
        Time.timeScale = 1.0f;
        level = System.Convert.ToInt32(GameManager.instance.selectedLevel.id);
        numOfCarsToLoad = GameManager.instance.selectedLevel.numOfCarsToLoad;
        numOfCarsToUnLoad = GameManager.instance.selectedLevel.numOfCarsToUnLoad;
        numOfDestinations = GameManager.instance.selectedLevel.numOfDestinations;
        totalLevelTime = GameManager.instance.selectedLevel.timeSeconds;
       
        numOfCarsLoaded = 0;
        numOfCarsUnLoaded = 0;
        numOfDestinationCovers = 0;
        UpdateCarsLoadingStatus();
        UpdateCarsUnLoadingStatus();
        // levels is 1-based by id, so level 1 activates levels[0]; the level must be between 1 and
        // levels.Length.
        levels[level-1].SetActive(true);
        SetEnvironment();
        SetLevelTime();
    }

    void SetLevelTime()
    {
        // Example: 150 seconds gives min = 2 and sec = 150 - 120 = 30, shown as "02:30".
        min = Mathf.FloorToInt(totalLevelTime / 60f);
        sec = Mathf.FloorToInt(totalLevelTime - min * 60);
        totalLevelTimeText.text = string.Format("{00:00}:{01:00}", min, sec);

        StartCoroutine("TimeLeft");
    }

    void SetEnvironment()
    {
        // Even-numbered levels get the night skybox and a dim light; odd levels keep the scene
        // defaults.
        if(level%2== 0)
        {
            RenderSettings.skybox = nightSky;
            directionalLight.intensity = 0.2f;
        }
    }
    public void LoadThisCarOnTruck(string car, Transform carPosition)
    {
        this.car = null;
        // Find matches a direct child by name; the copy on the dummy truck takes the slot's pose
        // and is shown.
        this.car = carsOnDummyTruck.transform.Find(car).gameObject;
        this.car.transform.position = carPosition.position;
        this.car.transform.rotation = carPosition.rotation;
        this.car.SetActive(true);
        parkingImage.fillAmount = 0.0f;
        numOfCarsLoaded++;
        // Levels below 7 and level 8 use the generic check; any level number with no branch does
        // nothing more here.
        if (level < 7 || level == 8)
        {
            CheckParkingStatusOnTruck();
        }
        else if(level == 9)
        {
            // Level 9 example: after the first load the count is 1, so the next slot appears;
            // after the second the truck drives.
            if(numOfCarsLoaded<2)
            {
                CheckParkingStatusOnTruck();
            }
            else
            {
                EnablePlayerTruckControls();
            }
        }
        else if(level == 10)
        {
            // On level 10, loading continues until four cars are on board, but only before the
            // first destination is reached; after that, each load hands the truck back.
            if (numOfCarsLoaded < 4 && numOfDestinationCovers == 0)
            {
                CheckParkingStatusOnTruck();
            }
            else
            {
                EnablePlayerTruckControls();
            }
        }
    }

    void CheckParkingStatusOnTruck()
    {
        // While cars remain, the loaded count is the index of the next slot and car; for example,
        // count 1 reveals index 1.
        if(numOfCarsLoaded != numOfCarsToLoad)
        {
            carParkingPointsOnTruck[numOfCarsLoaded].SetActive(true);
            LevelData.instance.carsToLoadOnTruck[numOfCarsLoaded].SetActive(true);

            // The third car, at index 2, swaps the lower plank for the upper one.
            if (numOfCarsLoaded == 2)
            {
                lowerPlank.SetActive(false);
                upperPlank.SetActive(true);
            }
        }
        else
        {
            CheckLevelStatus();
        }
    }

    public void ParkThisCarInCity(string car, Transform carPosition)
    {
        this.car = null;
        this.car = dummyCarsInCity.transform.Find(car).gameObject;
        this.car.transform.position = carPosition.position;
        this.car.transform.rotation = carPosition.rotation;
        this.car.SetActive(true);
        parkingImage.fillAmount = 0.0f;
        numOfCarsUnLoaded++;

        // Level 9 gives back driving after the first two unloads only, and level 10 after every
        // unload but the last.
        if (level < 7)
        {
            CheckParkingStatusOfCarsInCity();
        }
        else if(level == 9)
        {
            if(numOfCarsUnLoaded==1 || numOfCarsUnLoaded == 2)
            {
                EnablePlayerTruckControls();
            }
        }
        else if(level == 10)
        {
            if(numOfCarsUnLoaded<numOfCarsToUnLoad)
            {
                EnablePlayerTruckControls();
            }
        }
    }

    public void CheckParkingStatusOfCarsInCity()
    {
        if(numOfCarsUnLoaded != numOfCarsToUnLoad)
        {
            // The city car at the current index takes its dummy counterpart's pose while that
            // counterpart is hidden, so the car seems to leave the truck. Its name must match a
            // child of carsOnDummyTruck.
            carsOnDummyTruck.transform.Find(LevelData.instance.carsToUnLoadFromTruck[numOfCarsUnLoaded].name).gameObject.SetActive(false);
            LevelData.instance.carsToUnLoadFromTruck[numOfCarsUnLoaded].transform.position = carsOnDummyTruck.transform.Find(LevelData.instance.carsToUnLoadFromTruck[numOfCarsUnLoaded].name).transform.position;
            LevelData.instance.carsToUnLoadFromTruck[numOfCarsUnLoaded].transform.rotation = carsOnDummyTruck.transform.Find(LevelData.instance.carsToUnLoadFromTruck[numOfCarsUnLoaded].name).transform.rotation;
            LevelData.instance.carParkingPointsInCity[numOfCarsUnLoaded].SetActive(true);
            LevelData.instance.carsToUnLoadFromTruck[numOfCarsUnLoaded].SetActive(true);
            // Example: with 4 to unload and 2 done, 2 remain, so the lower plank returns.
            if(numOfCarsToUnLoad-numOfCarsUnLoaded == 2)
            {
                lowerPlank.SetActive(true);
                upperPlank.SetActive(false);
            }
        }
        else
        {
            CheckLevelStatus();
        }
    }

    public void UpdateTruckDestinationPoints()
    {
        // Only counts the destination and clears the fill; the status check happens elsewhere.
        parkingImage.fillAmount = 0.0f;
        numOfDestinationCovers++;
    }

    void CheckTruckDestinationsStatus()
    {
        // Reveals the next destination while some remain; otherwise defers to CheckLevelStatus.
        if (numOfDestinationCovers != numOfDestinations)
        {
            LevelData.instance.truckParkingPointsInCity[numOfDestinationCovers].SetActive(true);

        }
        else
        {
            CheckLevelStatus();
        }
    }

    void CheckLevelStatus()
    {
        // Level 1 completes as soon as every car is loaded.
        if(level == 1)
        {
            if (numOfCarsLoaded == numOfCarsToLoad)
            {
                Debug.Log("LevelComplete");
                PlayUI.instance.LevelComplete();
            }
        }
        else if(level == 2)
        {
            // Level 2 only gives driving back after loading.
            if(numOfCarsLoaded == numOfCarsToLoad)
            {
                EnablePlayerTruckControls();
            }
        }
        else if(level == 3 || level == 6)
        {
            // Levels 3 and 6 drive until all destinations are covered, then start unloading. The
            // second check runs in the same call, so the call after the last unload completes the
            // level.
            if(numOfCarsLoaded == numOfCarsToLoad)
            {
                if(numOfDestinationCovers != numOfDestinations)
                {
                    EnablePlayerTruckControls();
                }
                else
                {
                    if (numOfCarsUnLoaded != numOfCarsToUnLoad)
                    {
                        CheckParkingStatusOfCarsInCity();
                    }
                }
            }
            if(numOfCarsLoaded == numOfCarsToLoad && numOfCarsUnLoaded == numOfCarsToUnLoad && numOfDestinationCovers == numOfDestinations)
            {
                Debug.Log("LevelComplete");
                PlayUI.instance.LevelComplete();
            }
        }
        else if(level == 4)
        {
            // Level 4 drives once before any destination, then unloads until the unloaded count
            // equals numOfCarsToLoad.
            if(numOfCarsLoaded == numOfCarsToLoad)
            {
                if (numOfDestinationCovers == 0)
                {
                    EnablePlayerTruckControls();
                }
                else
                {
                    if (numOfCarsUnLoaded != numOfCarsToLoad)
                    {
                        CheckParkingStatusOfCarsInCity();
                    }
                }
            }
        }
        else if(level == 5)
        {
            // Level 5 gives driving back only while destinations remain.
            if(numOfCarsLoaded == numOfCarsToLoad && numOfDestinationCovers<numOfDestinations)
            {
                EnablePlayerTruckControls();
            }
        }
        else if(level == 8)
        {
            if(numOfCarsLoaded == numOfCarsToLoad)
            {
                EnablePlayerTruckControls();
            }
        }
    }

    public void EnablePlayerTruckControls()
    {
        // Hides both planks, enables the controller and frees the rigidbody. It then points the
        // camera and gears at the truck and shows the destination at index numOfDestinationCovers.
        lowerPlank.SetActive(false);
        upperPlank.SetActive(false);
        playerTruck.GetComponent<RCC_CarControllerV3>().enabled = true;
        playerTruck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        playerTruck.GetComponent<Rigidbody>().isKinematic = false;
        playerTruck.SetActive(true);
        playerCamera.GetComponent<RCC_Camera>().SetTarget(playerTruck.gameObject);
        arrowPointer.SetActive(true);
        PlayUI.instance.SetGears(playerTruck.GetComponent<RCC_CarControllerV3>());
        LevelData.instance.truckParkingPointsInCity[numOfDestinationCovers].SetActive(true);
        // Parenting makes the slots on the truck travel with it while driving.
        parkingPointsObjectOnTruck.transform.SetParent(playerTruck.transform);
        PlayUI.instance.SetHeadLightsObject(PlayerTruck.instance.headLights.gameObject);
    }

    public void DisablePlayerTruckControls()
    {
        // The upper plank is used when more than two cars remain or either upper slot, index 2 or
        // 3, is shown. carParkingPointsOnTruck therefore needs at least four entries.
        if((numOfCarsToUnLoad-numOfCarsUnLoaded)>2 || carParkingPointsOnTruck[2].activeInHierarchy || carParkingPointsOnTruck[3].activeInHierarchy)
        {
            upperPlank.SetActive(true);
        }
        else
        {
            lowerPlank.SetActive(true);
        }
        playerTruck.GetComponent<RCC_CarControllerV3>().enabled = false;
        // Freezing and going kinematic pin the truck while cars are moved onto or off it.
        playerTruck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        playerTruck.GetComponent<Rigidbody>().isKinematic = true;
        arrowPointer.SetActive(false);
        // Unparenting leaves the slots where the truck stopped.
        parkingPointsObjectOnTruck.transform.parent = null;
    }
    public void UpdateCarsLoadingStatus()
    {
        carsLoadingStatusText.text = numOfCarsLoaded + "/" + numOfCarsToLoad;
    }

    public void UpdateCarsUnLoadingStatus()
    {
        // The unload counter text changes only on levels that have cars to unload.
        if(numOfCarsToUnLoad>0)
        {
            carsUnloadingStatusText.text = numOfCarsUnLoaded + "/" + numOfCarsToUnLoad;
        }
    }

    IEnumerator TimeLeft()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            // Example: 61 seconds becomes 60, shown as "01:00".
            totalLevelTime -= 1;
            min = Mathf.FloorToInt(totalLevelTime / 60f);
            sec = Mathf.FloorToInt(totalLevelTime - min * 60);
            LevelTimeRunningText.text = string.Format("{00:00}:{01:00}", min, sec);

            // Failure fires on the tick that reaches exactly zero.
            if(totalLevelTime==0)
            {
                PlayUI.instance.LevelFailed();
            }
        }
    }
}
