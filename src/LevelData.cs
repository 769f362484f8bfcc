/*
 * Holds one level's placed objects: parking points, cars to load and unload, and the truck start
 * pose. On Start it moves the player's truck rig to that pose, then either hands over driving or
 * shows the first car to load.
 */
using UnityEngine;

public class LevelData : MonoBehaviour
{
    public GameObject []carParkingPointsInCity;
    public GameObject []truckParkingPointsInCity;
    public GameObject []carsToLoadOnTruck;
    public GameObject[] carsToUnLoadFromTruck;
    public GameObject truckStartPosition;
    public static LevelData instance;
	// Use this for initialization
	void Start ()
    {
        // Read by LevelHandler, so it must be set before any loading or unloading call.
        instance = this;
        SetData();
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    private void SetData()
    {
        LevelHandler.instance.playerTruckAndParkingPoints.transform.position = truckStartPosition.transform.position;
        LevelHandler.instance.playerTruckAndParkingPoints.transform.rotation = truckStartPosition.transform.rotation;
        // Levels flagged to start with a car show the first car, its truck slot and the lower
        // plank instead of enabling driving.
        if (!GameManager.instance.selectedLevel.isStartWithCar)
        {
            LevelHandler.instance.EnablePlayerTruckControls();
        }
        else
        {
            carsToLoadOnTruck[LevelHandler.instance.numOfCarsLoaded].SetActive(true);
            LevelHandler.instance.lowerPlank.SetActive(true);
            LevelHandler.instance.carParkingPointsOnTruck[LevelHandler.instance.numOfDestinationCovers].SetActive(true);
        }
    }
}
