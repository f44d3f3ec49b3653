/*
 * Shows one weapon pack in a popup. Init fills a grid with previews of the weapons whose dlc_id
 * matches the pack, shows the store description and price, and toggles the reward indicators. Buy
 * passes this popup and the weapon menu to the IAP manager, and OnPurchaseDone and
 * OnPurchaseFailed react to the outcome. RewardedAd hands off to the weapon menu's video ad, gated
 * by the daily check in CanReceiveReward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class MenuPackContent : MonoBehaviour {

    public Text txtName;
    public Text txtPrice;

    public GameObject content;
    public GameObject prefabItem;

    public GameObject rewardReceived;
    public GameObject rewardNotReceived;

    public GameObject panelError;
    public GameObject buy_Android;
    public GameObject buy_iOS;
    public Button btnRewardedVideo;

    private MenuWeaponSelection wepSel;
    private string strPack;

    Coroutine coShowError;

    /// <summary>
    /// Shows the iOS purchase button on iPhone or macOS players and the Android one everywhere
    /// else, including the editor.
    /// </summary>
    private void Awake()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            buy_Android.SetActive(false);
            buy_iOS.SetActive(true);
        }
        else
        {
            buy_Android.SetActive(true);
            buy_iOS.SetActive(false);
        }
    }

    public void Init(string strPack, MenuWeaponSelection wepSel)
    {
        // An error display still running from an earlier failure is cancelled and hidden before
        // the popup is reused.
        if (coShowError != null)
        {
            StopCoroutine(coShowError);
            coShowError = null;
        }

        panelError.SetActive(false);

        this.strPack = strPack;
        this.wepSel = wepSel;

        gameObject.SetActive(true);

        // Removes the items from a previous Init. The template prefabItem is skipped, so it
        // survives even if it sits under content.
        for (int i = content.transform.childCount - 1; i >= 0; i--)
        {
            GameObject obj = content.transform.GetChild(i).gameObject;

            if (obj != content && obj != prefabItem)
                Destroy(obj);
        }

        List<MenuWeaponSelection.MenuWeaponEntry> entries = wepSel.GetAllWeaponEntries();
        for (int i = 0; i < entries.Count; i++)
        {
            // The length test keeps an empty pack id from matching every weapon that has no DLC.
            if (entries[i].dlc_id.Length > 0 && entries[i].dlc_id == strPack)
            {
                GameObject go = Instantiate(prefabItem);

                go.GetComponent<RawImage>().texture = entries[i].textPreview;

                // SetParent keeps the world transform by default, so the local scale is reset
                // afterwards.
                go.transform.SetParent(content.transform);
                go.transform.localScale = Vector3.one;
                go.SetActive(true);

            }
        }

        // If the store does not return the product, the name and price labels keep whatever text
        // they already had.
        Product product = FindObjectOfType<IAPManager>().QueryProduct(strPack);

        if (product != null)
        {
            txtName.text = product.metadata.localizedDescription;
            txtPrice.text = product.metadata.localizedPriceString;
        }

        // The template stays hidden; each clone was activated on its own.
        prefabItem.SetActive(false);

        // rewardNotReceived shows while a reward is still available, and rewardReceived shows
        // during the cooldown.
        if (CanReceiveReward())
        {
            rewardReceived.SetActive(false);
            rewardNotReceived.SetActive(true);
        }
        else
        {
            rewardReceived.SetActive(true);
            rewardNotReceived.SetActive(false);
        }
    }

    private void Update()
    {
        // Polled every frame while the popup is open, so the button enables as soon as an ad
        // finishes loading.
        if (PatAd.Instance.IsRewardedVideoReady())
        {
            btnRewardedVideo.interactable = true;
        } else
        {
            btnRewardedVideo.interactable = false;
        }
    }

    public void Close()
    {
        AudioController.Play("UI_Click");
        gameObject.SetActive(false);
    }

    public void RewardedAd()
    {
        AudioController.Play("UI_Click");

        // Clicks during the cooldown only play the sound.
        if (!CanReceiveReward())
        {
            return;
        }

        Close();

        wepSel.ShowRewardedVideoAd();
    }

    public void Buy()
    {
        AudioController.Play("UI_Click");

        IAPManager iapMgr = FindObjectOfType<IAPManager>();

        iapMgr.BuyWeaponPack_1(this, wepSel);
    }

    /// <summary>
    /// A missing or empty key allows a reward. Otherwise the date is parsed as yyyy-MM-dd in the
    /// invariant culture, which gives midnight of that day. Adding one day means a date saved at
    /// any time on a given day unlocks the reward just after midnight at the start of the following
    /// day.
    /// </summary>
    public static bool CanReceiveReward()
    {
        if (!PlayerPrefs.HasKey("last_reward") || PlayerPrefs.GetString("last_reward").Length <= 0)
        {
            return true;
        }

        DateTime lastReward = DateTime.ParseExact(PlayerPrefs.GetString("last_reward", "2018-00-00"),
                                                    "yyyy-MM-dd",
                                                    System.Globalization.CultureInfo.InvariantCulture);

        DateTime nextReward = lastReward.AddDays(1d);

        if (DateTime.Now > nextReward)
        {
            return true;
        }

        return false;
    }

    public void OnPurchaseDone()
    {
        // Lets the weapon selection menu refresh its display before this popup closes.
        wepSel.UpdateInfo();

        Close();

        AudioController.Play("UI_Buy_Success");
    }

    public void OnPurchaseFailed()
    {
        coShowError = StartCoroutine(ShowError());
    }

    public void OnPurchaseCancelled()
    {

    }

    /// <summary>
    /// Shows the error panel for 2.5 seconds of scaled time. If the popup is closed meanwhile, the
    /// coroutine stops with it, and the next Init hides the panel.
    /// </summary>
    IEnumerator ShowError()
    {
        panelError.SetActive(true);

        yield return new WaitForSeconds(2.5f);

        panelError.SetActive(false);
    }
}
