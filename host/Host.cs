// The host's side of a frame: typed commands become clicks, keys, waits and parking; after each command one
// frame runs and the screen is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text commands: "key Escape" presses a key, "wait 2" runs two seconds of
/// frames, "park" or "park 3" parks the vehicle, and any other first word is clicked as a method
/// name with the rest of the line as its argument.
/// </summary>
public static class Host
{
    // The panels, popups, messages and objects whose showing the screen print reports.
    static readonly HashSet<string> watched = new HashSet<string>(new[]
    {
        "LoadingImage", "SettingsPanel", "QuitPopup", "VideoCoinsRewardedMsg", "VideoNotAvailableMsg", "LiveScene",
        "Lock", "LessCurrencyMsg", "ItemUnlockedMsg", "BuyPopup", "BuyButton", "GoButton", "ColorSelection",
        "RimSelection", "PlayPanel", "PausePanel", "LevelCompletePanel", "LevelFailedPanel", "MiniMap", "DGear",
        "NGear", "RGear", "NGlow", "HeadLights", "LowerPlank", "UpperPlank", "ArrowPointer"
    }.Concat(DataProvider.GetLevelsDataList().Cast<LevelItem>().Select(level => level.baseName)));

    /// <summary>
    /// The builders must be registered before MainScene loads, and MakeAssets must run first
    /// because MainScene hands its prefabs to NavigationManager; one frame then lets the loaded
    /// scene start before the first print.
    /// </summary>
    public static void Start()
    {
        Engine.RegisterScene("MainScene", Scenes.MainScene);
        Engine.RegisterScene("GamePlay", Scenes.GamePlay);
        Scenes.MakeAssets();
        SceneManager.LoadScene("MainScene");
        Engine.Frame();
        Print();
    }

    public static void Run(string line)
    {
        // At most two parts, the command and the whole rest of the line, so "Buy Red Truck" gives
        // the value "Red Truck"; a blank line does nothing and runs no frame.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (words.Length == 0)
            return;
        string value = words.Length > 1 ? words[1] : null;
        if (words[0] == "key")
        {
            // The value must spell a KeyCode member exactly, since Enum.Parse matches case.
            Engine.PressKey(Enum.Parse<KeyCode>(value));
        }
        else if (words[0] == "wait")
        {
            // The frame run after every command adds one more, so a wait advances one frame beyond
            // Frames(value) unless the game quits.
            for (int i = Frames(value); i > 0; i--)
                Engine.Frame();
        }
        else if (words[0] == "park")
        {
            // Without a time the park lasts ten seconds and the vehicle stays in the zone; a given
            // time also drives it out afterwards.
            Park(Frames(value ?? "10"), value != null);
        }
        else
        {
            Click(words[0], value);
        }
        if (Engine.quit)
            return;
        Engine.Frame();
        Print();
    }

    static int Frames(string seconds)
    {
        // Seconds become whole frames by rounding the quotient, halves going to the even number;
        // invariant culture keeps the dot as decimal separator.
        return (int)Math.Round(double.Parse(seconds, CultureInfo.InvariantCulture) / Engine.FrameSeconds);
    }

    // A click: the public method of that name on every live, active component that has one.
    static void Click(string name, string value)
    {
        bool answered = false;
        foreach (MonoBehaviour script in Engine.Live<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance);
            if (method == null || script == null || !script.gameObject.activeInHierarchy)
                continue;
            ParameterInfo[] parameters = method.GetParameters();
            // Every parameter receives the same value converted to its type; a method without
            // parameters ignores the value.
            object[] args = parameters.Select(p => Convert.ChangeType(value, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            // Set before the call, so a method that throws still counts as an answer.
            answered = true;
            try
            {
                method.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                // The error is printed and the remaining components are still clicked.
                Console.WriteLine("Exception in " + name + ": " + e.InnerException);
            }
        }
        if (!answered)
            Console.WriteLine("Nothing on screen answers " + name);
    }

    // The player's live vehicle stays in the open parking zone of its kind, once a frame, until the zone
    // closes or the time is up; with a time given, it then drives out.
    static void Park(int frames, bool leave)
    {
        GameObject vehicle = Vehicle();
        // A car parks on the truck or at a city spot; otherwise the truck looks for a trailer or
        // final trailer zone.
        string[] kinds = vehicle != null && vehicle.GetComponent<PlayerCar>() != null
            ? new[] { "ParkingOnTruck", "CarParkingInCity" }
            : new[] { "TrailerParking", "TrailerFinalParking" };
        // Zones are matched by tag; when several are open the first active one is used.
        Collider zone = Engine.Live<Collider>().FirstOrDefault(z => z.gameObject.activeInHierarchy && kinds.Contains(z.gameObject.tag));
        if (vehicle == null || zone == null)
        {
            Console.WriteLine("No vehicle to park, or no parking open for it");
            return;
        }
        // Stops early once the zone is destroyed or made inactive; each pass sends the trigger
        // message before its frame runs.
        for (int i = 0; i < frames && zone && zone.gameObject.activeInHierarchy; i++)
        {
            vehicle.SendMessage("OnTriggerStay", zone);
            Engine.Frame();
        }
        // Driving out happens only if the zone is still open when the time is up.
        if (leave && zone && zone.gameObject.activeInHierarchy)
            vehicle.SendMessage("OnTriggerExit", zone);
    }

    static GameObject Vehicle()
    {
        PlayerCar car = Engine.Live<PlayerCar>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
        if (car != null)
            return car.gameObject;
        // The truck counts only while its controller is enabled; Scenes builds it disabled.
        if (PlayerTruck.instance != null && PlayerTruck.instance.GetComponent<RCC_CarControllerV3>().enabled)
            return PlayerTruck.instance.gameObject;
        return null;
    }

    public static void Print()
    {
        List<GameObject> live = Engine.LiveObjects().ToList();
        // A screen is a root object, itself active, that has a Canvas.
        IEnumerable<GameObject> screens = live.Where(go => go.transform.parent == null && go.activeSelf && go.GetComponent<Canvas>() != null);
        Console.WriteLine("== " + Engine.sceneName + ": " + string.Join(", ", screens.Select(go => go.name)));
        // Empty texts are skipped and line breaks flattened, so each text prints on one line.
        foreach (Text text in Engine.Live<Text>().Where(t => t.text != "" && Visible(t.gameObject)))
            Console.WriteLine("   " + text.gameObject.name + ": " + text.text.Replace("\n", " "));
        Console.WriteLine("   shown: " + string.Join(", ", live.Where(go => watched.Contains(go.name) && Visible(go)).Select(go => go.name)));
        Console.WriteLine("   truck: body " + Scenes.truckBody.GetTexture("_MainTex") + ", rims " + Scenes.truckRim.GetTexture("_MainTex"));
        LevelHandler level = LevelHandler.instance;
        // The remaining lines describe gameplay and print only while a LevelHandler exists.
        if (level == null)
            return;
        PlayUI ui = PlayUI.instance;
        GameObject vehicle = Vehicle();
        Console.WriteLine("   gauge " + level.parkingImage.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)
            + ", drive " + ui.driveImage.sprite + ", reverse " + ui.ReverseImage.sprite + ", lights " + ui.headLightsButtonImage.sprite);
        // Names the vehicle with its parent, such as PlayerTruckAndParkingPoints/Truck; every
        // vehicle Scenes builds has a parent.
        Console.WriteLine("   driving: " + (vehicle == null ? "none" : vehicle.transform.parent.gameObject.name + "/" + vehicle.name)
            + ", truck at " + level.playerTruck.transform.position
            + ", open: " + string.Join(", ", Engine.Live<Collider>().Where(z => z.gameObject.activeInHierarchy).Select(z => z.gameObject.name)));
        Console.WriteLine("   on truck: " + Active(level.carsOnDummyTruck) + "; in city: " + Active(level.dummyCarsInCity));
    }

    static string Active(GameObject group)
    {
        // Only direct children count, by their own active flag.
        return string.Join(", ", Enumerable.Range(0, group.transform.childCount).Select(group.transform.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.gameObject.name));
    }

    // Shown: active, not scaled to zero and not waiting below the screen, nor any of its parents.
    static bool Visible(GameObject go)
    {
        // Walks from the object up to its root; one inactive, zero-scaled or off-screen ancestor
        // hides it, so a popup at scale zero hides everything inside it.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (!t.gameObject.activeSelf || t.localScale == Vector3.zero || t.position.y <= Scenes.OffScreen)
                return false;
        }
        return true;
    }
}
