/*
 * Runs the player car's part of moving cars between the truck and the city. On start it hands its
 * controller, camera target and headlights to the UI and camera, and routes its engine audio into
 * the game mixer group. Each physics step inside a tagged parking trigger fills the shared parking
 * bar. At a full bar the car hides itself and LevelHandler places it, then the level and car
 * counts decide whether the truck drives again or the level ends.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour
{
    public GameObject headLights;
    GameObject engineSoundAudioSource;
    int totalChildsOfEngineSound;

    // Start is called before the first frame update
    void Start()
    {
        PlayUI.instance.SetGears(GetComponent<RCC_CarControllerV3>());
        LevelHandler.instance.playerCamera.GetComponent<RCC_Camera>().SetTarget(gameObject);
        LevelHandler.instance.playerCamera.GetComponent<RCC_Camera>().cameraMode = RCC_Camera.CameraMode.TPS;
        PlayUI.instance.SetHeadLightsObject(headLights.gameObject);

        SetEngineSoundVolume();

    }

    /// <summary>
    /// Each direct child of the "All Audio Sources" child must carry an AudioSource, and each one
    /// is routed to SoundManager's gameSound mixer group so its volume follows that group.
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
        if (other.gameObject.CompareTag("ParkingOnTruck"))
        {
            // Unity's Image clamps fillAmount to 0..1, so adding 0.01 per physics step lands on
            // exactly 1 after about 100 steps, which is two seconds at the default 0.02 s fixed
            // step.
            LevelHandler.instance.parkingImage.fillAmount = LevelHandler.instance.parkingImage.fillAmount + 0.01f;
            if (LevelHandler.instance.parkingImage.fillAmount == 1)
            {
                gameObject.SetActive(false);
                LevelHandler.instance.LoadThisCarOnTruck(gameObject.name, other.gameObject.transform);

                // The counts are read after LoadThisCarOnTruck has run: level 4 gives control back
                // to the truck only once every car is loaded, while level 7 does so after each
                // car.
                if (LevelHandler.instance.level == 4 && LevelHandler.instance.numOfCarsLoaded == LevelHandler.instance.numOfCarsToLoad)
                {
                    LevelHandler.instance.EnablePlayerTruckControls();
                }
                else if (LevelHandler.instance.level == 7)
                {
                    LevelHandler.instance.EnablePlayerTruckControls();
                }
                // Hiding the used spot on the truck stops it from filling the bar again.
                other.gameObject.SetActive(false);
                LevelHandler.instance.UpdateCarsLoadingStatus();
            }
        }
        else if (other.gameObject.CompareTag("CarParkingInCity"))
        {
            // At 0.05 per step the bar fills in about 20 physics steps, five times faster than
            // loading onto the truck.
            LevelHandler.instance.parkingImage.fillAmount = LevelHandler.instance.parkingImage.fillAmount + 0.05f;
            if (LevelHandler.instance.parkingImage.fillAmount == 1)
            {
                gameObject.SetActive(false);

                LevelHandler.instance.ParkThisCarInCity(gameObject.name, other.gameObject.transform);

                Destroy(other.gameObject);


                if (LevelHandler.instance.level == 4 && LevelHandler.instance.numOfCarsUnLoaded == LevelHandler.instance.numOfCarsToUnLoad)
                {
                    LevelHandler.instance.EnablePlayerTruckControls();
                }
                else if (LevelHandler.instance.level == 8)
                {
                    // On level 8 the truck drives again while cars remain to unload, and the last
                    // car completes the level instead.
                    if (LevelHandler.instance.numOfCarsUnLoaded != LevelHandler.instance.numOfCarsToUnLoad)
                    {
                        Debug.Log("Parked");
                        LevelHandler.instance.EnablePlayerTruckControls();
                    }
                    else
                    {
                        Debug.Log("LevelComplete");
                        PlayUI.instance.LevelComplete();
                    }
                }
                else if (LevelHandler.instance.level == 10 && LevelHandler.instance.numOfCarsUnLoaded == LevelHandler.instance.numOfCarsToUnLoad)
                {
                    LevelHandler.instance.EnablePlayerTruckControls();
                }
            }
            // This runs on every stay step inside a city spot, not only when the bar completes.
            LevelHandler.instance.UpdateCarsUnLoadingStatus();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("ParkingOnTruck") || other.gameObject.CompareTag("CarParkingInCity"))
        {
            // Leaving a spot before the bar is full throws away the progress.
            LevelHandler.instance.parkingImage.fillAmount = 0;
        }
    }
}
