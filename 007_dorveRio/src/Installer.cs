/*
 * Stops the tools, deletes stray files and resolves an update API address before installation,
 * then saves the latest tool version to a local folder afterwards. The install and uninstall hooks
 * are the only entry points. The two string fields carry state from the before-install step to the
 * after-install step. The environment comes from an env.txt in the Syvivia folder under the user's
 * Personal folder, or from a remote file when env.txt is absent. That environment picks which API
 * address is queried.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using MyOA.URIResource;
using System.IO;
using System.Net;
using System.Text;
using velmeVik;


namespace dorveRio
{
    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Empty until Initialize runs in OnBeforeInstall; OnAfterInstall downloads from it.
        /// </summary>
        private string apiUrl = string.Empty;
        private string syviviaPath = string.Empty;
        private IContainer components = null;

        public Installer()
        {
            InitializeComponent();
        }


        /// <summary>
        /// The tools are stopped first, because a running tool may hold files open and make the
        /// cleanup's deletes fail. Initialize must run here, because OnAfterInstall reads the
        /// apiUrl and syviviaPath it sets.
        /// </summary>
        protected override void OnBeforeInstall(IDictionary savedState)
        {
            KillProcesses();
            ClearUselessFiles();
            Initialize();
        }

        /// <summary>
        /// Any exception from the download or JSON parsing is swallowed, so version stays empty and
        /// nothing is written. The status is compared as text, so only a status that renders as
        /// "200" yields a version.
        /// </summary>
        protected override void OnAfterInstall(IDictionary savedState)
        {
            var version = string.Empty;
            using (WebClient client = new WebClient())
            {
                client.Encoding = System.Text.Encoding.UTF8;
                try
                {
                    String jString = client.DownloadString(apiUrl);
                    JsonData jd = JsonMapper.ToObject(jString);
                    if (jd["status"].ToString() == "200")
                    {
                        version = jd["data"]["version"].ToString();
                    }
                }
                catch
                { }
            }

            // An empty version skips the write. A non-empty one overwrites any existing
            // version.txt.
            if (version.Length > 0)
            {
                var fMsg = Path.Combine(syviviaPath, "version.txt");
                File.WriteAllText(fMsg, version);
            }
        }

        /// <summary>
        /// Uninstall only stops the running tools and does no file cleanup.
        /// </summary>
        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            KillProcesses();
        }

        private void Initialize()
        {
            // syviviaPath must be set before GetEnv, which reads env.txt from this folder.
            syviviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
            if (!Directory.Exists(syviviaPath))
                Directory.CreateDirectory(syviviaPath);

            // The comparison is exact and case-sensitive on the raw file text. For example, an
            // env.txt holding "dev" plus a trailing newline does not equal "dev" and falls through
            // to the final branch.
            var env = GetEnv();
            if (env.Equals("dev"))
            {
                apiUrl = "https://api-dev.example/api/Common/GetSyviviaToolUpdate";
            }
            else if (env.Equals("stg"))
            {
                apiUrl = "https://api-stg.example/api/Common/GetSyviviaToolUpdate";
            }
            else if (env.Equals("uat"))
            {
                // The "uat" branch and the fallback branch assign the same address.
                apiUrl = "https://api.example/api/Common/GetSyviviaToolUpdate";
            }
            else
            {
                apiUrl = "https://api.example/api/Common/GetSyviviaToolUpdate";
            }
            apiUrl = HostSetting.Apply(apiUrl);
        }

        /// <summary>
        /// A local env.txt takes precedence over the remote file. When the remote download fails,
        /// OSSOperation.Download returns an empty array, so this returns "" and Initialize takes
        /// the fallback branch.
        /// </summary>
        private string GetEnv()
        {
            var fileEN = Path.Combine(syviviaPath, "env.txt");
            if (File.Exists(fileEN))
            {
                return File.ReadAllText(fileEN);
            }

            var url = HostSetting.Apply("https://files.example/wwwfile/appletSetup/enviroment.txt");

            var json = Encoding.UTF8.GetString(OSSOperation.Download(url));
            return json;
        }

        /// <summary>
        /// 清理无用的文件
        /// </summary>
        private void ClearUselessFiles()
        {
            // The installer context's "assemblypath" parameter locates the installed assembly. Its
            // folder is the one that gets cleaned.
            var assemblyPath = Context.Parameters["assemblypath"];
            var assemblyFile = new System.IO.FileInfo(assemblyPath);
            var files = System.IO.Directory.GetFiles(assemblyFile.DirectoryName, "*.*", System.IO.SearchOption.TopDirectoryOnly);
            // Only the top-level folder is scanned, so subfolders are never touched. Extension
            // checks ignore case, so "A.DLL" is kept. The .InstallState file is kept because the
            // install framework records state there for uninstall.
            foreach (var file in files)
            {
                if (file.EndsWith(".dll", StringComparison.CurrentCultureIgnoreCase))
                    continue;
                if (file.EndsWith(".exe", StringComparison.CurrentCultureIgnoreCase))
                    continue;
                if (file.EndsWith(".InstallState", StringComparison.CurrentCultureIgnoreCase))
                    continue;

                // A file that is locked or read-only makes Delete throw, which aborts the
                // before-install step.
                System.IO.File.Delete(file);
            }
        }

        private void KillProcesses()
        {
            var processNames = new string[] { "velmeVik", "obleRio", "syviviaAssessmentScanner", "welneVia", "raldaTec", "selreTia", "telteTra" };
            foreach (var processName in processNames)
            {
                // Every matching process is killed, and the loop waits for it to exit before
                // moving on. Without the wait, files might still be held open when the cleanup's
                // deletes run.
                Process[] plist = syvivia.Processes.GetProcessesByName(processName);
                if (plist.Length > 0)
                {
                    foreach (Process process in plist)
                    {
                        process.Kill();
                        process.WaitForExit();
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the container created in InitializeComponent before the base class cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
