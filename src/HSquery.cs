/*
 * Starts an external program with no window and all standard streams redirected. shell waits for
 * it and returns its whole standard output.
 */
using System;
using System.Diagnostics;

[Serializable]
public class HSQuery : UnityEngine.MonoBehaviour
{
    public static Process shellp(string filename, string arguments)
    {
        Process p = new Process();
        p.StartInfo.Arguments = arguments;
        p.StartInfo.CreateNoWindow = true;
        p.StartInfo.UseShellExecute = false;
        p.StartInfo.RedirectStandardOutput = true;
        p.StartInfo.RedirectStandardInput = true;
        p.StartInfo.RedirectStandardError = true;
        p.StartInfo.FileName = filename;
        p.Start();
        return p;
    }

    public static string shell(string filename, string arguments)
    {
        Process p = shellp(filename, arguments);
        // Reading to the end before WaitForExit keeps the child from blocking on a full output
        // pipe.
        string x = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return x;
    }
}
