using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace syvivia
{
    /// <summary>
    /// Process.GetProcessesByName as on Windows, for Mono: there a program run as "mono x.exe" is named
    /// "mono-sgen", so it is also looked up by the .exe that its command line (/proc/PID/cmdline) runs.
    /// </summary>
    public static class Processes
    {
        public static Process[] GetProcessesByName(string name)
        {
            List<Process> found = new List<Process>(Process.GetProcessesByName(name));
            foreach (Process p in Process.GetProcesses())
            {
                try
                {
                    string[] cmd = File.ReadAllText("/proc/" + p.Id + "/cmdline").Split('\0');
                    if (!Path.GetFileName(cmd[0]).StartsWith("mono"))
                        continue;
                    string exe = Array.Find(cmd, a => a.EndsWith(".exe", StringComparison.OrdinalIgnoreCase));
                    if (exe != null && string.Equals(Path.GetFileNameWithoutExtension(exe), name, StringComparison.OrdinalIgnoreCase) && !found.Exists(f => f.Id == p.Id))
                        found.Add(p);
                }
                catch
                {
                }
            }
            return found.ToArray();
        }
    }
}
