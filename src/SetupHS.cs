/*
 * Returns this machine's MAC address as a dash-separated string. On macOS it runs ifconfig for en0
 * and parses the line mentioning ether; on the Windows player it asks Macutils and logs the
 * result. Any other platform gets null.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class SetupHS : MonoBehaviour
{
    [Boo.Lang.DuckTyped] public static object SetUpTheHS()
    {
        object ifconfigOutput = null;
        UnityScript.Lang.Array lines = new UnityScript.Lang.Array();
        object mac = null;
        object trimmedLine = null;
        object dashedLine = null;
        // Stays 99 unless some line contains "ether"; a later match overwrites an earlier one, so
        // the last match wins.
        int etherLine = 99;
        object result;
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
        {
            ifconfigOutput = HSQuery.shell("ifconfig", "en0 ether");
            lines = (UnityScript.Lang.Array)ifconfigOutput.ToString().Split(new[] { '\n' });
            for (int i = 0; i < lines.length; i++) if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.Invoke(lines[i], "IndexOf", new object[] { "ether" }), -1))) etherLine = i;
            trimmedLine = UnityRuntimeServices.Invoke(lines[etherLine], "Trim", new object[0], typeof(MonoBehaviour));
            dashedLine = UnityRuntimeServices.Invoke(trimmedLine, "Replace", new object[] { ":", "-" }, typeof(MonoBehaviour));
            // After trimming, the six characters of "ether " are dropped, leaving the address with
            // its colons already turned into dashes.
            mac = UnityRuntimeServices.Invoke(dashedLine, "Substring", new object[] { 6 }, typeof(MonoBehaviour));
            result = mac;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            mac = Macutils.GetMac();
            GameManager.instance.dprint(((string)(RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "MAC Found:_", mac), "_"), typeof(string)))));
            result = mac;
        }
        else result = null;
        return result;
    }
}
