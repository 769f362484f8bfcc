/*
 * Runs the in-game HUD for one play session. It wires the gear and headlight buttons to the car it
 * is given, and switches between the play, pause, failed and complete panels. Pause and game-over
 * first slow time to 0.2, then after a short Invoke show an ad and freeze time at 0; resume and
 * next restore full speed. Completing a level adds its reward to the shared currency and unlocks
 * the next level, both in saved preferences and in the in-memory list. The game manager's paused
 * and ended flags gate the pause and end flows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class PlayUI : MonoBehaviour
{
	/// <summary>
	/// Overwritten by each PlayUI that wakes, so it points at the one in the current scene.
	/// </summary>
	public static PlayUI instance;
	public GameObject playPanel,pausePanel,levelFailedPanel,levelCompletePanel,miniMap;
	GameObject headLights;
	public GameObject videoCoinsRewardedMsg,// called when rewarded video successfully shown
		  videoNotAvailableMsg; // called when rewarded video is not available
	public GameObject dGear,nGear,rGear;
	public GameObject nGlow;
	public Image driveImage,ReverseImage,headLightsButtonImage;
	public Text totalCashEarned, currencyTextOnPause,currencyTextOnLevelFailed,currencyTextOnLevelComplete;
	public Sprite headLightsOn,headLightsOff,driveSimpleImage,reverseSimpleImage,driveGlowImage,ReverseGlowImage;
	[HideInInspector]
	public RCC_CarControllerV3 Rcc;
	public Scrollbar gearSlider;
	bool isHeadLightsOn;

	void Awake()
	{
		// Replay reloads the scene without touching the time scale, so this reset undoes the 0
		// left by a pause or end screen.
		Time.timeScale = 1;
		instance = this;
	}
	void Start()
	{
		SetData();
	}
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			OnPauseButtonClick();
	}
	//setting the game data
	void SetData()
	{
		
		
		// The game manager survives scene loads, so without this reset an ended flag from the last
		// session would block pausing and both end panels.
		GameManager.instance.isGameEnded = false;
		GameManager.instance.isGamePaused = false;
	}
	void EnableMiniMap()
	{
		miniMap.SetActive(true);
	}
	/// <summary>
	/// Each car starts in neutral with semi-automatic gears. The mini map stays hidden and is shown
	/// by Invoke after 0.5 scaled seconds.
	/// </summary>
	public void SetGears(RCC_CarControllerV3 Rcc)
	{
		
		this.Rcc = Rcc;
		this.Rcc.NGear = true;
		this.Rcc.semiAutomaticGear = true;
		driveImage.sprite = driveSimpleImage;
		ReverseImage.sprite = reverseSimpleImage;
		miniMap.SetActive(false);
		gearSlider.value = 0.3f;
		nGear.SetActive(true);
		nGlow.SetActive(true);
		rGear.SetActive(false);
		dGear.SetActive(false);
		Rcc.NGear = true;
		Invoke("EnableMiniMap", 0.5f);
	}
	public void Drive()
	{
		// The coroutine is started by its string name, so the car controller must have a
		// ChangeGear method with that exact name that takes one argument.
		Rcc.StartCoroutine("ChangeGear", 0);
		Rcc.NGear = false;
		driveImage.sprite = driveGlowImage;
		ReverseImage.sprite = reverseSimpleImage;
		SoundManager.instance.ButtonClickSoundInGamePlay();
	}
	public void Reverse()
	{
		Rcc.StartCoroutine("ChangeGear", -1);
		Rcc.NGear = false;
		ReverseImage.sprite = ReverseGlowImage;
		driveImage.sprite = driveSimpleImage;
		SoundManager.instance.ButtonClickSoundInGamePlay();
	}
	/// <summary>
	/// CALLED ON PAUSE BUTTON CLICK
	/// </summary>
	public void OnPauseButtonClick()
	{
		// Pausing does nothing once the level has ended or while already paused.
		if (!GameManager.instance.isGameEnded&&!GameManager.instance.isGamePaused)
		{
			miniMap.SetActive(false);
			playPanel.SetActive(false);
			pausePanel.SetActive(true);
			currencyTextOnPause.text = GameManager.instance.curreny + string.Empty;
			GameManager.instance.isGamePaused = true;
			Invoke("ShowPauseAd", 0.3f); //to show ad ,after game is paused,changing time scale to 1 would called unity ads on show methods
			// At 0.2 time scale the 0.3-second Invoke delay lasts about 1.5 real seconds.
			// ShowPauseAd then sets the time scale to 0.
			Time.timeScale = 0.2f;
			SoundManager.instance.ButtonClickSoundInGamePlay();
		}
	}
	void ShowPauseAd()
	{
		// Alternates ad types: one pause shows the video ad and sets the flag, the next shows an
		// interstitial and clears it. The flag lives on the game manager, so the alternation
		// carries across scenes.
		if (!GameManager.instance.isUnityAdShown)
		{
			GameManager.instance.isUnityAdShown = true;
			UnityAdsManager.instance.ShowVideoAd();
		}
		else
		{
			GameManager.instance.isUnityAdShown = false;
			ShowCharboostMethods.instance.showCharboostInterstitial("Pause");
		}
		Time.timeScale = 0;
	}
	/// <summary>
	/// CALLED ON RESUME BUTTON CLICK
	/// </summary>
	public void OnResumeButtonClick()
	{
		
		miniMap.SetActive(true);
		pausePanel.SetActive(false);
		playPanel.SetActive(true);
		GameManager.instance.isGamePaused = false;
		SoundManager.instance.ButtonClickSoundInGamePlay();
		// Resuming within the delay cancels the pending ad and its freeze to 0, which would
		// otherwise fire after play has restarted.
		CancelInvoke("ShowPauseAd");
		Time.timeScale = 1;
	}
	/// <summary>
	/// The headlight button needs this call first. It resets the state so the first click turns the
	/// lights on.
	/// </summary>
	public void SetHeadLightsObject(GameObject headLights)
	{
		this.headLights = headLights;
		isHeadLightsOn = false;
	}
	/// <summary>
	/// CALLED ON HEADLIGHTS BUTTON CLICK
	/// </summary>
	public void OnHeadLightsButtonClick()
	{
		if (!isHeadLightsOn)
		{
			headLights.SetActive(true);
			isHeadLightsOn = true;
			headLightsButtonImage.sprite = headLightsOn;
		}
		else
		{
			headLights.SetActive(false);
			isHeadLightsOn = false;
			headLightsButtonImage.sprite = headLightsOff;
		}
		SoundManager.instance.ButtonClickSoundInGamePlay();
	}
	/// <summary>
	/// CALLED ON REPLAY BUTTON CLICK
	/// </summary>
	public void OnReplayButtonClick()
	{

		SoundManager.instance.ButtonClickSoundInGamePlay();
		// The time scale is left as it is here; Awake in the reloaded scene restores it to 1.
		Application.LoadLevel("GamePlay");
	}
	/// <summary>
	/// CALLED ON NEXT BUTTON CLICK
	/// </summary>
	public void OnNextButtonClick()
	{
		
		
		SoundManager.instance.ButtonClickSoundInGamePlay();
		Time.timeScale = 1;
		Application.LoadLevel("MainScene");
	}
	//scaling the arrow notification in the game
	void ShowNotificationWithScaleAction(GameObject notification)
	{
		// Grows the message to full size in 0.25 seconds. A second tween lasting one second then
		// calls HideNotifications on this object.
		Hashtable param = new Hashtable();
		param.Add("scale", new Vector3(1, 1, 1));
		param.Add("time", 0.25f);

		iTween.ScaleTo(notification, param);


		Hashtable fadeParam = new Hashtable();
		fadeParam.Add("aplha", 1f);
		fadeParam.Add("time", 1f);
		fadeParam.Add("oncompletetarget", gameObject);
		fadeParam.Add("oncomplete", "HideNotifications");
		iTween.FadeTo(notification, fadeParam);
	}
	void HideNotifications()
	{
		// Both messages are shrunk to zero scale, whichever one was shown.
		videoCoinsRewardedMsg.GetComponent<RectTransform>().localScale = Vector3.zero;
		videoNotAvailableMsg.GetComponent<RectTransform>().localScale = Vector3.zero;
	}
	//called onlevel complete
	public void LevelComplete()
	{
		
		// The ended flag makes any later call do nothing, so the reward is paid and the next level
		// unlocked only once per session.
		if (!GameManager.instance.isGameEnded)
		{
			miniMap.SetActive(false);
			playPanel.SetActive(false);
			totalCashEarned.text = GameManager.instance.selectedLevel.maxReward+string.Empty;
			levelCompletePanel.SetActive(true);

			// Adds the reward and saves it at once; this also sets the game manager's video-reward
			// flag.
			GameManager.instance.UpdateCurrencyStatus(GameManager.instance.selectedLevel.maxReward);
			currencyTextOnLevelComplete.text = GameManager.instance.curreny + string.Empty;
			//to update game ended status
			GameManager.instance.isGameEnded = true;
			//to save current game data,updating unlocked levels
			SaveGameStatus();
			Debug.Log("ended");
			Invoke("ShowGameOverAd", 0.3f);
			Time.timeScale = 0.2f;
		}
	}
	//called on level failed
	public void LevelFailed()
	{
		if(!GameManager.instance.isGameEnded)
		{
			miniMap.SetActive(false);
			playPanel.SetActive(false);
			levelFailedPanel.SetActive(true);
			currencyTextOnLevelFailed.text = GameManager.instance.curreny + string.Empty;
			//to update game ended status
			GameManager.instance.isGameEnded = true;
			//to show an ad
			Invoke("ShowGameOverAd", 0.3f);
			Time.timeScale = 0.2f;    
		}
	   
	}
	void ShowGameOverAd()
	{
		// Game-over always shows the interstitial, unlike pause, which alternates between ad
		// types.
		ShowCharboostMethods.instance.showCharboostInterstitial("Last");
		Time.timeScale = 0;
	}

	//level has been completed ,so phase to next level
	void SaveGameStatus ()
	{
		// TryParse overwrites the Count default and writes 0 when parsing fails. With ten levels,
		// id "4" unlocks index 4 (Level5), while id "10" gives 10, which is not below 10, so
		// nothing is unlocked.
		int selectedIndex=GameManager.instance.levelsDataList.Count;
		int.TryParse(GameManager.instance.selectedLevel.id,out selectedIndex);
		if (selectedIndex < GameManager.instance.levelsDataList.Count)
		{
			PlayerPrefs.SetInt((GameManager.instance.levelsDataList[selectedIndex] as LevelItem).baseName + "_isLocked", 0);
		}
		PlayerPrefs.Save();
		// The in-memory list is updated too, because the game manager reads saved lock states only
		// in its Start.
		if (selectedIndex < GameManager.instance.levelsDataList.Count)
		{
			(GameManager.instance.levelsDataList[selectedIndex] as LevelItem).isLocked = false;
		}
	}
}
