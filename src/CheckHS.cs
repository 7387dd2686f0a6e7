/*
 * Returns true only when a userid is stored and DHS.GetMac accepts it against this machine's MAC
 * address.
 */
using System;
using UnityEngine;

[Serializable]
public class CheckHS : MonoBehaviour
{
    public static bool DoCheckHS()
    {
        string uid = PlayerPrefs.GetString("userid");
        string email = "";
        return ((!(uid != "")) ? 0 : DHS.GetMac(uid, SetupHS.SetUpTheHS(), email) == 0 ? 0 : 1) != 0;
    }
}
