/*
 * Inspector-editable list that pairs each cartridge type with a display name and an image; it
 * holds data only.
 */
using System.Collections.Generic;
using UnityEngine;

public class CaliberInformation : MonoBehaviour
{

    [System.Serializable]
    public class CaliberInformationEntry
    {
        public GS_Cartridge.CartridgeType id;
        public string name;
        public Texture image;
    }

    public List<CaliberInformationEntry> calibers = new List<CaliberInformationEntry>();

}
