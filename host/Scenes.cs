// The scenes and prefabs that the engine would load, built in code: just the objects, names, tags and
// fields that the game's scripts look up. Art (textures, sprites, clips, the live scene) is blank
// placeholders named after what they stand for. UI that the scripts slide in waits below the screen.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    public const float OffScreen = -1000;
    public static Material truckBody, truckRim;
    static GameObject gdpr, mainMenu, map, customization, loading;
    static Texture[] truckColors, truckRims;

    // Prefabs and shared assets, made once a launch; they never run and survive scene loads.
    public static void MakeAssets()
    {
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
        GameObject liveScene = new GameObject("LiveScene");
        Engine.MakePrefab(liveScene);
        Engine.AddResource("LiveScene", liveScene);
    }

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
        sound.backgroundLoop = sound.gameObject.AddComponent<AudioSource>();
        sound.soundEffects = sound.gameObject.AddComponent<AudioSource>();
        sound.buttonClick = new AudioClip { name = "ButtonClick" };
        sound.buttonClick2 = new AudioClip { name = "ButtonClick2" };
        sound.failure = new AudioClip { name = "Failure" };
        sound.success = new AudioClip { name = "Success" };
        AudioMixer mixer = new AudioMixer { name = "Mixer" };
        sound.gameSound = new AudioMixerGroup { name = "GameSound", audioMixer = mixer };
        sound.musicVolume = new AudioMixerGroup { name = "Music", audioMixer = mixer };
    }

    static GameObject MainMenu()
    {
        GameObject root = Screen("MainMenu");
        MainView view = root.AddComponent<MainView>();
        view.title = UI("Title", root);
        view.titleEndPoint = (RectTransform)UI("TitleEndPoint", root).transform;
        view.currency = Label("Currency", root);
        view.quitPopup = Popup("QuitPopup", root);
        view.videoCoinsRewardedMsg = Popup("VideoCoinsRewardedMsg", root);
        view.videoNotAvailableMsg = Popup("VideoNotAvailableMsg", root);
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
        view.levelStartPoint = (RectTransform)UI("LevelStartPoint", root, OffScreen).transform;
        view.levelEndPoint = (RectTransform)UI("LevelEndPoint", root).transform;
        view.map = UI("LevelMap", root);
        view.levels = new List<GameObject>();
        foreach (LevelItem level in DataProvider.GetLevelsDataList())
        {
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
        view.buyButton = Off(UI("BuyButton", root));
        view.priceText = Label("PriceText", view.buyButton);
        view.goButton = UI("GoButton", root);
        view.colorSelection = UI("ColorSelection", root, OffScreen);
        view.rimSelection = UI("RimSelection", root, OffScreen);
        view.buyPopUp = Popup("BuyPopup", root);
        view.truckBody = truckBody;
        view.truckRim = truckRim;
        view.truckColors = truckColors;
        view.truckRims = truckRims;
        return root;
    }

    public static void GamePlay()
    {
    }

    static Texture[] Textures(ArrayList items)
    {
        return items.Cast<UpgradeItem>().Select(item => new Texture { name = item.baseName }).ToArray();
    }

    static GameObject Screen(string name)
    {
        GameObject root = new GameObject(name, typeof(RectTransform));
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
            go.transform.position = parent.transform.position;
        }
        return go;
    }

    static GameObject UI(string name, GameObject parent, float y = 0)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform);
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
        label.text = text;
        return label;
    }

    static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }
}
