using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Countdown bar stepped once per second through iTween completion callbacks; onProgressEnded fires
/// when the bar reaches its end.
/// </summary>
public class ProgressManager : MonoBehaviour
{
    Image progressBar;
    public ProgressType type;
    //TIME INTERVAL OF PROGRESSBAR
    public float timeSeconds;
    //WARN AND DANGER STATUS INITIALIZATIONS
    public float warnLimit, dangerLimit;
    //COLOR AT DIFERENT STATES
    public Color safeColor, warnColor, dangerColor;
    //ACTION ON PROGRESS END:LOSE
    public Button.ButtonClickedEvent onProgressEnded;

    // Use this for initialization
    void Start()
    {
        progressBar = gameObject.GetComponent<Image>();
        progressBar.color = safeColor;
        StartProgressTimerAction();
    }
    // Update is called once per frame
    void Update()
    {

    }
    //STARTING TIMER ACTION OF PROGRESSBAR
    void StartProgressTimerAction()
    {

        // These first three branches stop the stepping loop: the round has ended, or the bar has
        // reached its end.
        if (GameManager.instance.isGameEnded)           // IF IS GAME ENDED WE WOULD BE RESTING THE PROGRESSBAR,[GAME WAS WON]
        {

        }
        else if (type == ProgressType.FILLOUT && progressBar.fillAmount == 0) // IF IS GAME ENDED WE WOULD BE RESTING THE PROGRESSBAR,[GAME WAS LOST BECAUSE OF YOU COULD NOT FILL IN TIME]
        {

        }
        else if (type == ProgressType.FILLIN && progressBar.fillAmount == 1) // IF IS GAME ENDED WE WOULD BE RESTING THE PROGRESSBAR,[GAME WAS LOST BECAUSE OF YOU COULD NOT EMPTY THE BAR IN GIVEN TIME]
        {

        }
        else                                                                // ELSE IF IN GAMEPLAY WE WOULD VE PROCEEDING AS USUAL
        {
            // Danger is checked after warn so it wins when both apply, which assumes dangerLimit
            // is below warnLimit.
            if (progressBar.fillAmount < warnLimit)
            {
                progressBar.color = warnColor;
            }
            if (progressBar.fillAmount < dangerLimit)
            {
                progressBar.color = dangerColor;
            }

            // A ScaleTo with no scale target acts as a 1-second timer whose completion calls
            // UpdateBar.
            Hashtable param = new Hashtable();
            param.Add("aplha", 1f);
            param.Add("time", 1);
            param.Add("oncompletetarget", gameObject);
            param.Add("oncomplete", "UpdateBar");
            iTween.ScaleTo(gameObject,param);
        }
    }
    //UPDATING BAR UI EVERY SECOND
    void UpdateBar()
    {
        // While paused the step is skipped, but the loop keeps running.
        if (!GameManager.instance.isGamePaused)
        {
            if (type == ProgressType.FILLOUT)
            {
                // Example: timeSeconds of 80 gives 0.0125 per step, so the bar empties after 80
                // steps. Image clamps fillAmount to the 0 to 1 range, so it lands exactly on 0.
                progressBar.fillAmount -= (1 / timeSeconds);
            }
            else if (type == ProgressType.FILLIN)
            {
                progressBar.fillAmount += (1 / timeSeconds);
            }
        }
        // A FILLOUT bar that is empty or a FILLIN bar that is full fires onProgressEnded.
        if ((type == ProgressType.FILLOUT && progressBar.fillAmount == 0) || (type == ProgressType.FILLIN && progressBar.fillAmount == 1))
        {
            if (onProgressEnded != null)
                onProgressEnded.Invoke();
        }
        else
        {
            StartProgressTimerAction();
        }
    }
    //GET THE STARS STATUS OF LEVELS
    public int GetStarsStatusByProgress()
    {
        // Three stars at or above warnLimit, two below it, one below dangerLimit. For example,
        // with limits 0.5 and 0.25, a fill of 0.3 gives two stars.
        int value = GameUtils.MAX_STARS_TO_EARN;
        if (progressBar.fillAmount < warnLimit)
        {
            value = 2;
        }
        if (progressBar.fillAmount < dangerLimit)
        {
            value = 1;
        }
        return value;
    }

}
