/*
 * Checks a dash-separated serial against a MAC address, and provides two string helpers. GetMac
 * turns each serial group into one character by reversing its digits, parsing them and subtracting
 * the email length. It then swaps the first two six-character halves, reverses the result and
 * compares it with the MAC after dashes are removed. Rev and Rpad work on any object with Length
 * and Substring, which are resolved at run time.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class DHS : MonoBehaviour
{
    public static int GetMac(object ser, object ma, object email)
    {
        int x;
        // A MAC of "none" means no address was found, so the check fails before the serial is
        // read.
        if (RuntimeServices.EqualityOperator(ma, "none"))
        {
            GameManager.instance.dprint("No MAC Address found. Cannot register!");
            x = 0;
        }
        else
        {
            object tempSnum = UnityRuntimeServices.GetProperty(ser, "Length");
            object tempEnum = UnityRuntimeServices.GetProperty(email, "Length");
            object tempPmac = UnityRuntimeServices.Invoke(ma, "Replace", new object[] { "-", "" }, typeof(MonoBehaviour));
            // Serials shorter than 46 or longer than 61 characters fail before any group is
            // parsed.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", tempSnum, 46)) || RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", tempSnum, 61)))
            {
                x = 0;
            }
            else
            {
                string tempP = "";
                UnityScript.Lang.Array tempPsplit = new UnityScript.Lang.Array();
                tempPsplit = (UnityScript.Lang.Array)ser.ToString().Split(new[] { '-' });
                for (int i = 0; i < tempPsplit.length; i++)
                {
                    int tempPconv = UnityBuiltins.parseInt(Rev(tempPsplit[i]));
                    // Each group gives one character whose code is the reversed group's numeric
                    // value minus the email length. CheckHS passes an empty email, so nothing is
                    // subtracted there.
                    tempP = RuntimeServices.op_Addition(tempP, System.Convert.ToChar(RuntimeServices.InvokeBinaryOperator("op_Subtraction", tempPconv, tempEnum)));
                }
                string tempPfinal = "";
                // The built text needs at least 12 characters: characters 6 to 11 move in front of
                // characters 0 to 5, and anything after 12 is dropped.
                tempPfinal = RuntimeServices.op_Addition(tempP.Substring(6, 6), tempP.Substring(0, 6));
                string tempPfinal2 = Rev(tempPfinal);
                x = !RuntimeServices.EqualityOperator(tempPfinal2, tempPmac) ? 0 : 1;
            }
        }
        return x;
    }

    /// <summary>
    /// Builds the reverse by appending one-character substrings from the last index down to zero.
    /// An empty input skips the loop and returns an empty string.
    /// </summary>
    public static string Rev(object txtt)
    {
        string r = "";
        object q = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(txtt, "Length"), 1);
        for (object o = q; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", o, 0)); o = RuntimeServices.InvokeBinaryOperator("op_Subtraction", o, 1)) r = ((string)(RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", r, RuntimeServices.Invoke(txtt, "Substring", new object[] { o, 1 })), typeof(string))));
        return r;
    }

    /// <summary>
    /// Adds zeros on the left until the text is numm characters long. Input already that long or
    /// longer gets no zeros.
    /// </summary>
    public static string Rpad(object txtt, object numm)
    {
        object q = UnityRuntimeServices.GetProperty(txtt, "Length");
        object r = RuntimeServices.InvokeBinaryOperator("op_Subtraction", numm, q);
        string o = "";
        for (int p = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", p, r)); p++) o = RuntimeServices.op_Addition(o, "0");
        o = ((string)(RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", o, txtt), typeof(string))));
        return o;
    }
}
