/*
 * Shows one of three popup windows and hides them again. It publishes itself through a static
 * reference, so the payment helpers in StaticVariables can open the no-gold and no-gem windows.
 */
using UnityEngine;

[System.Serializable]
public class GenericWindowController : MonoBehaviour
{
    public Transform rootTransform;

    public GameObject GO_NoGold;
    public GameObject GO_NoGem;
    public GameObject GO_Rate;

    [System.NonSerialized]
    public static GenericWindowController controller;


    private GameObject currentWindow;
    private CanvasGroup CG_currentwindow;


    /// <summary>
    /// Hides every child of rootTransform, so the popup windows are expected to be children of it.
    /// </summary>
    public virtual void  desableAll()
    {
        for (int i = 0; i < rootTransform.childCount; i++)
        {
            rootTransform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Matches the name exactly, and an unknown name changes nothing. Each match also reports a
    /// screen name to Firebase Analytics.
    /// </summary>
    public virtual void  showWindow(string QuelWindow)
    {
        if (QuelWindow == "NoGold")
        {
            GO_NoGold.SetActive(true);
            currentWindow = GO_NoGold;
            Firebase.Analytics.FirebaseAnalytics.SetCurrentScreen("NoGoldWindow", "NoGoldWindow");
        }
        if (QuelWindow == "NoGem")
        {
            GO_NoGem.SetActive(true);
            currentWindow = GO_NoGem;
            Firebase.Analytics.FirebaseAnalytics.SetCurrentScreen("NoGemWindow", "NoGemWindow");
        }
        if (QuelWindow == "RateApp")
        {
            currentWindow = GO_Rate;
            GO_Rate.SetActive(true);
            Firebase.Analytics.FirebaseAnalytics.SetCurrentScreen("RateApp", "RateApp");
        }
    }

    public virtual void  clickClose()
    {
        desableAll();
    }

    public virtual void  clickRate()
    {
     
        // Marks the app as rated both in memory and in PlayerPrefs before opening the store page.
        StaticVariables.rateApp = 1;
        PlayerPrefs.SetInt(StaticVariables.PrefRateApp, StaticVariables.rateApp);

        string url = "market://details?id=com.example.brickgame";
        Application.OpenURL(url);
        desableAll();
    }

    public virtual void  Start()
    {
        // Sets the shared reference that PayInGem and PayInGold use; until this runs they cannot
        // open a window.
        controller = this;
        desableAll();
    }

    public virtual void  Update()
    {
    }
}
