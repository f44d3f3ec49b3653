// The start: the engine's part of one start of the game. It lays out the scenes and runs frames.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

GameObject startup = new GameObject();
startup.AddComponent<LocalizationManager>();
startup.AddComponent<StartupManager>();
// One frame, so both startup components get Start and Update before the scene changes.
Time.RunFrame(0.02f);

SceneManager.LoadScene("MenuLanguage");
MenuLanguage menuLanguage = new GameObject().AddComponent<MenuLanguage>();
if (SceneManager.GetActiveScene().name == "MenuLanguage")
    menuLanguage.SetLanguage(args.Length > 0 ? args[0] : "loc_en");

GameObject menuObject = new GameObject();
// Kept inactive while Menu is added, so its Awake runs only at SetActive(true) below, after
// btnRate is set.
menuObject.SetActive(false);
Menu menu = menuObject.AddComponent<Menu>();
menu.btnRate = new GameObject();
menuObject.SetActive(true);
Text label = new GameObject().AddComponent<Text>();
label.gameObject.AddComponent<LocalizedText>().key = "play";
Time.RunFrame(0.02f);

Debug.Log("Menu: " + label.text + ", rate button shown: " + menu.btnRate.activeSelf);
