/*
 * Checks single components in isolation by building game objects by hand, stepping the engine with
 * Engine.Frame and reading back renderer, image and transform state. Each engine-driven test calls
 * Engine.Reset first so that objects from earlier tests get no frames. The countdown tests share
 * CountdownBar, which wires a ProgressManager to an Image and a GameManager and records the end
 * event in a flag array. The last two tests run no frames: they only read the image paths a
 * CarItem builds and the catalogues DataProvider returns.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// Runs the smallest whole number of frames that covers the given time, because the float
    /// quotient is compared with an integer counter; with a 0.25 s frame, 0.5 s gives two frames
    /// and 0.6 s gives three.
    /// </summary>
    static void Frames(float seconds)
    {
        for (int i = 0; i < seconds / Engine.FrameSeconds; i++)
            Engine.Frame();
    }

    /// <summary>
    /// Compares component by component to three decimals, so the rounded 0.7071 matches sin 45°; a
    /// quaternion and its negation describe the same rotation but would fail this check.
    /// </summary>
    static void AssertRotation(Quaternion expected, Quaternion actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
        Assert.Equal(expected.w, actual.w, 3);
    }

    [Fact]
    public void CompassArrowTakesItsColourAndFacesItsTargetEveryFrame()
    {
        Engine.Reset();
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(10, 0, 0);
        GameObject arrow = new GameObject("Arrow");
        Renderer renderer = arrow.AddComponent<Renderer>();
        CompassArrow compass = arrow.AddComponent<CompassArrow>();
        compass.color = new Color(1, 0.5f, 0);
        compass.target = target.transform;

        // One frame is enough for the colour and the first facing to be applied.
        Engine.Frame();
        Assert.Equal(new Color(1, 0.5f, 0), renderer.material.color);
        // The target lies on +x from the arrow at the origin, which is a 90° turn about y, so the
        // rotation is (0, sin 45°, 0, cos 45°).
        AssertRotation(new Quaternion(0, 0.7071f, 0, 0.7071f), arrow.transform.rotation);

        target.transform.position = new Vector3(0, 0, -5);
        Engine.Frame();
        // A target on -z needs a 180° turn about y, (0, 1, 0, 0), which shows the arrow re-aims on
        // later frames and not only once.
        AssertRotation(new Quaternion(0, 1, 0, 0), arrow.transform.rotation);
    }

    /// <summary>
    /// The one-element array lets the listener lambda set a flag that the caller still holds after
    /// this method returns.
    /// </summary>
    static ProgressManager CountdownBar(float seconds, bool[] ended)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        // The bar is paused through GameManager.instance, so a GameManager must exist before any
        // frame runs.
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject bar = new GameObject("Bar");
        bar.AddComponent<Image>();
        ProgressManager progress = bar.AddComponent<ProgressManager>();
        progress.type = ProgressType.FILLOUT;
        progress.timeSeconds = seconds;
        // Limits are fractions of the fill; in the countdown test a fill of 0.5 falls in the warn
        // band and a fill of 0.25 falls in the danger band.
        progress.warnLimit = 0.6f;
        progress.dangerLimit = 0.3f;
        progress.safeColor = new Color(0, 1, 0);
        progress.warnColor = new Color(1, 1, 0);
        progress.dangerColor = new Color(1, 0, 0);
        progress.onProgressEnded = new Button.ButtonClickedEvent();
        progress.onProgressEnded.AddListener(() => ended[0] = true);
        return progress;
    }

    [Fact]
    public void CountdownStepsEachSecondThroughWarnAndDangerToItsEnd()
    {
        bool[] ended = { false };
        ProgressManager progress = CountdownBar(4, ended);
        Image image = progress.GetComponent<Image>();

        // After half a second of a four-second bar the fill is still above 0.6, so the bar is
        // green and worth three stars.
        Frames(0.5f);
        Assert.Equal(new Color(0, 1, 0), image.color);
        Assert.Equal(3, progress.GetStarsStatusByProgress());
        // At 2.5 s the fill is 0.5 rather than 0.375, so it drops in whole-second steps: two whole
        // seconds gone leaves 2/4.
        Frames(2);
        Assert.Equal(0.5f, image.fillAmount);
        Assert.Equal(new Color(1, 1, 0), image.color);
        Assert.Equal(2, progress.GetStarsStatusByProgress());
        // At 3.5 s one whole second remains, 1/4 = 0.25, below the 0.3 danger limit, yet the end
        // event has not fired.
        Frames(1);
        Assert.Equal(0.25f, image.fillAmount);
        Assert.Equal(new Color(1, 0, 0), image.color);
        Assert.Equal(1, progress.GetStarsStatusByProgress());
        Assert.False(ended[0]);
        // At 4.5 s the fill has reached zero and the end listener has run.
        Frames(1);
        Assert.Equal(0, image.fillAmount);
        Assert.True(ended[0]);
    }

    [Fact]
    public void CountdownHoldsWhileTheGameIsPaused()
    {
        bool[] ended = { false };
        ProgressManager progress = CountdownBar(2, ended);
        // A first unpaused frame lets the bar start before the pause flag is set.
        Engine.Frame();
        GameManager.instance.isGamePaused = true;

        // Three paused seconds, longer than the whole two-second bar, leave the fill untouched.
        Frames(3);
        Assert.Equal(1, progress.GetComponent<Image>().fillAmount);
        GameManager.instance.isGamePaused = false;
        // Once unpaused, 2.5 s covers the full two seconds.
        Frames(2.5f);
        Assert.True(ended[0]);
    }

    [Fact]
    public void AFillingBarEndsWhenFullNotWhenEmptyAndPaused()
    {
        bool[] ended = { false };
        ProgressManager progress = CountdownBar(2, ended);
        // The type is switched after setup, so the same bar now fills from 0 up to 1.
        progress.type = ProgressType.FILLIN;
        progress.GetComponent<Image>().fillAmount = 0;
        Engine.Frame();
        GameManager.instance.isGamePaused = true;

        // For a filling bar an empty fill is the start, not the end, so 1.5 paused seconds must
        // not fire the event.
        Frames(1.5f);
        Assert.False(ended[0]);
        GameManager.instance.isGamePaused = false;
        Frames(2);
        Assert.Equal(1, progress.GetComponent<Image>().fillAmount);
        Assert.True(ended[0]);
    }

    [Fact]
    public void CarItemBuildsItsImagePaths()
    {
        // Only the second and third arguments appear in the paths checked below.
        CarItem car = new CarItem("1", "Sedan", "red", false, 0, 1, 1, 1, 1);

        // The grid path adds a folder in front of the name and colour, and the in-game name joins
        // the name and colour with a slash.
        Assert.Equal("GridItems/Sedan/red", car.getGridImagePath());
        Assert.Equal("Sedan/red", car.getInGameImageName());
    }

    [Fact]
    public void CataloguesStartFreeAndNumberLevelsByPosition()
    {
        UpgradeItem[] colors = DataProvider.GetTruckColorsDataList().Cast<UpgradeItem>().ToArray();
        UpgradeItem[] rims = DataProvider.GetTruckRimsDataList().Cast<UpgradeItem>().ToArray();
        LevelItem[] levels = DataProvider.GetLevelsDataList().Cast<LevelItem>().ToArray();

        // The first colour and the first rim are free; every later one is locked and has a
        // positive price.
        Assert.All(new[] { colors[0], rims[0] }, item => Assert.False(item.isLocked));
        Assert.All(colors.Skip(1).Concat(rims.Skip(1)), item => Assert.True(item.isLocked && item.price > 0));
        // Level ids are their 1-based positions as strings, "1" to "10", and only the first level
        // is checked as unlocked.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), levels.Select(level => level.id));
        Assert.False(levels[0].isLocked);
    }
}
