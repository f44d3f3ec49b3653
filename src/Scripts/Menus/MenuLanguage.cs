using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuLanguage : MonoBehaviour { 
    private void Awake()
    {
        // A saved language skips this screen and goes straight to the main menu.
        if (GameOptions.IsLanguageConfigured())
        {
            SceneManager.LoadScene("Menu");
        }
    }

    public void SetLanguage(string strLang)
    {
        LocalizationManager.instance.LoadLocalizedText(strLang);
        GameOptions.SetLanguage(strLang);
        SceneManager.LoadScene("Menu");
    }
}
