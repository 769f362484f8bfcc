/*
 * Shows a level picker. After a 0.1 second delay it selects the last unlocked level before the
 * first locked one. Arrow buttons step through the levels with wraparound, and each step hides the
 * current card and shows the next. The chosen level is stored on the shared game manager as
 * selectedLevel before the customization scene is loaded. Currency display and the rewarded-video
 * notice work the same way as on the main menu, by polling the game manager's reward flag each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapView : MonoBehaviour
{
    public Text currency;    
    public GameObject videoCoinsRewardedMsg;
    public GameObject videoNotAvailableMsg;
    public GameObject map;
    public RectTransform levelStartPoint;
    public RectTransform levelEndPoint;
    public List<GameObject> levels;

    /// <summary>
    /// This one index is used for both the levels card list and levelsDataList, so the two lists
    /// must line up entry for entry.
    /// </summary>
    private int selectedIndex;

    // Use this for initialization
    void Start () {
        UniversalAnalytics.LogScreenView("Map View");
        GameManager.instance.isVideoRewardEarned = false;
        currency.text = GameManager.instance.curreny + string.Empty;
        
        // The first level is chosen and shown 0.1 seconds after start rather than in Start itself.
        Invoke("SetViewContents", 0.1f);
	}
	
	// Update is called once per frame
	void Update () {
        if (GameManager.instance.isVideoRewardEarned)
        {
            ShowNotificationWithScaleAction(videoCoinsRewardedMsg.gameObject);
            currency.text = GameManager.instance.curreny + string.Empty;
            GameManager.instance.isVideoRewardEarned = false;
        }
        // Escape acts like the back button and returns to the main menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackButtonClicked();
        }
    }

    void OnDestroy()
    {
        iTween.Stop();
    }

    void SetViewContents()
    {
        selectedIndex = GetMaxLevelUnlockedIndex();
        GameManager.instance.selectedLevel = GameManager.instance.levelsDataList[selectedIndex] as LevelItem;
        ShowLevel();
    }

    void HideNotifications()
    {
        // Hide Notifications
        videoCoinsRewardedMsg.GetComponent<RectTransform>().localScale = Vector3.zero;
        videoNotAvailableMsg.GetComponent<RectTransform>().localScale = Vector3.zero;
    }

    void ShowNotificationWithScaleAction(GameObject notification)
    {
        Hashtable param = new Hashtable();
        // Notices here grow to 0.8 scale instead of full size.
        param.Add("scale", new Vector3(0.8f, 0.8f, 0.8f));
        param.Add("time", 0.25f);
        iTween.ScaleTo(notification, param);

        Hashtable fadeParam = new Hashtable();
        fadeParam.Add("aplha", 1f);
        fadeParam.Add("time", 1f);
        fadeParam.Add("oncompletetarget", this.gameObject);
        fadeParam.Add("oncomplete", "HideNotifications");
        iTween.FadeTo(notification, fadeParam);
    }

    void SetLevelData()
    {

    }

    /// <summary>
    /// The card springs to the end point's height in 0.1 seconds, and its ObjectiveText child shows
    /// the level description. The Lock child is switched on for locked levels but never switched
    /// off here.
    /// </summary>
    void ShowLevel()
    {
        Hashtable param = new Hashtable();
        param.Add("y", levelEndPoint.position.y);      
        param.Add("time", 0.1f);
        param.Add("easetype", iTween.EaseType.spring);       
        iTween.MoveTo(levels[selectedIndex].gameObject, param);

        levels[selectedIndex].transform.Find("ObjectiveText").GetComponent<Text>().text = 
            GameManager.instance.selectedLevel.description;
        if (GameManager.instance.selectedLevel.isLocked)
        {
            levels[selectedIndex].transform.Find("Lock").gameObject.SetActive(true);
        }
        Debug.Log(GameManager.instance.selectedLevel.id);
    }

    void HideLevel()
    {
        Hashtable param = new Hashtable();
        param.Add("y", levelStartPoint.position.y);
        // A time of zero puts the card back at the start height at once.
        param.Add("time", 0f);
        param.Add("easetype", iTween.EaseType.easeInExpo);
        iTween.MoveTo(levels[selectedIndex].gameObject, param);
    }

    /// <summary>
    /// This scans from index 1 to the first locked entry and returns the index just before it. For
    /// example, lock flags of false, false, true, true stop the loop at 2 and return 1. If no entry
    /// is locked, the loop runs to Count and returns the last index. Entry 0 is never checked, and
    /// lists with fewer than two entries give 0.
    /// </summary>
    int GetMaxLevelUnlockedIndex()
    {
        int index = 1;
        for(index = 1; index < GameManager.instance.levelsDataList.Count; ++index)
        {
            if((GameManager.instance.levelsDataList[index] as LevelItem).isLocked)
            {
                break;
            }
        }
        return index - 1;
    }

    /// <summary>
    /// Moving past either end wraps around. With 5 levels, index 4 plus 1 becomes 0, and index 0
    /// minus 1 becomes 4. Overshooting by more than one resets to the first or last entry instead
    /// of wrapping by remainder.
    /// </summary>
    void UpdateSelectedIndex(int value)
    {
        selectedIndex = selectedIndex + value;        
        if(selectedIndex >= GameManager.instance.levelsDataList.Count)
        {
            selectedIndex = 0;
        }
        else if(selectedIndex < 0)
        {
            selectedIndex = GameManager.instance.levelsDataList.Count - 1;
        }
    }

    #region UI Callbacks
    public void OnLeftArrowButtonClicked()
    {
        GameManager.instance.LogDebug("LeftArrow Clicked");
        SoundManager.instance.PlayButtonClickSound();
        // HideLevel has to run before the index changes, because it moves the card at the current
        // selectedIndex.
        HideLevel();
        UpdateSelectedIndex(-1);
        GameManager.instance.selectedLevel = GameManager.instance.levelsDataList[selectedIndex] as LevelItem;
        ShowLevel();
    }

    public void OnRightArrowButtonClicked()
    {
        GameManager.instance.LogDebug("RightArrow Clicked");
        SoundManager.instance.PlayButtonClickSound();
        HideLevel();
        UpdateSelectedIndex(+1);
        GameManager.instance.selectedLevel = GameManager.instance.levelsDataList[selectedIndex] as LevelItem;
        ShowLevel();
    }

    public void OnLevelButtonClicked(int value)
    {
        // The level button's value is ignored; it always opens customization for the level already
        // in selectedLevel.
        OnPlayButtonClicked();
    }

    public void OnPlayButtonClicked()
    {
        GameManager.instance.LogDebug("Play Clicked");
        SoundManager.instance.PlayButtonClickSound();
        NavigationManager.instance.ReplaceScene(GameScene.CUSTOMIZATION);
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

    public void OnBackButtonClicked()
    {
        GameManager.instance.LogDebug("Back Clicked");
        SoundManager.instance.PlayButtonClickSound();
        NavigationManager.instance.ReplaceScene(GameScene.MAINMENU);
    }
    #endregion
}
