using System;
using System.IO;
using System.Text.RegularExpressions;

namespace velmeVik
{
    /// <summary>
    /// 服务器地址设置：Syvivia 文件夹中有 host.txt（如 http://127.0.0.1:8080）时，*.example 的地址改指向它；没有时地址不变
    /// </summary>
    public static class HostSetting
    {
        public static string Apply(string url)
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia", "host.txt");
            if (!File.Exists(file))
            {
                return url;
            }
            return Regex.Replace(url, @"^https?://[^/]+\.example", File.ReadAllText(file).Trim().TrimEnd('/'));
        }
    }
}
