/*
 * Drives the main menu. Start logs the screen, shows the saved currency, shows a loading image for
 * three seconds and spawns a live background after 0.2 seconds. Update polls a shared reward flag
 * on the game manager to refresh the currency and show a notice, and handles Escape through the
 * quit popup. Popups and notices are shown and hidden by scaling their RectTransform between zero
 * and one rather than by activating objects. Button callbacks log, play a click sound, and then
 * navigate, open a page, or request a rewarded video.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainView : MonoBehaviour {

    public GameObject title;
    public GameObject quitPopup;
    public Text currency;
    public GameObject videoCoinsRewardedMsg;
    public GameObject videoNotAvailableMsg;    
    public GameObject liveScene;
    public GameObject loadingImage;
    public GameObject settingsPanel;
    public RectTransform titleEndPoint;


    // Use this for initialization
    void Start ()
    {
        UniversalAnalytics.LogScreenView("Main Menu");
         // The flag is cleared on entry so that a reward earned before this menu opened does not
         // trigger the notice here.
         GameManager.instance.isVideoRewardEarned = false;
        currency.text = GameManager.instance.curreny + string.Empty;
        StartCoroutine("Loading");

        // The live background is created 0.2 seconds after start, so liveScene only holds that
        // instance once this delay has passed.
        Invoke("EnableLiveScene", 0.2f);
    }
    
    // Update is called once per frame
	void Update () {
        // The reward flag is set outside this class; checking it every frame and clearing it after
        // use shows the notice and refresh once per reward.
        if (GameManager.instance.isVideoRewardEarned)
        {
            ShowNotificationWithScaleAction(videoCoinsRewardedMsg.gameObject);
            currency.text = GameManager.instance.curreny + string.Empty;
            GameManager.instance.isVideoRewardEarned = false;
        }
        // Escape is ignored while the settings panel has set isSettingsOn.
        if (Input.GetKeyDown(KeyCode.Escape) && !GameManager.instance.isSettingsOn)
        {
            if (quitPopup != null)
            {
                // The popup is open exactly when its scale is one, so the tween and the ad that
                // follows run only when it is not already open.
                if (quitPopup.GetComponent<RectTransform>().localScale != Vector3.one)
                {
                    Hashtable popup_param = new Hashtable();
                    popup_param.Add("scale", Vector3.one);
                    popup_param.Add("time", 0.25f);
                    popup_param.Add("oncompletetarget", this.gameObject);
                    popup_param.Add("oncomplete", "ShowMonetizationAd");
                    iTween.ScaleTo(quitPopup.gameObject, popup_param);
                }
            }
            else
            {
                // With no quit popup assigned, Escape quits at once.
                OnQuitYesButtonClicked();
            }
            
        }
	}

    void OnDestroy()
    {
        iTween.Stop();
    }
    
    private void EnableLiveScene()
    {
        liveScene = Instantiate(Resources.Load("LiveScene")) as GameObject;
    }

    IEnumerator Loading()
    {
        loadingImage.SetActive(true);
        // The loading image stays up for a fixed three seconds, whatever else is still loading.
        yield return new WaitForSeconds(3);
        loadingImage.SetActive(false);
    }

    void ShowMonetizationAd()
    {
        UnityAdsManager.instance.ShowVideoAd();
    }
    
    void HideNotifications()
    {
        // Hide Notifications
        videoCoinsRewardedMsg.GetComponent<RectTransform>().localScale = Vector3.zero;
        videoNotAvailableMsg.GetComponent<RectTransform>().localScale = Vector3.zero;
    }
    
    /// <summary>
    /// The notice grows to full size in 0.25 seconds while a one-second fade runs; when the fade
    /// ends, HideNotifications scales both notices to zero. The result is that a notice stays
    /// visible for about one second.
    /// </summary>
    void ShowNotificationWithScaleAction(GameObject notification)
    {
        Hashtable param = new Hashtable();
        param.Add("scale", new Vector3(1f, 1f, 1f));
        param.Add("time", 0.25f);
        iTween.ScaleTo(notification, param);

        Hashtable fadeParam = new Hashtable();
        fadeParam.Add("aplha", 1f);
        fadeParam.Add("time", 1f);
        fadeParam.Add("oncompletetarget", this.gameObject);
        fadeParam.Add("oncomplete", "HideNotifications");
        iTween.FadeTo(notification, fadeParam);
    }
    
    # region UI Callbacks
    public void OnPlayButtonClicked()
    {
        GameManager.instance.LogDebug("Play Clicked");
        SoundManager.instance.PlayButtonClickSound();
       
        // The live background is destroyed before the scene is replaced.
        Destroy(liveScene.gameObject);
        NavigationManager.instance.ReplaceScene(GameScene.MAP);
    }

    public void OnRateUsButtonClicked()
    {
        GameManager.instance.LogDebug("RateUs Clicked");
        SoundManager.instance.PlayButtonClickSound();
    }
    
    public void OnMoreFunButtonClicked()
    {
        GameManager.instance.LogDebug("MoreFun Clicked");
        SoundManager.instance.PlayButtonClickSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
    }

    public void OnRewardButtonClicked()
    {
        GameManager.instance.LogDebug("Reward Clicked");
        SoundManager.instance.PlayButtonClickSound();
       
        // With a video available the reward comes back later through the isVideoRewardEarned flag
        // that Update polls; otherwise the not-available notice is shown.
        if (GameManager.instance.isRewardedVideoAvailable)
        {
            ShowAdmobMethods.instance.ShowAdmobRewardedVideo();
        }
        else
        {
            ShowNotificationWithScaleAction(videoNotAvailableMsg.gameObject);
        }
    }

    public void OnAddCurrencyButtonClicked()
    {
        GameManager.instance.LogDebug("AddCurrency Clicked");
        SoundManager.instance.PlayButtonClickSound();
        if (GameManager.instance.isRewardedVideoAvailable)
        {
            ShowAdmobMethods.instance.ShowAdmobRewardedVideo();
        }
        else
        {
            ShowNotificationWithScaleAction(videoNotAvailableMsg.gameObject);
        }
    }

    public void OnNoAdsButtonClicked()
    {
        GameManager.instance.LogDebug("NoAds Clicked");
    }

    public void OnPrivacyPolicyButtonClicked()
    {
        GameManager.instance.LogDebug("PrivacyPolicy Clicked");
        SoundManager.instance.PlayButtonClickSound();
        Application.OpenURL("https://developer.example/privacy-policy/");
    }

    public void OnSettingsButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        // Setting this flag makes Update stop reacting to Escape while the panel is open.
        GameManager.instance.isSettingsOn = true;
        settingsPanel.SetActive(true);
    }

    public void OnQuitButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        // This uses the same open check as the Escape path, so opening the popup also ends with a
        // video ad.
        if (quitPopup.GetComponent<RectTransform>().localScale != Vector3.one)
        {
            Hashtable popup_param = new Hashtable();
            popup_param.Add("scale", Vector3.one);
            popup_param.Add("time", 0.25f);
            popup_param.Add("oncompletetarget", this.gameObject);
            popup_param.Add("oncomplete", "ShowMonetizationAd");
            iTween.ScaleTo(quitPopup.gameObject, popup_param);
        }
    }

    public void OnQuitNoButtonClicked()
    {
        GameManager.instance.LogDebug("QuitNo Clicked");
        SoundManager.instance.PlayButtonClickSound();
        // Scaling back to zero marks the popup as closed, so the check in Update and
        // OnQuitButtonClicked will open it again.
        quitPopup.GetComponent<RectTransform>().localScale = Vector3.zero;
    }

    public void OnQuitYesButtonClicked()
    {
        GameManager.instance.LogDebug("QuitYes Clicked");
        Application.Quit();
    }
    #endregion
}
