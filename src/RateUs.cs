using UnityEngine;

/// <summary>
/// Opens the Android store page through the market: scheme, and does nothing while AndroidBundleID
/// is empty.
/// </summary>
public class RateUs : MonoBehaviour
{
    public string AndroidBundleID;
    public string IOSBundleID;
    public string WP8AppID;
	// Use this for initialization
    private void Start()
    {
	
	}
	
	// Update is called once per frame
    private void Update()
    {
	
	}

    public void OnClick()
    {
        if (AndroidBundleID != string.Empty)
        {
            Application.OpenURL("market://details?id=" + AndroidBundleID);
        }
    }

}
