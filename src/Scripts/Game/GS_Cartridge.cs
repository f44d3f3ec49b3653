/*
 * Declares the cartridge type enum; its only member, Unassigned, is 0.
 */
using UnityEngine;

public class GS_Cartridge : MonoBehaviour
{
    public enum CartridgeType
    {
        Unassigned = 0,
    };
}
