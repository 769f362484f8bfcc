/*
 * Runs the truck customization screen: the player previews body colors and wheel rims on two
 * Material references, buys locked items with in-game currency, asks for rewarded videos to earn
 * currency, and leaves for the map or loading scene. Design buttons set selectedIndex, then
 * ShowTruckColorStatus or ShowTruckRimsStatus picks the matching UpgradeItem from GameManager and
 * sets buyCall, which OnBuyButtonYesClicked uses to decide what to unlock. Confirmed choices are
 * saved as texture indices in PlayerPrefs, and switching panels or going back reapplies those
 * saved indices so a locked preview is not left on the truck. Messages pop up with iTween and are
 * hidden together by a tween completion callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class SelectionView : MonoBehaviour
{       
        /// <summary>
        /// Panels slide up to the end point's y when opened and snap back to the start point's y
        /// when the other panel opens.
        /// </summary>
        public RectTransform colorAndRimSelectionStartPoint, colorAndRimSelectionEndPoint;
        public Text currency;
        public GameObject lessCurrencyMsg, itemUnlockedMsg, videoCoinsRewardedMsg, videoNotAvailableMsg;      
        public GameObject buyButton, goButton;
        public GameObject colorSelection, rimSelection, buyPopUp;
        public Text priceText;
        /// <summary>
        /// Index of the last clicked color or rim button; it starts at 0, and it indexes both a
        /// texture array and the GameManager data list of the same kind.
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// buyCall is 0 when the pending purchase is a color and 1 when it is a rim; it stays 0
        /// until a locked rim is clicked.
        /// </summary>
        private int truckSelectedRim, truckSelectedColor, buyCall;             
        public Material truckBody,truckRim;
        public Texture[] truckColors, truckRims;
        /// <summary>
        /// Which panel is open; each flag guards its open handler so a second click on the open
        /// panel does nothing.
        /// </summary>
        private bool isColorSelection, isRimSelection;

	// Use this for initialization
	void Start () {       
        UniversalAnalytics.LogScreenView("Selection Menu");
        // Cleared on entry so a reward flag left set before this screen opened does not show the
        // coins message at once.
        GameManager.instance.isVideoRewardEarned = false;
        currency.text = GameManager.instance.curreny + string.Empty;
        SetDefaults();          
    }	

    void Update()
    {
        // Polled each frame: when the flag is set, the coins message and balance update once, then
        // the flag is cleared so they don't repeat.
        if (GameManager.instance.isVideoRewardEarned)
        {
            ShowNotificationWithScaleAction(videoCoinsRewardedMsg.gameObject);
            currency.text = GameManager.instance.curreny + string.Empty;
            GameManager.instance.isVideoRewardEarned = false;
        }

        // On Android the system back button arrives as Escape, so it acts like the on-screen Back
        // button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.OnBackButtonClicked();
        }
    }

    void OnDestroy()
    {
        // Stops every running iTween so none calls HideNotifications on this object after it is
        // destroyed.
        iTween.Stop();
    }

    private void SetDefaults()
    {
        // With selectedIndex still 0 this selects the first color and rim entries, while the
        // preview textures come from PlayerPrefs, where a missing key yields index 0.
        GameManager.instance.selectedColor = GameManager.instance.colorsDataList[selectedIndex] as UpgradeItem;
        GameManager.instance.selectedRim = GameManager.instance.rimsDataList[selectedIndex] as UpgradeItem;
        
        truckBody.SetTexture("_MainTex", truckColors[PlayerPrefs.GetInt("_lastUpdatedColor")]);
        truckRim.SetTexture("_MainTex", truckRims[PlayerPrefs.GetInt("_lastUpdatedRim")]);
    }

    private void HideNotifications()
    {        
        // Scaling to zero hides a message without deactivating it, so it can be scaled back up
        // later; all four are hidden whichever one was shown.
        lessCurrencyMsg.GetComponent<RectTransform>().localScale = Vector3.zero;
        itemUnlockedMsg.GetComponent<RectTransform>().localScale = Vector3.zero;
        videoCoinsRewardedMsg.GetComponent<RectTransform>().localScale = Vector3.zero;
        videoNotAvailableMsg.GetComponent<RectTransform>().localScale = Vector3.zero;
    }

    private void ShowNotificationWithScaleAction(GameObject notification)
    {               
        Hashtable hash = new Hashtable();
        // Pops the message up to full size in a quarter second.
        hash.Add("scale", new Vector3(1f, 1f, 1f));
        hash.Add("time", 0.25f);
        iTween.ScaleTo(notification, hash);

        // This 1-second tween sets how long the message stays: on completion iTween calls
        // HideNotifications by name on this object, so renaming that method stops the hiding.
        Hashtable hash2 = new Hashtable();
        hash2.Add("aplha", 1f);
        hash2.Add("time", 1f);
        hash2.Add("oncompletetarget", this.gameObject);
        hash2.Add("oncomplete", "HideNotifications");
        iTween.FadeTo(notification, hash2);
     }

    public void OnPlayButtonClicked()
    {
        GameManager.instance.LogDebug("Play Clicked");
        SoundManager.instance.PlayButtonClickSound();
        NavigationManager.instance.ReplaceScene(GameScene.LOADING);        
    }

    public void OnBuyButtonClicked()
    {
        // Opens the confirmation pop-up by scaling it up from zero; OnBuyButtonNoClicked closes it
        // by setting the scale back to zero.
        Hashtable hash = new Hashtable();
        hash.Add("scale", new Vector3(1f, 1f, 1f));
        hash.Add("time", 0.25f);
        iTween.ScaleTo(this.buyPopUp, hash);     
     }

    public void OnBuyButtonNoClicked()
    {     
        buyPopUp.GetComponent<RectTransform>().localScale = Vector3.zero;       
    }

    public void OnBuyButtonYesClicked()
    {
        GameManager.instance.LogDebug("Buy Clicked");
        SoundManager.instance.PlayButtonClickSound();

        // buyCall comes from the last locked item clicked; if the selected item is already
        // unlocked, neither branch changes anything and only the pop-up closes.
        if (buyCall == 0)
        {
            if (GameManager.instance.selectedColor.isLocked)
            {
                if (GameManager.instance.curreny >= GameManager.instance.selectedColor.price)
                {
                    // Item ids are one-based numbers while texture indices are zero-based, so id 3
                    // becomes index 2.
                    truckSelectedColor = Convert.ToInt32((GameManager.instance.selectedColor.id)) - 1;
                    // Persists the unlock under the item's baseName plus the _isLocked suffix, 0
                    // meaning unlocked; Save then writes PlayerPrefs to disk immediately.
                    PlayerPrefs.SetInt((GameManager.instance.selectedColor.baseName) + "_isLocked", 0);
                    PlayerPrefs.SetInt("_lastUpdatedColor", truckSelectedColor);  
                    PlayerPrefs.Save();       
                    GameManager.instance.selectedColor.isLocked = false;
                    // The price goes to UpdateCurrencyStatus as a negative amount, only after the
                    // check above showed the balance covers it.
                    GameManager.instance.UpdateCurrencyStatus(-GameManager.instance.selectedColor.price);
                    currency.text = GameManager.instance.curreny + string.Empty;
                    buyButton.SetActive(false);
                    goButton.SetActive(true);
                    // Cleared so Update does not show the video-reward message over the unlock
                    // message.
                    GameManager.instance.isVideoRewardEarned = false;
                    ShowNotificationWithScaleAction(itemUnlockedMsg.gameObject);
                }
                else
                {
                    // Not enough currency: the item stays locked and only the warning appears.
                    ShowNotificationWithScaleAction(lessCurrencyMsg.gameObject);
                }
            }
        }
        else if (buyCall == 1)
        {
            if (GameManager.instance.selectedRim.isLocked)
            {
                if (GameManager.instance.curreny >= GameManager.instance.selectedRim.price)
                {
                    truckSelectedRim = Convert.ToInt32((GameManager.instance.selectedRim.id)) - 1;
                    PlayerPrefs.SetInt((GameManager.instance.selectedRim.baseName) + "_isLocked", 0);
                    PlayerPrefs.SetInt("_lastUpdatedRim", truckSelectedRim); 
                    PlayerPrefs.Save();        
                    GameManager.instance.selectedRim.isLocked = false;
                    GameManager.instance.UpdateCurrencyStatus(-GameManager.instance.selectedRim.price);
                    currency.text = GameManager.instance.curreny + string.Empty;
                    buyButton.SetActive(false);
                    goButton.SetActive(true);
                    GameManager.instance.isVideoRewardEarned = false;
                    ShowNotificationWithScaleAction(itemUnlockedMsg.gameObject);
                }
                else
                {
                    ShowNotificationWithScaleAction(lessCurrencyMsg.gameObject);
                }
            }
        }
        // Closes the pop-up whatever the outcome.
        OnBuyButtonNoClicked();
    }

    public void OnColorSelectionButtonClicked()
    {
        if (!isColorSelection)
        {
            SoundManager.instance.PlayButtonClickSound();

            Hashtable hash = new Hashtable();
            hash.Add("y", colorAndRimSelectionEndPoint.position.y);
            hash.Add("time", 0.5f);
            hash.Add("easetype", iTween.EaseType.easeOutBack);
            iTween.MoveTo(this.colorSelection, hash);

            // Time 0 moves the rim panel back to the start point at once, so only the color panel
            // stays in view.
            Hashtable hash2 = new Hashtable();
            hash2.Add("y", colorAndRimSelectionStartPoint.position.y);
            hash2.Add("time", 0f);
            hash2.Add("easetype", iTween.EaseType.easeInBack);
            iTween.MoveTo(this.rimSelection, hash2);

            // Reapplies the saved rim texture, discarding any locked rim that was only being
            // previewed; the Buy button is hidden for the same reason.
            SetLastSelectedRim();

            buyButton.SetActive(false);
            goButton.SetActive(true);
            isRimSelection = false;
            isColorSelection = true;                     
        }   
    }

    public void OnRimSelectionButtonClicked()
    {
        // Same steps as the color panel, with the roles of color and rim swapped.
        if (!isRimSelection)
        {
            SoundManager.instance.PlayButtonClickSound();

            Hashtable hash = new Hashtable();
            hash.Add("y", colorAndRimSelectionEndPoint.position.y);
            hash.Add("time", 0.5f);
            hash.Add("easetype", iTween.EaseType.easeOutBack);
            iTween.MoveTo(this.rimSelection, hash);

            Hashtable hash2 = new Hashtable();
            hash2.Add("y", colorAndRimSelectionStartPoint.position.y);
            hash2.Add("time", 0f);
            hash2.Add("easetype", iTween.EaseType.easeInBack);
            iTween.MoveTo(this.colorSelection, hash2);

            SetLastSelectedColor();

            buyButton.SetActive(false);
            goButton.SetActive(true);
            isColorSelection = false;
            isRimSelection = true;            
        }   
    }

    public void OnRimDesignButtonClicked(int r)
    {
        // Previews the texture before the lock state is known; r must index truckRims and
        // rimsDataList in the same order.
        truckRim.SetTexture("_MainTex", truckRims[r]);
        SoundManager.instance.PlayButtonClickSound();
        selectedIndex = r;
        this.ShowTruckRimsStatus();
    }

    public void OnColorDesignButtonClicked(int c)
    {
        // Same flow as OnRimDesignButtonClicked, for body colors.
        truckBody.SetTexture("_MainTex", truckColors[c]);
        SoundManager.instance.PlayButtonClickSound();
        selectedIndex = c;
        this.ShowTruckColorStatus();
    }

    private void ShowTruckColorStatus()
    {
        // Locked colors show their price and the Buy button and set buyCall to 0; unlocked ones
        // become the saved color at once.
        GameManager.instance.selectedColor = GameManager.instance.colorsDataList[selectedIndex] as UpgradeItem;
        if (GameManager.instance.selectedColor.isLocked)
        {                       
            priceText.text = string.Empty + GameManager.instance.selectedColor.price;            
            buyButton.SetActive(true);
            goButton.SetActive(false);
            buyCall = 0;
        }
        else
        {
            buyButton.SetActive(false);
            goButton.SetActive(true);            
            truckSelectedColor = Convert.ToInt32((GameManager.instance.selectedColor.id)) - 1;            
            // Stored without a PlayerPrefs.Save call, so it reaches disk only when PlayerPrefs are
            // next saved.
            PlayerPrefs.SetInt("_lastUpdatedColor",truckSelectedColor);
        }
    }

    private void ShowTruckRimsStatus()
    {
        // Rim counterpart of ShowTruckColorStatus; locked rims set buyCall to 1.
        GameManager.instance.selectedRim = GameManager.instance.rimsDataList[selectedIndex] as UpgradeItem;
        if (GameManager.instance.selectedRim.isLocked)
        {          
            priceText.text = string.Empty + GameManager.instance.selectedRim.price;
            buyButton.SetActive(true);
            goButton.SetActive(false);
            buyCall = 1;
        }
        else
        {
            buyButton.SetActive(false);
            goButton.SetActive(true);                       
            truckSelectedRim = Convert.ToInt32((GameManager.instance.selectedRim.id)) - 1;
            PlayerPrefs.SetInt("_lastUpdatedRim", truckSelectedRim);
        }
    }

    private void SetLastSelectedColor()
    {
        // Reads the stored index, 0 if none was ever saved, and applies that texture to the body
        // material.
        truckBody.SetTexture("_MainTex", truckColors[PlayerPrefs.GetInt("_lastUpdatedColor")]);    
    }

    private void SetLastSelectedRim()
    {
        truckRim.SetTexture("_MainTex", truckRims[PlayerPrefs.GetInt("_lastUpdatedRim")]);      
    }

    public void OnAddCurrencyButtonClicked()
    {
        GameManager.instance.LogDebug("AddCurrency Clicked");
        SoundManager.instance.PlayButtonClickSound();

        // Without an available rewarded video only the not-available message appears; otherwise
        // the coins message comes later through the flag check in Update.
        if (GameManager.instance.isRewardedVideoAvailable)        
            ShowAdmobMethods.instance.ShowAdmobRewardedVideo();        
        else
            ShowNotificationWithScaleAction(videoNotAvailableMsg.gameObject);          
    }

    public void OnBackButtonClicked()
    {
        GameManager.instance.LogDebug("Back Clicked");
        SoundManager.instance.PlayButtonClickSound();

        // Restores the saved textures first, so a previewed locked item is not left on the
        // materials when the map scene loads.
        this.SetLastSelectedColor();
        this.SetLastSelectedRim();

        NavigationManager.instance.ReplaceScene(GameScene.MAP);        
    }
}
