/*
 * Reports whether another Android app is installed and offers a promo panel linking to that app's
 * store page. Init, run from Start or earlier by a caller, finds three buttons and a panel by name
 * through Helpers.Find and wires them. The get-free button opens the panel and hides
 * PanelShopPlayers. The store button opens the market page and shows that panel again. The close
 * button hides the promo panel and restores it. CheckIsThisCharAllowedToUse returns the install
 * state and shows the get-free button only while the app is missing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PromoPlayer : MonoBehaviour
{
    public string bundleID;
    public int rewardedValue;
    public string buttonGetFreeName;
    public string promoPanelName;
    public string buttonOpenGPlayName;
    public string buttonCloseName;

    Button ButtonGetFree;
    Button buttonOpenGPlay;
    Button buttonClose;
    /// <summary>
    /// Guards Init so the listeners are added only once, even if both a caller and Start invoke it.
    /// </summary>
    bool isInit;

    GameObject PanelPromoApp;


    /// <summary>
    /// Objects hidden while the promo panel is open. Init adds the PanelShopPlayers object.
    /// </summary>
    List<GameObject> list_OtherObjects = new List<GameObject>();
    // Use this for initialization
    public void Init()
    {
        if (!isInit)
        {
            isInit = true;
            ButtonGetFree = (Button)Helpers.Find(buttonGetFreeName, typeof(Button));
            buttonOpenGPlay = (Button)Helpers.Find(buttonOpenGPlayName, typeof(Button));
            buttonClose = (Button)Helpers.Find(buttonCloseName, typeof(Button));
            PanelPromoApp = (GameObject)Helpers.Find(promoPanelName, typeof(GameObject));
            ButtonGetFree.onClick.AddListener(delegate 
            {
                PanelPromoApp.SetActive(true);
                SetActiveOtherElements(false);
            });
            buttonOpenGPlay.onClick.AddListener(delegate
            {
                Application.OpenURL("market://details?id=" + bundleID);
                SetActiveOtherElements(true);
            });
            buttonClose.onClick.AddListener(delegate
            {
                PanelPromoApp.SetActive(false);
                SetActiveOtherElements(true);
            });
            list_OtherObjects.Add((GameObject)Helpers.Find("PanelShopPlayers", typeof(GameObject))); 

            // The panel starts hidden; only the get-free button opens it.
            PanelPromoApp.SetActive(false);
        }
    }

    void SetActiveOtherElements(bool _bool)
    {
        foreach (GameObject item in list_OtherObjects)
        {
            item.SetActive(_bool);
        }
    }

    /// <summary>
    /// Sets the get-free button's active state to the argument.
    /// </summary>
    public void SetActiveFalseButtonGetFree(bool _bool)
    {
        ButtonGetFree.gameObject.SetActive(_bool);
    }
    /// <summary>
    /// Uses ButtonGetFree, so Init must have run first.
    /// </summary>
    public bool CheckIsThisCharAllowedToUse()
    {
        if (IsAppInstalled(bundleID))
        {
            SetActiveFalseButtonGetFree(false);
            return true;
        }
        else
        {
            SetActiveFalseButtonGetFree(true);
            return false;
        }
    }
    void Start()
    {
        Init(); 
    }

    /// <summary>
    /// Polls once a second until the app is installed, then hides this object and stores 2 under
    /// isGotFreeCoins followed by bundleID.
    /// </summary>
    IEnumerator CheckAppInstall()
    {
        while (true)
        {
            if (IsAppInstalled(bundleID))
            {
                gameObject.SetActive(false);
                PlayerPrefs.SetInt("isGotFreeCoins" + bundleID, 2);
                break;
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Asks the Android PackageManager for a launch intent for the package. A null intent, or a
    /// call that throws, counts as not installed.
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
