/*
 * Keeps one persistent string table loaded from an XML text resource and answers lookups by key.
 * The first instance loads the language stored in GameOptions and survives scene loads, and later
 * copies destroy themselves. Calling LoadLocalizedText again switches language: it replaces the
 * table and sets the right-to-left flag only for the Arabic file.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using ArabicSupport;

public class LocalizationManager : MonoBehaviour
{
    public static LocalizationManager instance;

    private Dictionary<string, string> localizedText;
    private bool isReady = false;
    private string missingTextString = "Localized text not found";

    private bool isRTL = false;

    void Awake()
{
    if (instance == null)
    {
        instance = this;
            LoadLocalizedText(GameOptions.GetLanguage());
    }
    else if (instance != this)
    {
        Destroy(gameObject);
    }

    DontDestroyOnLoad(gameObject);
}

    public bool IsRTL()
{
    return isRTL;
}

    public void LoadLocalizedText(string fileName)
{
        if (fileName == "loc_ar")
        {
            isRTL = true;
        }
        else
        {
            isRTL = false;
        }

        // The table is replaced before loading, so a missing resource leaves it empty and leaves
        // isReady unchanged.
        localizedText = new Dictionary<string, string>();

        TextAsset xml_text = Resources.Load<TextAsset>(fileName);

        if (xml_text == null)
        {
            Debug.Log("ta null");
            return;
        }
        // Create the Xml document.
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(xml_text.text);
        XmlElement root = xmlDocument.DocumentElement;

        XmlElement content = root["Language"];
        if (content != null)
        {
            foreach (XmlElement item in content)
            {
                string key = item.GetAttribute("name");
                string value = item.InnerText;

                // Add throws on a duplicate name attribute, which stops the load before isReady is
                // set.
                localizedText.Add(key, value);
            }
        }

        Debug.Log("Data loaded, dictionary contains: " + localizedText.Count + " entries");

        isReady = true;
    }

public string GetLocalizedValue(string key)
{
    // Unknown keys, or a table that was never built, give the placeholder message instead of null.
    string result = missingTextString;
    if (localizedText != null && localizedText.ContainsKey(key))
    {
        result = localizedText[key];
    }

    return result;
}

public bool GetIsReady()
{
    return isReady;
}
}
