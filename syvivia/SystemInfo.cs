using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace SyviviaApplet.Common
{
    /// <summary>
    /// Facts about this computer that the applets report with their scans. Where Windows has WMI,
    /// Mono on Linux has /proc: the CPU and memory come from /proc/cpuinfo and /proc/meminfo when present.
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>
        /// The first "model name" line, after its first colon, wins; without /proc/cpuinfo or that
        /// line it falls back to PROCESSOR_IDENTIFIER, and to empty when that is unset too.
        /// </summary>
        public static string GetCPUInfo()
        {
            if (File.Exists("/proc/cpuinfo"))
            {
                string line = File.ReadAllLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("model name"));
                if (line != null)
                    return line.Substring(line.IndexOf(':') + 1).Trim();
            }
            return Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? string.Empty;
        }

        public static string GetSystemType()
        {
            return string.Format("{0} {1}位", Environment.OSVersion, Environment.Is64BitOperatingSystem ? 64 : 32);
        }

        public static string GetMacAddress()
        {
            // The first interface that is up and not loopback, in the order
            // GetAllNetworkInterfaces gives; none gives empty.
            NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.OperationalStatus == OperationalStatus.Up);
            if (nic == null)
                return string.Empty;
            // Upper-case hex pairs joined by colons, for example "00:1A:2B:3C:4D:5E".
            return string.Join(":", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
        }

        /// <summary>安装内存，GB</summary>
        public static int GetPhisicalMemory()
        {
            if (!File.Exists("/proc/meminfo"))
                return 0;
            string line = File.ReadAllLines("/proc/meminfo").First(l => l.StartsWith("MemTotal:"));
            long kb = long.Parse(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]);
            // MemTotal is in kB; rounded to whole GB: 16318600 kB / 1048576 ≈ 15.56, giving 16.
            return (int)Math.Round(kb / 1024.0 / 1024.0);
        }

        public static string GetComputerName()
        {
            return Environment.MachineName;
        }

        /// <summary>剩余空间，MB</summary>
        public static long GetDiskFreeSpace(string driveName)
        {
            // Bytes to MB by integer division, truncating: 1572864000 bytes gives 1500.
            return new DriveInfo(driveName).AvailableFreeSpace / 1024 / 1024;
        }

        public static string GetAppVersion()
        {
            // The entry assembly can be null when called from unmanaged code; this assembly's
            // version is used then.
            return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString();
        }
    }
}
