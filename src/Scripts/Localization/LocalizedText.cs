/*
 * Fills the sibling Text once at start with the string for key, and reshapes it for right-to-left
 * display when the manager asks for that.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class LocalizedText : MonoBehaviour
{
    public string key;

    void Start()
{
	Text text = GetComponent<Text>();
	text.text = LocalizationManager.instance.GetLocalizedValue(key);

	if (LocalizationManager.instance.IsRTL())
	{
	    text.text = ArabicFixer.Fix(text.text);
	}
}
}
