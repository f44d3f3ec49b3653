/*
 * Sets the lock of each paid weapon entry from the store and the reward state, on Start and after
 * each watched rewarded video, which first stores today's date as last_reward; ShowPack hands this
 * menu to the pack dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuWeaponSelection : MonoBehaviour
{
    [System.Serializable]
    public class MenuWeaponEntry
    {
        public string dlc_id = "";
        public Texture textPreview;
        public GameObject locked;
    }

    public List<MenuWeaponEntry> weapons = new List<MenuWeaponEntry>();
    public MenuPackContent packContent;

    void Start()
    {
        UpdateInfo();
    }

    public List<MenuWeaponEntry> GetAllWeaponEntries()
    {
        return weapons;
    }

    public void ShowPack(string strPack)
    {
        packContent.Init(strPack, this);
    }

    public void UpdateInfo()
    {
        IAPManager iapMgr = FindObjectOfType<IAPManager>();
        bool rewarded = !MenuPackContent.CanReceiveReward();

        for (int i = 0; i < weapons.Count; i++)
        {
            // An empty dlc_id marks a free weapon and its lock is left alone; a paid one stays
            // locked only while CanReceiveReward is true and its product has no receipt.
            if (weapons[i].dlc_id.Length > 0)
                weapons[i].locked.SetActive(!rewarded && !iapMgr.QueryProduct(weapons[i].dlc_id).hasReceipt);
        }
    }

    public void ShowRewardedVideoAd()
    {
        PatAd.Instance.ShowRewardedVideo(() =>
        {
            PlayerPrefs.SetString("last_reward", System.DateTime.Now.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
            UpdateInfo();
        });
    }
}
