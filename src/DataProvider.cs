/*
 * Builds the game's fixed catalogue, with every value written inline. Each call returns a new
 * ArrayList of truck colour upgrades, rim upgrades or levels. The game manager loads these lists
 * once and then applies saved lock states on top, so the order and ids here are relied on
 * elsewhere.
 */
using UnityEngine;
using System.Collections;

public class DataProvider
{

    /// <summary>
    /// Order matters here. The saved-state loader starts at index 1, so the lock state of the first
    /// colour is never read back from saved preferences.
    /// </summary>
    public static ArrayList GetTruckColorsDataList()
    {
        ArrayList data = new ArrayList();
        data.Add(new UpgradeItem("1", "Red", false, 0));
        data.Add(new UpgradeItem("2", "Blue", true, 500));
        data.Add(new UpgradeItem("3", "Yellow", true, 800));
        data.Add(new UpgradeItem("4", "Green", true, 1200));
        data.Add(new UpgradeItem("5", "White", true, 1400));
		return data;
    }

    /// <summary>
    /// The first rim is also skipped by the saved-state loader, which begins at index 1, just as it
    /// does for colours.
    /// </summary>
    public static ArrayList GetTruckRimsDataList()
    {
        ArrayList data = new ArrayList();
        data.Add(new UpgradeItem("1", "Rim1", false, 0));
        data.Add(new UpgradeItem("2", "Rim2", true, 500));
        data.Add(new UpgradeItem("3", "Rim3", true, 1000));
        data.Add(new UpgradeItem("4", "Rim4", true, 1500));
        data.Add(new UpgradeItem("5", "Rim5", true, 2000));
        return data;
    }
    /// <summary>
    /// Each id must stay equal to the level's 1-based position. On completion the id is parsed as
    /// an int and used as the list index of the level to unlock, so finishing id "3" unlocks index
    /// 3, which is Level4. The loader also reads indexes 0 and 1, so the list needs at least two
    /// levels.
    /// </summary>
    public static ArrayList GetLevelsDataList()
    {
        ArrayList data = new ArrayList();
        data.Add(new LevelItem("1", "Level1", false, true, 1, 0, 0, 80, 1000, "Level 01\n Load car on truck and earn 1000 cash!"));
        data.Add(new LevelItem("2", "Level2", true, true, 2, 0, 1, 180, 1500,"Level 02\n Load two cars on truck and drive to destination within given time!"));
        data.Add(new LevelItem("3", "Level3", true, true, 3, 3, 1, 220, 2000,"Level 03\n Earn 2000 cash,load three cars and unload at destination!"));
		data.Add(new LevelItem("4", "Level4", true, true, 4, 4, 2, 300, 2500,"Level 04\n Load four cars on truck, unload at destination and drive back!"));
		data.Add(new LevelItem("5", "Level5", true, false, 1, 0, 2, 120, 3000,"Level 05\n Drive to destination, load car and drive back within time!"));
		data.Add(new LevelItem("6", "Level6", true, true, 1, 1, 1, 120, 3500,"Level 06\n Earn 3500 cash, Load car and deliver to the customer !"));
		data.Add(new LevelItem("7", "Level7", true, false, 3, 0, 4, 220, 4000,"Level 07\n Load 3 cars and drive back to station within time!"));
		data.Add(new LevelItem("8", "Level8", true, true, 3, 3, 3, 220, 4500,"Level 08\n Load cars, deliver to the customers and earn 4500 cash!"));
		data.Add(new LevelItem("9", "Level9", true, true, 4, 2, 5, 300, 5000,"Level 09\n Earn 5000 cash, load cars and unload at the destinations !"));
        data.Add(new LevelItem("10", "Level10", true, true, 8, 4, 9, 500, 5500,"Level 10\n Load cars on truck, unload at destination and drive back!"));

        return data;
    }
}
