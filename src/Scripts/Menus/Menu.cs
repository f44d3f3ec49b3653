/*
 * Resets the time scale, decides whether the rate button is visible and requests an interstitial
 * ad each time the menu wakes. Its public methods serve as UI callbacks for changing scene,
 * resetting the language, quitting and opening store pages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {

    public GameObject btnRate;

    private void Awake()
    {
        Time.timeScale = 1f;

        HandleRateButton();

        PatAd.Instance.ShowInterstitial(true);
    }

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void LanguageSelection()
    {
        GameOptions.ResetLanguage();
        LoadScene("MenuLanguage");
    }
    public void Quit()
    {
        Application.Quit();
    }

    public void Show()
    {
        AudioController.Play("UI_Click");
    }

    //RATE AND MORE
    private void HandleRateButton()
    {
        // The counter goes up on every menu load, not on every app launch. The button appears from
        // the seventh load, provided at least three whole days have passed since the stored
        // first-start date.
        PlayerPrefs.SetInt("app_startup", PlayerPrefs.GetInt("app_startup") + 1);

        if (!PlayerPrefs.HasKey("app_first_start"))
        {
            PlayerPrefs.SetString("app_first_start", System.DateTime.Now.Date.ToString());
        }

        System.DateTime firstStart = System.DateTime.Parse(PlayerPrefs.GetString("app_first_start"));
        double diff = (System.DateTime.Now - firstStart).Days;

        if ((PlayerPrefs.GetInt("app_startup") >= 7) && (diff >= 3))
        {
            btnRate.SetActive(true);
        }
        else
        {
            btnRate.SetActive(false);
        }
    }

    public void RateApp()
    {
        Application.OpenURL("market://details?id=com.pelvarel.RealFASim");
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }
}
