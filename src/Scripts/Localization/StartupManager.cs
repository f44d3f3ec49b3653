/*
 * Start is a coroutine that yields one frame at a time until the localization manager reports its
 * table loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartupManager : MonoBehaviour
{
    // Use this for initialization
    IEnumerator Start()
	{
		while (!LocalizationManager.instance.GetIsReady())
		{
		    yield return null;

		}
	}
}
