using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new install of the game, in an empty scene, with the store unpaid.
public class GameTests
{
    readonly StringWriter log = new StringWriter();
    MenuWeaponSelection wepSel;
    MenuPackContent pack;

    public GameTests()
    {
        File.Delete("PlayerPrefs.txt");
        LocalizationManager.instance = null;
        SceneManager.LoadScene("Test");
        StoreController.takesPayment = false;
        Console.SetOut(log);
    }

    static void RunFrames(int count, float length = 0.02f)
    {
        for (int i = 0; i < count; i++)
            Time.RunFrame(length);
    }

    [Fact]
    public void TriggerFollowsPressAndSetTriggerUnlessTheSafetyBlocks()
    {
        GameObject weapon = new GameObject();
        GS_Safety safety = weapon.AddComponent<GS_Safety>();
        GS_UserInput input = weapon.AddComponent<GS_UserInput>();
        input.interTrigger = weapon.AddComponent<GS_Animation>();
        input.interTrigger.interactable = weapon.AddComponent<GS_Interactable>();

        weapon.SendMessage("OnMouseDown");
        RunFrames(2);
        Assert.Equal(0.4f, input.GetTriggerValue(), 3);
        RunFrames(4);
        Assert.Equal(1f, input.GetTriggerValue());
        Assert.True(input.IsTriggerInteracting());
        weapon.SendMessage("OnMouseUp");
        RunFrames(1);
        Assert.Equal(0f, input.GetTriggerValue());

        safety.engaged = true;
        input.SetTrigger(true);
        RunFrames(6);
        Assert.Equal(0f, input.GetTriggerValue());
        safety.engaged = false;
        RunFrames(6);
        Assert.Equal(1f, input.GetTriggerValue());
    }

    [Fact]
    public void LookAtPosFollowsItsTarget()
    {
        LookAtPos looker = new GameObject().AddComponent<LookAtPos>();
        looker.lookTarget = new GameObject().transform;
        looker.lookTarget.position = new Vector3(3f, 0f, 4f);
        RunFrames(1);
        Assert.Equal(new Vector3(0.6f, 0f, 0.8f), looker.transform.forward);
        looker.lookTarget.position = new Vector3(0f, -2f, 0f);
        RunFrames(1);
        Assert.Equal(new Vector3(0f, -1f, 0f), looker.transform.forward);
    }

    static string Label(string key)
    {
        Text text = new GameObject().AddComponent<Text>();
        text.gameObject.AddComponent<LocalizedText>().key = key;
        RunFrames(1);
        return text.text;
    }

    static Menu StartMenu()
    {
        SceneManager.LoadScene("Menu");
        GameObject go = new GameObject();
        go.SetActive(false);
        Menu menu = go.AddComponent<Menu>();
        menu.btnRate = new GameObject();
        go.SetActive(true);
        return menu;
    }

    static string Scene() => SceneManager.GetActiveScene().name;

    [Fact]
    public void LabelsShowTheLoadedLanguagesTexts()
    {
        LocalizationManager manager = new GameObject().AddComponent<LocalizationManager>();
        Assert.Equal("Play", Label("play"));
        Assert.Equal("Localized text not found", Label("missing"));
        manager.LoadLocalizedText("loc_ar");
        Assert.True(manager.IsRTL());
        Assert.Equal("\uFE90\uFECC\uFEDF\uFE8D", Label("play"));
        manager.LoadLocalizedText("loc_xx");
        Assert.EndsWith("ta null\n", log.ToString());
    }

    [Fact]
    public void FirstStartChoosesTheLanguageAndLaterStartsGoStraightToTheMenu()
    {
        new GameObject().AddComponent<LocalizationManager>();
        new GameObject().AddComponent<MenuLanguage>().SetLanguage("loc_ar");
        Assert.Equal("Menu", Scene());
        Assert.True(LocalizationManager.instance.IsRTL());
        SceneManager.LoadScene("MenuLanguage");
        new GameObject().AddComponent<MenuLanguage>();
        Assert.Equal("Menu", Scene());
        StartMenu().LanguageSelection();
        new GameObject().AddComponent<MenuLanguage>();
        Assert.Equal("MenuLanguage", Scene());
    }

    [Fact]
    public void MainMenuShowsTheRateButtonFromTheSeventhStartOnceThreeDaysHavePassed()
    {
        PlayerPrefs.SetString("app_first_start", DateTime.Now.Date.AddDays(-3).ToString());
        for (int i = 0; i < 6; i++)
            Assert.False(StartMenu().btnRate.activeSelf);
        Assert.True(StartMenu().btnRate.activeSelf);
        PlayerPrefs.SetString("app_first_start", DateTime.Now.Date.AddDays(-2).ToString());
        Menu menu = StartMenu();
        Assert.False(menu.btnRate.activeSelf);

        menu.Quit();
        menu.RateApp();
        menu.MoreGames();
        menu.Show();
        menu.LoadScene("Game");
        Assert.Equal("Game", Scene());
        Assert.EndsWith("Quit\nOpenURL: market://details?id=com.pelvarel.RealFASim\nOpenURL: https://play.google.com/store/apps/dev?id=DEVELOPER_ID\nSound: UI_Click\n", log.ToString());
    }

    [Fact]
    public void FindCountryByCodeGivesTheEntryOrNull()
    {
        CountryInformation info = new GameObject().AddComponent<CountryInformation>();
        info.countries.Add(new CountryInformation.CountryInformationEntry { country_code = "de" });
        Assert.Same(info.countries[0], info.FindCountryByCode("de"));
        Assert.Null(info.FindCountryByCode("fr"));
    }

    // A free weapon and two of weapon pack 1, the store, and the pack's dialog, opened.
    void OpenPack()
    {
        wepSel = new GameObject().AddComponent<MenuWeaponSelection>();
        new GameObject().AddComponent<IAPManager>();
        GameObject dialog = new GameObject();
        dialog.SetActive(false);
        pack = dialog.AddComponent<MenuPackContent>();
        foreach (var field in typeof(MenuPackContent).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            field.SetValue(pack, new GameObject());
        pack.prefabItem.AddComponent<RawImage>();
        pack.prefabItem.transform.SetParent(pack.content.transform);
        pack.txtName = dialog.AddComponent<Text>();
        pack.txtPrice = new GameObject().AddComponent<Text>();
        pack.btnRewardedVideo = dialog.AddComponent<Button>();
        wepSel.packContent = pack;
        foreach (string dlc in new[] { "", IAPManager.weaponPack_1, IAPManager.weaponPack_1 })
            wepSel.weapons.Add(new MenuWeaponSelection.MenuWeaponEntry { dlc_id = dlc, textPreview = new Texture(), locked = new GameObject() });
        RunFrames(1);
        wepSel.ShowPack(IAPManager.weaponPack_1);
    }

    void AssertPackLocked(bool locked) => Assert.All(wepSel.weapons.Skip(1), w => Assert.Equal(locked, w.locked.activeSelf));

    [Fact]
    public void OpeningThePackShowsItsWeaponsAndTheStoresListing()
    {
        OpenPack();
        pack.btnRewardedVideo.interactable = false;
        wepSel.ShowPack(IAPManager.weaponPack_1);
        RunFrames(1);
        Transform content = pack.content.transform;
        Assert.Equal(3, content.childCount);
        Assert.Equal(wepSel.weapons[2].textPreview, content.GetChild(2).GetComponent<RawImage>().texture);
        Assert.Equal("Weapon Pack 1 $1.99", pack.txtName.text + " " + pack.txtPrice.text);
        Assert.True(pack.rewardNotReceived.activeSelf && !pack.rewardReceived.activeSelf);
        Assert.True(pack.buy_Android.activeSelf);
        Assert.True(!pack.buy_iOS.activeSelf);
        Assert.True(pack.btnRewardedVideo.interactable);
        pack.Close();
        Assert.False(pack.gameObject.activeSelf);
    }

    [Fact]
    public void UnpaidPurchaseShowsTheErrorAndPaidOneUnlocksThePack()
    {
        OpenPack();
        pack.Buy();
        RunFrames(2, 1f);
        Assert.True(pack.panelError.activeSelf);
        RunFrames(1, 1f);
        Assert.False(pack.panelError.activeSelf);
        AssertPackLocked(true);

        StoreController.takesPayment = true;
        pack.Buy();
        AssertPackLocked(false);
        Assert.False(pack.gameObject.activeSelf);
        Assert.EndsWith("Sound: UI_Buy_Success\n", log.ToString());
    }

    [Fact]
    public void RewardedVideoUnlocksThePackForTheDayOnce()
    {
        OpenPack();
        AssertPackLocked(true);
        pack.RewardedAd();
        Assert.False(pack.gameObject.activeSelf);
        AssertPackLocked(false);

        wepSel.ShowPack(IAPManager.weaponPack_1);
        Assert.True(pack.rewardReceived.activeSelf);
        pack.RewardedAd();
        Assert.True(pack.gameObject.activeSelf);
    }
}
