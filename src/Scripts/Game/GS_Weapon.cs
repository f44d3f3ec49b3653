/*
 * Tags a weapon object with one identifier from a fixed list, where Unassigned is the zero
 * default.
 */
using UnityEngine;

public class GS_Weapon : MonoBehaviour
{
    public enum WeaponId
    {
        Unassigned = 0,
        M9,
        AKM,
        MP5,
        M1911,
        G22,
        M590,
        S85,
        TT33,
        Mk18,
        Famas_F1,
        AA12,
        MAC11,
        PT8,
        AN94,
        MG36,
        M4,
    };

    public WeaponId weaponId;
}
