// The scenes and prefabs that the engine would load, built in code: just the objects, names, tags and
// fields that the game's scripts look up. Art (textures, sprites, clips, the live scene) is blank
// placeholders named after what they stand for. UI that the scripts slide in waits below the screen.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds the objects the game's scripts look up: MakeAssets makes the shared prefabs and materials
/// once, and MainScene and GamePlay are the builders Host registers for scene loads. Hidden things
/// follow Host.Visible: inactive objects, popups at scale zero and slide-in UI placed at OffScreen.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Slide-in UI starts this far down; Host.Visible treats anything at or below it as hidden
    /// until a script moves it up.
    /// </summary>
    public const float OffScreen = -1000;
    /// <summary>
    /// Shared by the customization screen, which is handed them, and Host.Print, which reports
    /// their textures.
    /// </summary>
    public static Material truckBody, truckRim;
    /// <summary>
    /// Made once in MakeAssets and handed to NavigationManager whenever MainScene is built.
    /// </summary>
    static GameObject gdpr, mainMenu, map, customization, loading;
    static Texture[] truckColors, truckRims;
    /// <summary>
    /// Level numbers, counted from 1, whose last trailer zone is retagged as the final parking.
    /// </summary>
    static readonly int[] finalParkingLevels = { 2, 4, 5, 7, 9, 10 };

    // Prefabs and shared assets, made once a launch; they never run and survive scene loads.
    public static void MakeAssets()
    {
        // One blank texture per upgrade item, named by its baseName; item 0 gives the materials
        // their first textures, so each list needs at least one item.
        truckColors = Textures(DataProvider.GetTruckColorsDataList());
        truckRims = Textures(DataProvider.GetTruckRimsDataList());
        truckBody = new Material { name = "TruckBody" };
        truckBody.SetTexture("_MainTex", truckColors[0]);
        truckRim = new Material { name = "TruckRim" };
        truckRim.SetTexture("_MainTex", truckRims[0]);
        gdpr = Screen("GDPR");
        mainMenu = MainMenu();
        map = Map();
        customization = Customization();
        loading = Screen("Loading");
        loading.AddComponent<LoadingView>();
        // Kept both as a prefab and as a resource, so Resources.Load("LiveScene") returns it.
        GameObject liveScene = new GameObject("LiveScene");
        Engine.MakePrefab(liveScene);
        Engine.AddResource("LiveScene", liveScene);
    }

    /// <summary>
    /// Builds MainScene: a tagged camera, GameManager, NavigationManager holding the prefabs from
    /// MakeAssets, and SoundManager with named blank clips.
    /// </summary>
    public static void MainScene()
    {
        GameObject camera = Node("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Node("GameManager").AddComponent<GameManager>();

        NavigationManager navigation = Node("NavigationManager").AddComponent<NavigationManager>();
        navigation.launchScene = GameScene.MAINMENU;
        navigation.GDPR = gdpr;
        navigation.mainMenu = mainMenu;
        navigation.map = map;
        navigation.customization = customization;
        navigation.loading = loading;

        SoundManager sound = Node("SoundManager").AddComponent<SoundManager>();
        // Music and effects get separate sources on the same object.
        sound.backgroundLoop = sound.gameObject.AddComponent<AudioSource>();
        sound.soundEffects = sound.gameObject.AddComponent<AudioSource>();
        sound.buttonClick = new AudioClip { name = "ButtonClick" };
        sound.buttonClick2 = new AudioClip { name = "ButtonClick2" };
        sound.failure = new AudioClip { name = "Failure" };
        sound.success = new AudioClip { name = "Success" };
        AudioMixer mixer = new AudioMixer { name = "Mixer" };
        // Both groups share one mixer, so values set through either land in the same store.
        sound.gameSound = new AudioMixerGroup { name = "GameSound", audioMixer = mixer };
        sound.musicVolume = new AudioMixerGroup { name = "Music", audioMixer = mixer };
    }

    static GameObject MainMenu()
    {
        GameObject root = Screen("MainMenu");
        MainView view = root.AddComponent<MainView>();
        view.title = UI("Title", root);
        // UI objects are made with a RectTransform, which lets this cast hold.
        view.titleEndPoint = (RectTransform)UI("TitleEndPoint", root).transform;
        view.currency = Label("Currency", root);
        // Popups start at scale zero and count as hidden until scaled up.
        view.quitPopup = Popup("QuitPopup", root);
        view.videoCoinsRewardedMsg = Popup("VideoCoinsRewardedMsg", root);
        view.videoNotAvailableMsg = Popup("VideoNotAvailableMsg", root);
        // These panels start inactive.
        view.loadingImage = Off(UI("LoadingImage", root));
        view.settingsPanel = Off(UI("SettingsPanel", root));
        UI("RateButton", root).AddComponent<RateUs>().AndroidBundleID = "com.example.trucktransport";
        return root;
    }

    static GameObject Map()
    {
        GameObject root = Screen("Map");
        MapView view = root.AddComponent<MapView>();
        view.currency = Label("Currency", root);
        view.videoCoinsRewardedMsg = Popup("VideoCoinsRewardedMsg", root);
        view.videoNotAvailableMsg = Popup("VideoNotAvailableMsg", root);
        // The level list slides between the start point at OffScreen and the end point.
        view.levelStartPoint = (RectTransform)UI("LevelStartPoint", root, OffScreen).transform;
        view.levelEndPoint = (RectTransform)UI("LevelEndPoint", root).transform;
        view.map = UI("LevelMap", root);
        view.levels = new List<GameObject>();
        foreach (LevelItem level in DataProvider.GetLevelsDataList())
        {
            // Each card is named by the level's baseName, which is why Host watches those names;
            // it starts off screen and holds an objective label and an inactive Lock.
            GameObject card = UI(level.baseName, view.map, OffScreen);
            Label("ObjectiveText", card);
            Off(UI("Lock", card));
            view.levels.Add(card);
        }
        return root;
    }

    static GameObject Customization()
    {
        GameObject root = Screen("Customization");
        SelectionView view = root.AddComponent<SelectionView>();
        view.colorAndRimSelectionStartPoint = (RectTransform)UI("SelectionStartPoint", root, OffScreen).transform;
        view.colorAndRimSelectionEndPoint = (RectTransform)UI("SelectionEndPoint", root).transform;
        view.currency = Label("Currency", root);
        view.lessCurrencyMsg = Popup("LessCurrencyMsg", root);
        view.itemUnlockedMsg = Popup("ItemUnlockedMsg", root);
        view.videoCoinsRewardedMsg = Popup("VideoCoinsRewardedMsg", root);
        view.videoNotAvailableMsg = Popup("VideoNotAvailableMsg", root);
        // The buy button starts inactive and carries the price label, so the price shows only with
        // it.
        view.buyButton = Off(UI("BuyButton", root));
        view.priceText = Label("PriceText", view.buyButton);
        view.goButton = UI("GoButton", root);
        // Both selection strips wait below the screen until slid in.
        view.colorSelection = UI("ColorSelection", root, OffScreen);
        view.rimSelection = UI("RimSelection", root, OffScreen);
        view.buyPopUp = Popup("BuyPopup", root);
        // The same materials and textures MakeAssets made, so a choice here shows in Host.Print.
        view.truckBody = truckBody;
        view.truckRim = truckRim;
        view.truckColors = truckColors;
        view.truckRims = truckRims;
        return root;
    }

    /// <summary>
    /// Builds GamePlay: camera, LevelHandler and its HUD, the player truck with slots, planks and
    /// dummy cars, then one inactive object per level item.
    /// </summary>
    public static void GamePlay()
    {
        GameObject camera = Node("PlayerCamera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<RCC_Camera>();

        LevelHandler handler = Node("LevelHandler").AddComponent<LevelHandler>();
        handler.playerCamera = camera;
        handler.nightSky = new Material { name = "NightSky" };
        handler.directionalLight = Node("Directional Light").AddComponent<Light>();
        handler.parkingPointer = Node("ParkingPointer");
        handler.arrowPointer = Off(Node("ArrowPointer"));
        HUD(handler);

        // The root both holds the truck and is stored on the LevelHandler.
        GameObject root = handler.playerTruckAndParkingPoints = Node("PlayerTruckAndParkingPoints");
        GameObject truck = handler.playerTruck = Vehicle("Truck", root);
        truck.AddComponent<PlayerTruck>().headLights = truck.transform.Find("HeadLights").gameObject;
        // Disabled at the start, so Host.Vehicle reports no truck until its controller is turned
        // on.
        truck.GetComponent<RCC_CarControllerV3>().enabled = false;
        truck.AddComponent<Rigidbody>().isKinematic = true;
        handler.parkingPointsObjectOnTruck = Node("ParkingPointsOnTruck", root);
        // Four inactive slots tagged ParkingOnTruck, which Host.Park looks for when a car is
        // driven.
        handler.carParkingPointsOnTruck = Zones("Slot", handler.parkingPointsObjectOnTruck, "ParkingOnTruck", 4);
        handler.lowerPlank = Off(Node("LowerPlank", root));
        handler.upperPlank = Off(Node("UpperPlank", root));
        handler.carsOnDummyTruck = Node("CarsOnDummyTruck", root);
        handler.dummyCarsInCity = Node("DummyCarsInCity");
        // Car1 to Car8 exist in both dummy groups, all inactive; Host.Print lists the active ones
        // of each group.
        for (int i = 1; i <= 8; i++)
        {
            Off(Node("Car" + i, handler.carsOnDummyTruck));
            Off(Node("Car" + i, handler.dummyCarsInCity));
        }

        ArrayList items = DataProvider.GetLevelsDataList();
        handler.levels = new GameObject[items.Count];
        for (int i = 0; i < items.Count; i++)
        {
            LevelItem item = (LevelItem)items[i];
            // Each level starts inactive and sits 100 units further along x, so index 0 is at x
            // 100 and index 2 at x 300; its children take that position through Node.
            GameObject level = handler.levels[i] = Off(Node(item.baseName));
            level.transform.position = new Vector3(100 * (i + 1), 0, 0);
            LevelData data = level.AddComponent<LevelData>();
            data.truckStartPosition = Node("TruckStart", level);
            // One car to load per numOfCarsToLoad, and one city parking spot per car to unload.
            data.carsToLoadOnTruck = Cars("CarsToLoad", level, item.numOfCarsToLoad);
            data.carsToUnLoadFromTruck = Cars("CarsToUnload", level, item.numOfCarsToUnLoad);
            data.carParkingPointsInCity = Zones("CarParking", level, "CarParkingInCity", item.numOfCarsToUnLoad);
            data.truckParkingPointsInCity = Zones("TrailerParking", level, "TrailerParking", item.numOfDestinations);
            // i + 1 turns the index into a level number: the item at index 1 is level 2, and with
            // three destinations its TrailerParking3 becomes TrailerFinalParking. Such a level
            // needs at least one destination.
            if (finalParkingLevels.Contains(i + 1))
                data.truckParkingPointsInCity[item.numOfDestinations - 1].tag = "TrailerFinalParking";
        }
    }

    static void HUD(LevelHandler handler)
    {
        // Unlike the menu screens, the HUD is not made a prefab and is built into the scene
        // itself.
        GameObject root = Screen("PlayUI", false);
        PlayUI ui = root.AddComponent<PlayUI>();
        GameObject play = ui.playPanel = UI("PlayPanel", root);
        ui.pausePanel = Off(UI("PausePanel", root));
        ui.levelFailedPanel = Off(UI("LevelFailedPanel", root));
        ui.levelCompletePanel = Off(UI("LevelCompletePanel", root));
        ui.miniMap = UI("MiniMap", root);
        ui.videoCoinsRewardedMsg = Popup("VideoCoinsRewardedMsg", root);
        ui.videoNotAvailableMsg = Popup("VideoNotAvailableMsg", root);
        // The gear markers sit inside the play panel, so they hide with it.
        ui.dGear = UI("DGear", play);
        ui.nGear = UI("NGear", play);
        ui.rGear = UI("RGear", play);
        ui.nGlow = UI("NGlow", play);
        ui.gearSlider = UI("GearSlider", play).AddComponent<Scrollbar>();
        ui.driveSimpleImage = new Sprite { name = "DriveSimple" };
        ui.driveGlowImage = new Sprite { name = "DriveGlow" };
        ui.reverseSimpleImage = new Sprite { name = "ReverseSimple" };
        ui.ReverseGlowImage = new Sprite { name = "ReverseGlow" };
        ui.headLightsOn = new Sprite { name = "HeadLightsOn" };
        ui.headLightsOff = new Sprite { name = "HeadLightsOff" };
        ui.driveImage = UI("DriveButton", play).AddComponent<Image>();
        // Buttons start with the plain drive and reverse sprites and headlights off; Host.Print
        // reports these sprites.
        ui.driveImage.sprite = ui.driveSimpleImage;
        ui.ReverseImage = UI("ReverseButton", play).AddComponent<Image>();
        ui.ReverseImage.sprite = ui.reverseSimpleImage;
        ui.headLightsButtonImage = UI("HeadLightsButton", play).AddComponent<Image>();
        ui.headLightsButtonImage.sprite = ui.headLightsOff;
        ui.currencyTextOnPause = Label("Currency", ui.pausePanel);
        ui.currencyTextOnLevelFailed = Label("Currency", ui.levelFailedPanel);
        ui.totalCashEarned = Label("TotalCashEarned", ui.levelCompletePanel);
        ui.currencyTextOnLevelComplete = Label("Currency", ui.levelCompletePanel);

        handler.parkingImage = UI("ParkingGauge", play).AddComponent<Image>();
        // The parking gauge starts empty.
        handler.parkingImage.fillAmount = 0;
        handler.carsLoadingStatusText = Label("CarsLoadingStatus", play);
        // Only the unloading status starts with text; empty labels are left out of the print.
        handler.carsUnloadingStatusText = Label("CarsUnloadingStatus", play, "0/0");
        handler.totalLevelTimeText = Label("TotalLevelTime", play);
        handler.LevelTimeRunningText = Label("LevelTimeRunning", play);
    }

    // A vehicle with what PlayerCar and PlayerTruck look up: headlights and engine audio sources.
    static GameObject Vehicle(string name, GameObject parent)
    {
        GameObject vehicle = Node(name, parent);
        vehicle.AddComponent<RCC_CarControllerV3>();
        // The headlights start off.
        Off(Node("HeadLights", vehicle));
        Node("EngineSound", Node("All Audio Sources", vehicle)).AddComponent<AudioSource>();
        return vehicle;
    }

    static GameObject[] Cars(string group, GameObject level, int count)
    {
        GameObject parent = Node(group, level);
        GameObject[] cars = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Cars are numbered from 1 and start inactive; each PlayerCar gets its own HeadLights
            // child.
            cars[i] = Off(Vehicle("Car" + (i + 1), parent));
            cars[i].AddComponent<PlayerCar>().headLights = cars[i].transform.Find("HeadLights").gameObject;
        }
        return cars;
    }

    static GameObject[] Zones(string name, GameObject parent, string tag, int count)
    {
        GameObject[] zones = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            zones[i] = Off(Node(name + (i + 1), parent));
            // Zones line up along z, 20 units apart from the parent: the first at +20, the second
            // at +40.
            zones[i].transform.position = parent.transform.position + new Vector3(0, 0, 20 * (i + 1));
            zones[i].tag = tag;
            // The Collider is what Host.Park and Host.Print find; the tag tells Park which vehicle
            // may use it.
            zones[i].AddComponent<Collider>();
        }
        return zones;
    }

    static Texture[] Textures(ArrayList items)
    {
        return items.Cast<UpgradeItem>().Select(item => new Texture { name = item.baseName }).ToArray();
    }

    /// <summary>
    /// The Canvas marks a screen for Host.Print; screens are passed to Engine.MakePrefab unless
    /// prefab is false.
    /// </summary>
    static GameObject Screen(string name, bool prefab = true)
    {
        GameObject root = new GameObject(name, typeof(RectTransform));
        if (prefab)
            Engine.MakePrefab(root);
        root.AddComponent<Canvas>();
        return root;
    }

    static GameObject Node(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
            // A child starts at its parent's position.
            go.transform.position = parent.transform.position;
        }
        return go;
    }

    static GameObject UI(string name, GameObject parent, float y = 0)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform);
        // y shifts the object from its parent's position; OffScreen puts it where Host.Visible
        // hides it.
        go.transform.position = parent.transform.position + new Vector3(0, y, 0);
        return go;
    }

    static GameObject Popup(string name, GameObject parent)
    {
        GameObject go = UI(name, parent);
        go.transform.localScale = Vector3.zero;
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = UI(name, parent).AddComponent<Text>();
        // Empty by default, and empty texts are not printed.
        label.text = text;
        return label;
    }

    static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }
}
