/*
 * Runs on a loading scene: it spawns the ADS prefab and sends it ShowAds with this object. It then
 * waits 2 seconds in "firstLoading" or 1 second otherwise, and loads the destination held in the
 * static screen field. LoadScreen and LoadScreenBasicLoading set that field before loading one of
 * those scenes.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

    public GameObject ADS;
    /// <summary>
    /// Static, so the destination set before the scene load is still there when this object starts.
    /// </summary>
    public static DPH_Screen screen;

    private void Start()
    {

        // WaitForSeconds uses scaled time, so a time scale left at 0 would stop Ads from ever
        // calling LoadNext.
        Time.timeScale = 1;

        if (Application.loadedLevelName == "firstLoading")
        {
            GameObject newObj = (GameObject)Instantiate(ADS);
            newObj.SendMessage("ShowAds", gameObject);
            StartCoroutine(Ads(2));

        }
        else
        {
            GameObject newObj = (GameObject)Instantiate(ADS);
            newObj.SendMessage("ShowAds", gameObject);
            StartCoroutine(Ads(1));
        }
      

    }

    public void LoadNext()
    {
        // Game restarts play on the current floor through Score. A screen value with no case loads
        // nothing.
        switch (screen)
        {
            case DPH_Screen.Game:
                Score.StartGame(Score.GetFloor());
                break;

            case DPH_Screen.LevelSelect:
                Application.LoadLevel("LevelSelect");
                break;

            case DPH_Screen.MainMenu:
                Application.LoadLevel("MainMenu");
                break;

            case DPH_Screen.Creditos:
                Application.LoadLevel("Creditos");
                break;
        }
    }

    IEnumerator Ads(int timer)
    {
        yield return new WaitForSeconds(timer);
        LoadNext();
    }

    public static void LoadScreen(DPH_Screen screen)
    {
        Loading.screen = screen;
        Application.LoadLevel("Loading");
    }

    public static void LoadScreenBasicLoading(DPH_Screen screen)
    {
        Loading.screen = screen;
        Application.LoadLevel("firstLoading");
    }
}
