using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The key "isGotFreeCoins" + bundleID holds 0 before any click, 1 after the store page is opened,
/// and 2 once the reward is paid.
/// </summary>
public class Promo : MonoBehaviour
{
    public string bundleID;
    public int rewardedValue;
    // Use this for initialization
    void Start()
    {
        // This runs before the state check below, so a pending reward also hides the button in
        // this same Start.
        CheckIsNeedGiveReward();
        GetComponent<Button>().onClick.AddListener(delegate { Application.OpenURL("market://details?id=" + bundleID); PlayerPrefs.SetInt("isGotFreeCoins" + bundleID, 1); });
        if (PlayerPrefs.GetInt("isGotFreeCoins" + bundleID) == 2 || IsAppInstalled(bundleID))
        {
            gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(CheckAppInstall());
        }
        Debug.Log(PlayerPrefs.GetInt("isGotFreeCoins" + bundleID));
    }

    IEnumerator CheckAppInstall()
    {
        while (true)
        {
            if (IsAppInstalled(bundleID))
            {
                gameObject.SetActive(false);
                PlayerPrefs.SetInt("isGotFreeCoins" + bundleID, 2);
                GiveReward();
                break;
            }
            yield return new WaitForSeconds(1);
        }
    }

    // Update is called once per frame
    void Update()
    {

#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.Q))
        {
            GiveReward();
        }
#endif
    }

    void CheckIsNeedGiveReward()
    {
        if (PlayerPrefs.GetInt("isGotFreeCoins" + bundleID) == 1)
        {
            // A click saved in an earlier session is paid on the next start, whether or not the
            // app was installed.
            GiveReward();
        }
    }
    void GiveReward()
    {
        int current = PlayerPrefs.GetInt("money");
        current += rewardedValue;
        PlayerPrefs.SetInt("money", current);
        PlayerPrefs.SetInt("isGotFreeCoins" + bundleID, 2);



    }

    /// <summary>
    /// getLaunchIntentForPackage returns null for a package that is not installed or has no
    /// launcher. A failed call also counts as not installed.
    /// </summary>
    public bool IsAppInstalled(string bundleID)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

        Debug.Log(" ********LaunchOtherApp ");
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (System.Exception ex)
        {
            Debug.Log("exception" + ex.Message);
        }

        if (launchIntent == null)
            return false;
        return true;
    }
}
