/*
 * Xunit tests that build scenes from bare GameObjects and drive them with Time.RunFrame. The
 * constructor gives each test an empty PlayerPrefs folder, an emptied scene, an unpaid store and
 * captured console output, so assertions can read what Debug.Log printed. StartGame replays the
 * example program as one launch, and OpenPack builds the pack dialog that three tests share.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so the tests run one at a time, each on a new install with the store unpaid.
public class GameTests
{
    readonly StringWriter log = new StringWriter();
    MenuWeaponSelection wepSel;
    MenuPackContent pack;

    public GameTests()
    {
        // CreateDirectory first ensures the folder exists so Delete cannot throw; afterwards no
        // preference is stored, as on a new install.
        Directory.CreateDirectory("PlayerPrefs").Delete(true);
        SceneManager.LoadScene("Test");
        StoreController.takesPayment = false;
        Console.SetOut(log);
    }

    /// <summary>
    /// With timeScale at 1, each frame's deltaTime equals length, so RunFrames(2, 1f) advances
    /// waiting coroutines by 2 seconds.
    /// </summary>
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
        Assert.True(input.IsTriggerInteracting());
        // Two 0.02 s frames of holding are expected to raise the value from 0 to 0.4, compared to
        // three decimals.
        Assert.Equal(0.4f, input.GetTriggerValue(), 3);
        weapon.SendMessage("OnMouseUp");
        RunFrames(1);
        Assert.Equal(0f, input.GetTriggerValue());
        input.SetTrigger(true);
        RunFrames(6);
        Assert.Equal(1f, input.GetTriggerValue());
        // The safety's triggerBehaviour is left at its default, Blocked, so engaging it is
        // expected to drop the value to 0.
        safety.engaged = true;
        RunFrames(1);
        Assert.Equal(0f, input.GetTriggerValue());
    }

    [Fact]
    public void LookAtPosFollowsItsTarget()
    {
        LookAtPos looker = new GameObject().AddComponent<LookAtPos>();
        looker.lookTarget = new GameObject().transform;
        looker.lookTarget.position = new Vector3(3f, 0f, 4f);
        RunFrames(1);
        // The looker stays at the origin, so the direction is (3, 0, 4) divided by its length 5;
        // below, (0, -2, 0) divided by 2 gives (0, -1, 0).
        Assert.Equal(new Vector3(0.6f, 0f, 0.8f), looker.transform.forward);
        looker.lookTarget.position = new Vector3(0f, -2f, 0f);
        RunFrames(1);
        Assert.Equal(new Vector3(0f, -1f, 0f), looker.transform.forward);
    }

    // One start of the game, as example/ runs it: what the main menu shows.
    string StartGame(string language)
    {
        LocalizationManager.instance = null;
        SceneManager.LoadScene("Startup");
        Assembly.Load("Example").EntryPoint.Invoke(null, new object[] { new[] { language } });
        // The log ends with a newline, so splitting leaves an empty last element and [^2] is the
        // program's final Menu line.
        return log.ToString().Split('\n')[^2];
    }

    [Fact]
    public void FirstStartChoosesTheLanguageAndLaterStartsKeepIt()
    {
        // The first start takes its language from the argument; a later start keeps it, until
        // Menu.LanguageSelection lets the argument count again.
        Assert.Equal("Menu: \uFE90\uFECC\uFEDF\uFE8D, rate button shown: False", StartGame("loc_ar"));
        Assert.StartsWith("Menu: \uFE90", StartGame("loc_en"));
        UnityEngine.Object.FindObjectOfType<Menu>().LanguageSelection();
        Assert.StartsWith("Menu: Play,", StartGame("loc_en"));
    }

    [Fact]
    public void LanguageWithNoFileLogsTaNullAndLabelsShowTheMissingText()
    {
        Assert.StartsWith("Menu: Localized text not found,", StartGame("loc_xx"));
        Assert.Contains("ta null", log.ToString());
    }

    [Fact]
    public void MainMenuShowsTheRateButtonFromTheSeventhStartOnceThreeDaysHavePassed()
    {
        // The first start is dated three days back. Six starts hide the rate button and the
        // seventh shows it, and dating the first start two days back hides it again on the eighth.
        PlayerPrefs.SetString("app_first_start", DateTime.Now.Date.AddDays(-3).ToString());
        for (int i = 0; i < 6; i++)
            Assert.EndsWith("False", StartGame("loc_en"));
        Assert.EndsWith("True", StartGame("loc_en"));
        PlayerPrefs.SetString("app_first_start", DateTime.Now.Date.AddDays(-2).ToString());
        Assert.EndsWith("False", StartGame("loc_en"));

        Menu menu = UnityEngine.Object.FindObjectOfType<Menu>();
        menu.Quit();
        menu.RateApp();
        menu.MoreGames();
        menu.Show();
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

    // The weapon selection, a free weapon and one of pack 1, the store, and the pack's dialog, opened.
    void OpenPack()
    {
        new GameObject().AddComponent<IAPManager>();
        GameObject dialog = new GameObject();
        dialog.SetActive(false);
        pack = dialog.AddComponent<MenuPackContent>();
        // Every public GameObject field of the dialog gets its own new object by reflection, so
        // none of them is null.
        foreach (var field in typeof(MenuPackContent).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            field.SetValue(pack, new GameObject());
        pack.prefabItem.AddComponent<RawImage>();
        pack.prefabItem.transform.SetParent(pack.content.transform);
        pack.txtName = dialog.AddComponent<Text>();
        pack.txtPrice = new GameObject().AddComponent<Text>();
        pack.btnRewardedVideo = dialog.AddComponent<Button>();
        wepSel = new GameObject().AddComponent<MenuWeaponSelection>();
        wepSel.packContent = pack;
        foreach (string dlc in new[] { "", IAPManager.weaponPack_1 })
            wepSel.weapons.Add(new MenuWeaponSelection.MenuWeaponEntry { dlc_id = dlc, textPreview = new Texture(), locked = new GameObject() });
        // The first frame runs MenuWeaponSelection.Start, whose UpdateInfo locks the pack-1 entry
        // while it has no receipt and a reward can still be received; the free entry is skipped.
        RunFrames(1);
        wepSel.ShowPack(IAPManager.weaponPack_1);
    }

    bool PackLocked() => wepSel.weapons[1].locked.activeSelf;

    [Fact]
    public void OpeningThePackShowsItsWeaponsAndTheStoresListing()
    {
        OpenPack();
        pack.btnRewardedVideo.interactable = false;
        wepSel.ShowPack(IAPManager.weaponPack_1);
        RunFrames(1);
        Assert.Equal(2, pack.content.transform.childCount);
        Assert.Equal(wepSel.weapons[1].textPreview, pack.content.transform.GetChild(1).GetComponent<RawImage>().texture);
        Assert.Equal("Weapon Pack 1 $1.99", pack.txtName.text + " " + pack.txtPrice.text);
        Assert.True(pack.rewardNotReceived.activeSelf && !pack.rewardReceived.activeSelf);
        Assert.True(pack.buy_Android.activeSelf && !pack.buy_iOS.activeSelf && pack.btnRewardedVideo.interactable);
    }

    [Fact]
    public void UnpaidPurchaseShowsTheErrorAndPaidOneUnlocksThePack()
    {
        OpenPack();
        // The store declines unpaid purchases, so the error panel is expected to show for two 1 s
        // frames and be hidden by the third.
        pack.Buy();
        RunFrames(2, 1f);
        Assert.True(pack.panelError.activeSelf && PackLocked());
        RunFrames(1, 1f);
        Assert.False(pack.panelError.activeSelf);
        // Now InitiatePurchase gives the product its receipt and returns null, so the purchase
        // completes at once: the pack unlocks and the dialog closes without a frame being run.
        StoreController.takesPayment = true;
        pack.Buy();
        Assert.False(PackLocked() || pack.gameObject.activeSelf);
        Assert.EndsWith("Sound: UI_Buy_Success\n", log.ToString());
    }

    [Fact]
    public void RewardedVideoUnlocksThePackForTheDayOnce()
    {
        // PatAd.ShowRewardedVideo calls its callback at once, so the first reward unlocks the pack
        // immediately; a second reward on the same day leaves the dialog open.
        OpenPack();
        Assert.True(PackLocked());
        pack.RewardedAd();
        Assert.False(PackLocked() || pack.gameObject.activeSelf);
        wepSel.ShowPack(IAPManager.weaponPack_1);
        Assert.True(pack.rewardReceived.activeSelf);
        pack.RewardedAd();
        Assert.True(pack.gameObject.activeSelf);
    }
}
