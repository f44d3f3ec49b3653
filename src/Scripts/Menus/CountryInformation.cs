/*
 * Inspector-editable list of countries with names, codes and images, which can be searched by
 * code.
 */
using System.Collections.Generic;
using UnityEngine;

public class CountryInformation : MonoBehaviour
{
    [System.Serializable]
    public class CountryInformationEntry
    {
        public string name;
        public string country_code;
        public Texture image;
    }

    public List<CountryInformationEntry> countries = new List<CountryInformationEntry>();

    /// <summary>
    /// Linear search on an exact, case-sensitive code match. The first matching entry wins, and
    /// null means no entry has that code.
    /// </summary>
    public CountryInformationEntry FindCountryByCode(string code)
    {
        for (int i = 0; i < countries.Count; i++)
        {
            if (countries[i].country_code == code)
            {
                return countries[i];
            }
        }

        return null;
    }
}
