/*
 * Plays whole levels through the Play helper: Play.Level starts a level, Play.Do runs script
 * commands such as "park", "wait N", "key Escape" or a button handler name and returns the log,
 * and Play.Screen turns that log into the screen text the assertions search. State lives in the
 * LevelHandler, LevelData and GameManager singletons and in PlayerPrefs, which the tests also read
 * directly. A level loads cars or starts on the truck, the truck drives to its parking and the
 * cars are unloaded into the city. The level ends either at the last unload or at a final truck
 * parking.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests
{
    /// <summary>
    /// Each "park" finishes the parking of the vehicle being driven, so n repeats step through the
    /// next n parkings of the level.
    /// </summary>
    static string Park(int times)
    {
        return Play.Screen(Play.Do(Enumerable.Repeat("park", times).ToArray()));
    }

    /// <summary>
    /// Sends the trigger-stay message once per frame with the zone's own collider, which fills the
    /// parking gauge without driving the vehicle.
    /// </summary>
    static void Stay(GameObject vehicle, GameObject zone, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            vehicle.SendMessage("OnTriggerStay", zone.GetComponent<Collider>());
            Engine.Frame();
        }
    }

    [Fact]
    public void LevelStartsWithItsCountsTimeAndFirstCarByDay()
    {
        string screen = Play.Screen(Play.Level(3));

        // Level 3 carries three cars and is timed at 3 min 40 s; control starts on the first car,
        // with only its slot on the truck open.
        Assert.Contains("CarsLoadingStatus: 0/3", screen);
        Assert.Contains("CarsUnloadingStatus: 0/3", screen);
        Assert.Contains("TotalLevelTime: 03:40", screen);
        Assert.Contains("shown: PlayPanel, NGear, NGlow, LowerPlank, Level3", screen);
        Assert.Contains("driving: CarsToLoad/Car1, truck at (300, 0, 0), open: Slot1", screen);
        // Odd levels get the full daylight intensity of 1.
        Assert.Equal(1, LevelHandler.instance.directionalLight.intensity);
    }

    [Fact]
    public void EvenLevelsAreAtNightAndLevelsWithoutACarStartDriving()
    {
        // Level 2 is even, so the light drops to 0.2 and the night skybox is set.
        Play.Level(2);
        Assert.Equal(0.2f, LevelHandler.instance.directionalLight.intensity);
        Assert.Same(LevelHandler.instance.nightSky, RenderSettings.skybox);

        // Level 5 has no car to load, so the truck is driven at once, an arrow points the way and
        // no plank is shown.
        string screen = Play.Screen(Play.Level(5));
        Assert.Contains("driving: PlayerTruckAndParkingPoints/Truck, truck at (500, 0, 0), open: TrailerParking1", screen);
        Assert.Contains("ArrowPointer", screen);
        Assert.DoesNotContain("Plank", screen);
    }

    [Fact]
    public void HeldCarsStandOnTheTruckOneSlotAfterAnother()
    {
        Play.Level(3);
        string first = Park(1);
        Assert.Contains("CarsLoadingStatus: 1/3", first);
        // After each car parks, control passes to the next car and the next slot opens.
        Assert.Contains("driving: CarsToLoad/Car2, truck at (300, 0, 0), open: Slot2", first);
        Assert.Contains("on truck: Car1;", first);

        string third = Park(1);
        // The third slot is reached over the upper plank, which replaces the lower one.
        Assert.Contains("UpperPlank", third);
        Assert.DoesNotContain("LowerPlank", third);
        Assert.Contains("open: Slot3", third);

        string loaded = Park(1);
        Assert.Contains("CarsLoadingStatus: 3/3", loaded);
        // Once the last car is on, control passes to the truck and its first trailer parking
        // opens.
        Assert.Contains("driving: PlayerTruckAndParkingPoints/Truck", loaded);
        Assert.Contains("open: TrailerParking1", loaded);
        Assert.Contains("on truck: Car1, Car2, Car3;", loaded);
    }

    [Fact]
    public void TruckAtItsDestinationOpensUnloadingAndALevelEndsByUnloading()
    {
        Play.Level(3);
        Park(3);
        // The fourth park is the truck reaching its destination, so the first car drives off and
        // its city parking opens.
        string arrived = Park(1);
        Assert.Contains("driving: CarsToUnload/Car1, truck at (300, 0, 20), open: CarParking1", arrived);
        Assert.Contains("UpperPlank", arrived);
        Assert.Contains("on truck: Car2, Car3;", arrived);

        string unloaded = Park(1);
        Assert.Contains("CarsUnloadingStatus: 1/3", unloaded);
        // After the first unload the lower plank returns for the remaining cars.
        Assert.Contains("LowerPlank", unloaded);
        Assert.Contains("in city: Car1", unloaded);
        // Two more parks unload Car2 and Car3, which completes the level.
        Assert.Contains("LevelCompletePanel", Park(2));
    }

    [Fact]
    public void ALevelEndsAtItsFinalParkingAfterUnloading()
    {
        // Level 4 takes four loads plus the truck drive in five parks, and then two unloads.
        Play.Level(4);
        Assert.Contains("UpperPlank", Park(5));
        Assert.Contains("LowerPlank", Park(2));
        string drivingBack = Park(2);
        Assert.Contains("CarsUnloadingStatus: 4/4", drivingBack);
        // After all four unloads the level is not over yet: a second trailer parking opens, and
        // only parking there completes the level.
        Assert.Contains("open: TrailerParking2", drivingBack);
        Assert.DoesNotContain("LevelCompletePanel", drivingBack);
        Assert.Contains("LevelCompletePanel", Park(1));
    }

    [Fact]
    public void LeavingAZoneEmptiesTheGauge()
    {
        Play.Level(1);
        // Fifty frames of stay half-fill the gauge for a car, and the truck below needs ten; the
        // "park 0.2" command then leaves the gauge at zero with nothing counted.
        Stay(LevelData.instance.carsToLoadOnTruck[0], LevelHandler.instance.carParkingPointsOnTruck[0], 50);
        Assert.Equal(0.5f, LevelHandler.instance.parkingImage.fillAmount, 3);
        string left = Play.Do("park 0.2");
        Assert.Contains("gauge 0.00", left);
        Assert.Contains("CarsLoadingStatus: 0/1", left);

        Play.Level(5);
        Stay(LevelHandler.instance.playerTruck, LevelData.instance.truckParkingPointsInCity[0], 10);
        Assert.Equal(0.5f, LevelHandler.instance.parkingImage.fillAmount, 3);
        Assert.Contains("gauge 0.00", Play.Do("park 0.2"));
    }

    [Fact]
    public void CompletingALevelPaysUnlocksTheNextAndAsksForAnAd()
    {
        // Level 1 has one car, so a single park completes it.
        Play.Level(1);
        string screen = Park(1);
        // The 1000 reward is added to the starting 2000 and saved, and level 2's lock is cleared
        // in PlayerPrefs and in the loaded list.
        Assert.Contains("TotalCashEarned: 1000", screen);
        Assert.Contains("Currency: 3000", screen);
        Assert.Contains("shown: LevelCompletePanel", screen);
        Assert.Equal(3000, PlayerPrefs.GetInt("CTXC_Curreny"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2_isLocked", 1));
        Assert.False(((LevelItem)GameManager.instance.levelsDataList[1]).isLocked);

        // The completion ad is asked for only after a wait, and the game is frozen with a time
        // scale of 0.
        Assert.Contains("Interstitial ad asked at Last", Play.Do("wait 1.5"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void RunningOutOfTimeFailsTheLevelAndItEndsOnlyOnce()
    {
        Play.Level(1);
        // Level 1 is given 80 s: after 79 s the clock shows one second left, and the next second
        // fails the level with no pay.
        Assert.Contains("LevelTimeRunning: 00:01", Play.Do("wait 79"));
        string failed = Play.Screen(Play.Do("wait 1"));
        Assert.Contains("shown: LevelFailedPanel", failed);
        Assert.Contains("Currency: 2000", failed);

        // Once the level has failed, a later park neither completes it, nor pays, nor unlocks
        // level 2.
        string after = Park(1);
        Assert.DoesNotContain("LevelCompletePanel", after);
        Assert.Equal(2000, PlayerPrefs.GetInt("CTXC_Curreny"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level2_isLocked", 1));
    }

    [Fact]
    public void EveryLevelPlaysToItsCompletePanelAndTheLastUnlocksNothing()
    {
        string screen = "";
        foreach (LevelItem level in DataProvider.GetLevelsDataList())
        {
            Play.Level(int.Parse(level.id));
            // Twenty-one parks reach the complete panel and its reward on every level.
            screen = Park(21);
            Assert.Contains("TotalCashEarned: " + level.maxReward, screen);
        }

        // The screen left over is level 10's, which ends with four cars still on the truck and
        // four in the city.
        Assert.Contains("on truck: Car5, Car6, Car7, Car8; in city: Car1, Car2, Car3, Car4", screen);
        Assert.All(GameManager.instance.levelsDataList.Cast<LevelItem>(), level => Assert.False(level.isLocked));
        // Next on the last level has no following level, so the map shows Level10 again.
        Assert.Contains("shown: Level10", Play.Do("OnNextButtonClick", "wait 0.2"));
    }

    [Fact]
    public void HudGearsLightsPauseReplayAndNext()
    {
        Play.Level(1);
        RCC_CarControllerV3 car = LevelData.instance.carsToLoadOnTruck[0].GetComponent<RCC_CarControllerV3>();
        // A new car starts in neutral.
        Assert.True(car.NGear);
        Assert.Contains("drive DriveGlow, reverse ReverseSimple", Play.Do("Drive"));
        Assert.Equal(0, car.currentGear);
        // Reverse sets gear -1 and leaves neutral, and each press swaps which gear button glows.
        Assert.Contains("drive DriveSimple, reverse ReverseGlow", Play.Do("Reverse"));
        Assert.Equal(-1, car.currentGear);
        Assert.False(car.NGear);
        // The head lights button toggles: the first press turns the lights on and the second shows
        // them off.
        Assert.Contains("HeadLights", Play.Do("OnHeadLightsButtonClick"));
        Assert.Contains("lights HeadLightsOff", Play.Do("OnHeadLightsButtonClick"));

        // The first pause asks for a video ad after the wait and freezes time.
        string paused = Play.Do("OnPauseButtonClick", "wait 1.5");
        Assert.Contains("PausePanel", Play.Screen(paused));
        Assert.Contains("Video ad asked", paused);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("PlayPanel", Play.Do("OnResumeButtonClick"));
        Assert.Equal(1, Time.timeScale);
        // A second pause, through Escape, asks for an interstitial instead of a video.
        string again = Play.Do("key Escape", "wait 1.5");
        Assert.Contains("Interstitial ad asked at Pause", again);
        Assert.DoesNotContain("Video ad asked", again);
        // Resuming before the delay runs out asks for no ad and leaves time running.
        Play.Do("OnResumeButtonClick", "OnPauseButtonClick");
        Assert.DoesNotContain("ad asked", Play.Do("OnResumeButtonClick", "wait 1.5"));
        Assert.Equal(1, Time.timeScale);

        Play.Do("park");
        // Replay restarts the level with the loaded count back at zero and time unfrozen.
        Assert.Contains("CarsLoadingStatus: 0/1", Play.Do("OnReplayButtonClick"));
        Assert.Equal(1, Time.timeScale);
        // Completing level 1 a second time adds another 1000, so Next reaches the map with 4000
        // and level 2 shown.
        string map = Play.Do("park", "OnNextButtonClick", "wait 0.2");
        Assert.Contains("== MainScene: Map", map);
        Assert.Contains("Currency: 4000", Play.Screen(map));
        Assert.Contains("shown: Level2", Play.Screen(map));
    }
}
