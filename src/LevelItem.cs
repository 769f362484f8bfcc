/*
 * Holds one level's settings: lock state, whether play starts with a car, how many cars to load
 * and unload, the destination count, a time limit in seconds, the top reward and a description.
 */
using UnityEngine;

public class LevelItem 
{
    public string id;

    public string baseName;
    public bool isLocked;
    public bool isStartWithCar;
    public int numOfCarsToLoad;
    public int numOfCarsToUnLoad;
    public int numOfDestinations;
    public int timeSeconds;
    public int maxReward;
    public string description;


    /// <summary>
    /// The parameterless constructor leaves every field at its default: null strings, false flags
    /// and zero counts.
    /// </summary>
    public LevelItem() {
    }

    public LevelItem(string id, string baseName, bool isLocked, bool isStartWithCar, int numOfCarsToLoad, int numOfCarsToUnLoad, int numOfDestinations, int timeSeconds, int maxReward, string description) {
        this.id = id;
        this.baseName = baseName;
        this.isLocked = isLocked;
        this.isStartWithCar = isStartWithCar;
        this.numOfCarsToLoad = numOfCarsToLoad;
        this.numOfCarsToUnLoad = numOfCarsToUnLoad;
        this.numOfDestinations = numOfDestinations;
        this.timeSeconds = timeSeconds;
        this.maxReward = maxReward;
        this.description = description;
    }
}
