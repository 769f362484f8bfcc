/*
 * Runs the loading screen. On start it logs a screen view and begins a half-second iTween scale on
 * its own object. That tween's completion loads the GamePlay scene, and 0.3 seconds in an
 * interstitial ad is requested.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingView : MonoBehaviour {

    void Start() {
		UniversalAnalytics.LogScreenView("Loading View");
		SetViewContents();
		Invoke("ShowMonetizationAd", 0.3f);
    }
    
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
		}
	}

    void OnDestroy()
    {
        iTween.Stop();
    }

    private void SetViewContents() {
		
		
		Hashtable param = new Hashtable();
		param.Add("aplha", 1f);
		param.Add("time", 0.5f);
		param.Add("oncompletetarget", this.gameObject);
		// iTween calls LoadStage by name on the completion target, which is why a private method
		// works here.
		param.Add("oncomplete", "LoadStage");
		iTween.ScaleTo(this.gameObject, param);
	}
    
    void ShowMonetizationAd()
    {
        ShowCharboostMethods.instance.showCharboostInterstitial("Load");
    }

	private void LoadStage(){
        GameManager.applicationIsQuitting = false;
        SceneManager.LoadScene("GamePlay");
	}
}
