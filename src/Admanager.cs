/*
 * Shows a rewarded video through the Unity Monetization SDK and, when the player watches it to the
 * end, sets one of two clock flags on the UI manager. Start picks a game id for the current
 * platform and initializes the SDK. showAdd1 and showAdd2 start a coroutine only while their flag
 * is false. The coroutine polls once per frame until the shared placement is ready, then shows it
 * with the callback that matches its flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;

public class Admanager : MonoBehaviour {

    public UIManager uiMangerDelaget;
    bool isTestMode;


    string gameId = "";
    string placementID = "rewardedVideo";
    // Use this for initialization
    void Start () {

        // On platforms other than Android and iOS, gameId keeps its initial value.
        if (Application.platform == RuntimePlatform.Android)
        {

            gameId = "YOUR_ANDROID_GAME_ID";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

            gameId = "YOUR_IOS_GAME_ID";
        }
        Monetization.Initialize(gameId, isTestMode);
    }
	
	public void showAdd1()
    {
        // The flag is set only in AdFinished1, so calling again before that ad finishes starts
        // another coroutine.
        if (!uiMangerDelaget.clock1Active)
        {
            StartCoroutine(waitForAd1());
        }
    }

    public void showAdd2()
    {
        if (!uiMangerDelaget.clock2Active)
        {
            StartCoroutine(waitForAd2());
        }
    }


    IEnumerator waitForAd1()
    {
        // There is no timeout here; the coroutine keeps yielding one frame at a time until the SDK
        // reports the placement ready.
        while (!Monetization.IsReady(placementID))
        {
            yield return null;
        }

        // The "as" cast gives null when the content is not a ShowAdPlacementContent; then nothing
        // is shown and the flag stays unchanged.
        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementID) as ShowAdPlacementContent;

        if (ad != null)
        {
            ad.Show(AdFinished1);
        }
    }

    IEnumerator waitForAd2()
    {
        while (!Monetization.IsReady(placementID))
        {
            yield return null;
        }

        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementID) as ShowAdPlacementContent;

        if (ad != null)
        {
            ad.Show(AdFinished2);
        }
    }

    void AdFinished1(ShowResult result)
    {
        // Skipped or failed results leave clock1Active false, so the player can request the ad
        // again.
        if (result == ShowResult.Finished)
        {
            uiMangerDelaget.clock1Active = true;
            print("double tap is active " + uiMangerDelaget.clock1Active);
        }
    }

    void AdFinished2(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            uiMangerDelaget.clock2Active = true;
            print("double tap is active " + uiMangerDelaget.clock2Active);
        }
    }
}
