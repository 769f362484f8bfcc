/*
 * Controls the player's truck, exposes it through a static instance and routes its engine audio
 * into the game mixer group. Holding the truck in a "TrailerParking" zone fills the shared parking
 * bar. When the bar is full the truck snaps to the zone's pose, LevelHandler refreshes city
 * parking and destination points, and the current level may switch on the next car and its spot on
 * the truck. Truck controls then turn off for the car phase. A "TrailerFinalParking" zone
 * completes the level, and leaving either zone resets the bar.
 */
using UnityEngine;

public class PlayerTruck : MonoBehaviour
{
    public GameObject headLights;
    public static PlayerTruck instance;
    int totalChildsOfEngineSound;
    GameObject engineSoundAudioSource;

    private void Awake()
    {
        // Set in Awake so other scripts can reach the truck from their Start, and a second truck
        // would overwrite it.
        instance = this;
    }

    private void Start()
    {
        SetEngineSoundVolume();
    }

    /// <summary>
    /// Works as on the car, so every child under "All Audio Sources" needs an AudioSource.
    /// </summary>
    void SetEngineSoundVolume()
    {
        engineSoundAudioSource = transform.Find("All Audio Sources").gameObject;
        totalChildsOfEngineSound = engineSoundAudioSource.transform.childCount;
        Debug.Log(totalChildsOfEngineSound);
        for (int i = 0; i < totalChildsOfEngineSound; i++)
        {
            engineSoundAudioSource.transform.GetChild(i).GetComponent<AudioSource>().outputAudioMixerGroup = SoundManager.instance.gameSound;
        }
    }


    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("TrailerParking"))
        {
            // Adding 0.05 per physics step reaches the clamped maximum of 1 after about 20 steps.
            LevelHandler.instance.parkingImage.fillAmount = LevelHandler.instance.parkingImage.fillAmount + 0.05f;
            if (LevelHandler.instance.parkingImage.fillAmount == 1)
            {
                transform.position = other.transform.position;
                transform.rotation = other.transform.rotation;

               LevelHandler.instance.CheckParkingStatusOfCarsInCity();
                LevelHandler.instance.UpdateTruckDestinationPoints();

                // Level 5 reopens truck spot 0 and the first car in the list each time while
                // loading is unfinished.
                if (LevelHandler.instance.level == 5 && LevelHandler.instance.numOfCarsLoaded != LevelHandler.instance.numOfCarsToLoad)
                {
                    LevelHandler.instance.carParkingPointsOnTruck[0].SetActive(true);
                    LevelData.instance.carsToLoadOnTruck[0].SetActive(true);
                }
                else if (LevelHandler.instance.level == 7 && LevelHandler.instance.numOfCarsLoaded != LevelHandler.instance.numOfCarsToLoad)
                {
                    // numOfDestinationCovers is read after UpdateTruckDestinationPoints. With 3
                    // covers, level 7 opens truck spot 2, and the car whose index equals the
                    // loaded count, so car 2 when two cars are loaded.
                    LevelHandler.instance.carParkingPointsOnTruck[LevelHandler.instance.numOfDestinationCovers - 1].SetActive(true);
                    LevelData.instance.carsToLoadOnTruck[LevelHandler.instance.numOfCarsLoaded].SetActive(true);
                }
                else if(LevelHandler.instance.level == 9)
                {
                    // Level 9 changes phase at two cars: with two loaded it checks city parking so
                    // unloading can start, and with two unloaded it opens the truck spot at
                    // numOfDestinationCovers minus 3.
                    if (LevelHandler.instance.numOfCarsLoaded == 2 && LevelHandler.instance.numOfCarsUnLoaded < LevelHandler.instance.numOfCarsToUnLoad)
                    {
                        LevelHandler.instance.CheckParkingStatusOfCarsInCity();
                    }
                    else if(LevelHandler.instance.numOfCarsUnLoaded == 2 && LevelHandler.instance.numOfCarsLoaded < LevelHandler.instance.numOfCarsToLoad)
                    {
                        LevelHandler.instance.carParkingPointsOnTruck[LevelHandler.instance.numOfDestinationCovers - 3].SetActive(true);
                        LevelData.instance.carsToLoadOnTruck[LevelHandler.instance.numOfCarsLoaded].SetActive(true);
                    }
                }
                else if(LevelHandler.instance.level == 10)
                {
                    // Level 10 splits at four: four loaded starts city unloading, and four
                    // unloaded resumes loading up to eight cars, using numOfDestinationCovers
                    // minus 5 as the spot index.
                    if(LevelHandler.instance.numOfCarsLoaded == 4 && LevelHandler.instance.numOfCarsUnLoaded < 4)
                    {
                        LevelHandler.instance.CheckParkingStatusOfCarsInCity();
                    }
                    else if (LevelHandler.instance.numOfCarsLoaded < 8 && LevelHandler.instance.numOfCarsUnLoaded == 4)
                    {
                        LevelHandler.instance.carParkingPointsOnTruck[LevelHandler.instance.numOfDestinationCovers - 5].SetActive(true);
                        LevelData.instance.carsToLoadOnTruck[LevelHandler.instance.numOfCarsLoaded].SetActive(true);
                    }
                }
                
                // Controls turn off on every full bar, whichever level branch ran, and the zone is
                // hidden so it cannot fire again.
                LevelHandler.instance.DisablePlayerTruckControls();
                other.gameObject.SetActive(false);
            }
        }
        else if (other.gameObject.CompareTag("TrailerFinalParking"))
        {
            LevelHandler.instance.parkingImage.fillAmount = LevelHandler.instance.parkingImage.fillAmount + 0.05f;
            if (LevelHandler.instance.parkingImage.fillAmount == 1)
            {
                // A full bar in the final zone ends the level without touching truck controls.
                PlayUI.instance.LevelComplete();
                Debug.Log("LevelComplete");
                other.gameObject.SetActive(false);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("TrailerParking") || other.gameObject.CompareTag("TrailerFinalParking"))
        {
            // Exiting resets progress, so the truck must stay in the zone until the bar is full.
            LevelHandler.instance.parkingImage.fillAmount = 0;
        }
    }
}
