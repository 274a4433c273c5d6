using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Diagnostics;
using System.Threading;

namespace velmeVik
{
    /// <summary>
    /// Tray-only form that takes a URL-like argument, updates the installed files when the server
    /// version differs, downloads the applet config and starts the applet exe. A 3-second timer
    /// keeps obleRio running.
    /// </summary>
    public class FormOld : Form
    {
        private NotifyIcon syviviaAppletSetupNotifyIcon;
        private ContextMenuStrip syviviaAppletSetupContextMenu;
        private ToolStripMenuItem menuSetup;
        private ToolStripMenuItem menuQuit;
        private ToolStripMenuItem menuUpdate;
        private ToolStripMenuItem menuHelp;
        private ToolStripMenuItem menuSetImageFolder;
        private System.Windows.Forms.Timer timer;
        private string installUrl = "https://downloads.example/wwwfile/appletSetup";
        private string bucket = "syvivia";
        private string basePath = AppDomain.CurrentDomain.BaseDirectory;
        private string syviviaPath = string.Empty;
        private string appletPath = string.Empty;
        private string loadArgs = string.Empty;
        /// <summary>
        /// Installs whose own product version is at or below this one cannot take the zip update.
        /// updatePackage saves the MSI to the desktop for them instead.
        /// </summary>
        private string lastVersion = "2020.10.11.1";
        private IContainer components = null;
        public FormOld()
        {
            InitializeComponent();
            syviviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
            if (!Directory.Exists(syviviaPath)) Directory.CreateDirectory(syviviaPath);
        }

        public FormOld(string[] args)
        {
            InitializeComponent();
            syviviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
            if (!Directory.Exists(syviviaPath)) Directory.CreateDirectory(syviviaPath);
            // Timeout -1 and executeOnlyOnce false mean every signal of Program.ProgramStarted
            // runs OnProgramStarted again, on a thread-pool thread.
            ThreadPool.RegisterWaitForSingleObject(Program.ProgramStarted, OnProgramStarted, null, -1, false);

            if (args.Length > 2)
            {
                loadArgs = args[0];
                basePath = args[1];
            }
            else if (args.Length > 0)
            {
                loadArgs = args[0];
            }
        }
        private void OnProgramStarted(object state, bool timeout)
        {
            // The callback arrives on a pool thread, so the work is marshalled to the UI thread
            // before it touches the form or shows a message box.
            this.Invoke(new Action(() => {
                string loadkey = @"HKEY_CURRENT_USER\Software\Syvivia\AppletRunning";
                string loadValue = @"Arguments";
                object obj = Registry.GetValue(loadkey, loadValue, string.Empty);
                // The registry value holds Base64 of UTF-8 text. It replaces loadArgs entirely, so
                // the arguments given to the constructor are not reused here.
                byte[] bs = Convert.FromBase64String(obj as string);
                string loadStr = Encoding.UTF8.GetString(bs);
                loadArgs = loadStr;
                if (loadArgs.Length == 0)
                {
                    MessageBox.Show("没有接收到运行参数！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                Execute();
            }));
        }
        private void Form1_Load(object sender, EventArgs e)
        {            
            if (loadArgs.Length == 0)
            {
                MessageBox.Show("没有接收到运行参数！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Form1_FormClosing always cancels, so this Close leaves the form minimized in the
                // tray rather than ending the process.
                this.Close();
                return;
            }
			Execute();
        }
        private void Execute()
        {
            string name = string.Empty;
            string formidx = string.Empty;
            string key = string.Empty;
            string ossserver = string.Empty;
            string ticket = string.Empty;
            handleArgs(loadArgs, ref name, ref formidx, ref key, ref ticket, ref ossserver);
            // If a process with the applet's name is already running, nothing is updated,
            // downloaded or launched.
            Process[] targetProcess = Process.GetProcessesByName(name);
            if (targetProcess.Length > 0)
            {
                MessageBox.Show(string.Format("系统检测到程序 {0} 正在运行，请关闭！", name), "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The folder holding the first snomr.dll found anywhere under basePath becomes
            // appletPath. Launches and fallback file copies target that folder.
            string[] files = Directory.GetFiles(basePath, "*.dll", SearchOption.AllDirectories);
            string dllFile = Array.Find(files, (f) => { return f.EndsWith("snomr.dll", StringComparison.OrdinalIgnoreCase); });
            if (dllFile == null || dllFile.Length == 0)
            {
                MessageBox.Show("小程序没有安装成功！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            FileInfo fileInfo = new FileInfo(dllFile);
            appletPath = fileInfo.DirectoryName;
            bool isSuccessful = true;
            bool isSuccessfulConfig = true;
            bool hasUpdate = needUpdate();
            // Config is fetched only when no update was needed or the update succeeded. A failed
            // or MSI-only update skips the launch.
            if (hasUpdate)
            {
                isSuccessfulConfig = updatePackage();
            }
            if (isSuccessfulConfig)
            {
                isSuccessful = downloadConfig(name, key, formidx, ossserver, ticket);
                if (isSuccessful)
                {
                    string uipath = Path.Combine(appletPath, string.Format("{0}.exe", name));
                    // Quotes are removed and trailing backslashes trimmed so formidx stays a
                    // single argument. A trailing backslash would escape the closing quote.
                    // Example: a"b\ becomes "ab".
                    string safeArgument = "\"" + formidx.Replace("\"", string.Empty).TrimEnd('\\') + "\"";
                    // The exe starts only if name has no directory part and the resolved path
                    // stays inside appletPath.
                    if (name == Path.GetFileName(name) && isInsideFolder(appletPath, uipath)) openExe(uipath, safeArgument, false);
                }
            }
        }
        private void handleArgs(string loadargs, ref string name, ref string formidx, ref string key, ref string ticket, ref string oss)
        {
            string str = loadargs.TrimEnd('/');
            int startPosition = str.IndexOf("//");
            // Only a "//" after position 0 counts as a scheme separator. Input that starts with
            // "//" keeps it.
            if (startPosition > 0)
            {
                str = str.Substring(startPosition + 2);
            }
            string[] splits = str.Split('?');
            name = splits[0].TrimEnd('/');            
            splits = splits[1].Split('&');
            formidx = splits[0].Split('=')[1];
            key = splits[1].Split('=')[1];
            ticket = splits[2].Split('=')[1];
            oss = splits[3].Split('=')[1];
            if (!oss.StartsWith("https://")) oss = "https://" + oss;
        }
        private void openExe(string path, string argument, bool showWindow=false)
        {            
            ProcessStartInfo psInfo = new ProcessStartInfo();
            if (showWindow)
            {
                psInfo.CreateNoWindow = true;
                psInfo.UseShellExecute = false;
                psInfo.RedirectStandardOutput = true;
            }
            psInfo.FileName = path;
            psInfo.Arguments = argument;
            Process pro = Process.Start(psInfo);
            if (pro != null) pro.Dispose();
        }
        private bool needUpdate()
        {
            string versionstringUrl = string.Format("{0}/version.txt", installUrl);
            byte[] versionbytes = OSSOperation.Download(versionstringUrl);
            string newVersion = Encoding.ASCII.GetString(versionbytes);
            string oldVersionFile = Path.Combine(syviviaPath, "version.txt");
            // On first run the server version is stored before any update happens, and an update
            // is always attempted.
            if (!File.Exists(oldVersionFile))
            {
                File.WriteAllText(oldVersionFile, newVersion, Encoding.ASCII);
                return true;
            }
            string oldVersion = File.ReadAllText(oldVersionFile, Encoding.ASCII);
            // Any difference triggers an update, because this is exact string equality and not an
            // ordering.
            return !newVersion.Equals(oldVersion);
        }
        private bool updatePackage()
        {
            string updateUrl = string.Empty;
            byte[] zipfilebytes = new byte[0];

            string myselfpath = Path.Combine(basePath, "velmeVik.exe");
            FileVersionInfo pro = FileVersionInfo.GetVersionInfo(myselfpath);
            string myVersion = pro.ProductVersion;
            int ver = compareVersion(myVersion, lastVersion);
            if (ver <= 0)
            {
                updateUrl = string.Format("{0}/syviviaAppletSetup.msi", installUrl);
                zipfilebytes = OSSOperation.Download(updateUrl);
                string desktoppath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                string settingupath = Path.Combine(desktoppath, "syviviaAppletSetup.msi");
                File.WriteAllBytes(settingupath, zipfilebytes);
                MessageBox.Show("新的安装程序已经下载并保存在桌面上，请卸载本地已经安装的程序后再重新安装新的程序！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            updateUrl = string.Format("{0}/syviviaAppletUpdate.zip", installUrl);
            zipfilebytes = OSSOperation.Download(updateUrl);
            // An empty zip download falls back to the full MSI, the same as an install that is too
            // old.
            if (zipfilebytes.Length == 0)
            {
                updateUrl = string.Format("{0}/syviviaAppletSetup.msi", installUrl);
                zipfilebytes = OSSOperation.Download(updateUrl);
                string desktoppath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                string settingupath = Path.Combine(desktoppath, "syviviaAppletSetup.msi");
                File.WriteAllBytes(settingupath, zipfilebytes);
                MessageBox.Show("新的安装程序已经下载并保存在桌面上，请卸载本地已经安装的程序后再重新安装新的程序！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            string zipFile = Path.Combine(syviviaPath, "syviviaAppletUpdate.zip");
            File.WriteAllBytes(zipFile, zipfilebytes);

            string unZipFolder = Path.Combine(syviviaPath, "syviviaAppletUpdate");
            bool success = unZipFile(zipFile, unZipFolder);
            if (success)
            {
                string[] files = Directory.GetFiles(unZipFolder, "*.*", SearchOption.TopDirectoryOnly);
                // The obleRio file is handled before the velmeVik file, and both are left out of
                // the general copy loop below.
                string quenceFile = Array.Find(files, (f) => { return f.IndexOf("obleRio")> 0; });
                if (quenceFile != null && quenceFile.Length > 0)
                {
                    FileInfo fileInfo = new FileInfo(quenceFile);
                    updateListenner(fileInfo.FullName);
                }

                string inovkeFile = Array.Find(files, (f) => { return f.IndexOf("velmeVik") > 0; });
                if (inovkeFile != null && inovkeFile.Length > 0)
                {
                    FileInfo fileInfo = new FileInfo(inovkeFile);
                    updateMySelf(fileInfo.FullName);
                }

                foreach (string f in files)
                {
                    if (f.IndexOf("obleRio") > 0) continue;
                    if (f.IndexOf("velmeVik") > 0) continue;
                    FileInfo fileInfo = new FileInfo(f);
                    string dstFile = Path.Combine(basePath, fileInfo.Name);
                    // Only files that already exist are overwritten, first in basePath and
                    // otherwise in appletPath. Files new in the package are not copied anywhere.
                    if (File.Exists(dstFile)) File.Copy(f, dstFile, true);
                    else
                    {
                        dstFile = Path.Combine(appletPath, fileInfo.Name);
                        if (File.Exists(dstFile)) File.Copy(f, dstFile, true);
                    }                    
                }

                
                // The version is fetched again and written only after a successful unzip. A failed
                // update therefore leaves the old version file, and the update is retried next
                // time.
                string versionstringUrl = string.Format("{0}/version.txt", installUrl);
                byte[] versionbytes = OSSOperation.Download(versionstringUrl);
                string newVersion = Encoding.ASCII.GetString(versionbytes);
                string curVersionFile = Path.Combine(syviviaPath, "version.txt");
                File.WriteAllText(curVersionFile, newVersion, Encoding.ASCII);
            }
            else
            {
                MessageBox.Show("更新包解压失败！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);  
            }
            File.Delete(zipFile);            
            // Only top-level files are deleted before the folder is removed.
            string[] txtfiles = Directory.GetFiles(unZipFolder, "*.*", SearchOption.TopDirectoryOnly);
            foreach (string f in txtfiles)
            {
                File.Delete(f);
            }
            Directory.Delete(unZipFolder);
            
            return success;
        }
        /// <summary>
        /// Returns the difference of the first unequal numeric part, so only the sign is
        /// meaningful. Example: "2020.10.12.0" against "2020.10.11.1" gives 1. The loop runs over
        /// v1's parts, so v2 needs at least as many.
        /// </summary>
        private int compareVersion(string v1, string v2)
        {
            int ret = 0;
            string[] myVer = v1.Split('.');
            string[] lastVer = v2.Split('.');
            for (int i = 0; i < myVer.Length; i++)
            {
                int m = int.Parse(myVer[i]);
                int l = int.Parse(lastVer[i]);
                ret = m - l;
                if (ret != 0) break;
            }
            return ret;
        }
        private void updateMySelf(string srcFile)
        {            
            FileVersionInfo pro = FileVersionInfo.GetVersionInfo(srcFile);
            string myself = Path.Combine(basePath, "velmeVik.exe");
            FileVersionInfo myselfPro = FileVersionInfo.GetVersionInfo(myself);
            int retValue = compareVersion(myselfPro.ProductVersion, pro.ProductVersion);
            // Equal versions mean nothing to do. Otherwise the timer is stopped so it cannot
            // restart obleRio between the kill and the new start.
            if (retValue == 0) return;
            timer.Enabled = false;
            Process[] alp = Process.GetProcessesByName("obleRio");
            foreach (Process px in alp)
            {
                px.Kill();
            }
            FileInfo fileInfo = new FileInfo(srcFile);
            string listener = Path.Combine(basePath, "obleRio.exe");
            // obleRio is started with the new file's name as its argument.
            openExe(listener, fileInfo.Name, true);
        }
        private void updateListenner(string srcFile)
        {
            FileVersionInfo srcPro = FileVersionInfo.GetVersionInfo(srcFile);
            string myself = Path.Combine(basePath, "obleRio.exe");
            FileVersionInfo myselfPro = FileVersionInfo.GetVersionInfo(myself);
            int retValue = compareVersion(myselfPro.ProductVersion, srcPro.ProductVersion);
            if (retValue == 0) return;
            timer.Enabled = false;
            Process[] alp = Process.GetProcessesByName("obleRio");
            foreach (Process px in alp)
            {
                px.Kill();
            }
            File.Copy(srcFile, myself, true);
            timer.Enabled = true;
        }
        private bool unZipFile(string zipFile, string dstFolder)
        {
            if (!Directory.Exists(dstFolder)) Directory.CreateDirectory(dstFolder);

            try
            {
                ZipInputStream s = new ZipInputStream(File.OpenRead(zipFile));
                ZipEntry theEntry = null;
                string tmpEntry = dstFolder;
                string directoryName = string.Empty;
                try
                {
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        directoryName = Path.GetDirectoryName(theEntry.Name);
                        if (directoryName.IndexOf(@"\") >= 0)
                        {
                            directoryName = directoryName.Substring(0, directoryName.IndexOf(@"\") + 1);
                        }
                        string directoryName1 = Path.GetDirectoryName(theEntry.Name);
                        string fileName = Path.GetFileName(theEntry.Name);
                        // Entries whose path resolves outside dstFolder are skipped. The final
                        // output path is checked again below.
                        if (!isInsideFolder(dstFolder, Path.Combine(dstFolder, theEntry.Name))) continue;
                        //create directory 
                        if (directoryName1 != "")
                        {
                            if (!Directory.Exists(dstFolder + @"\" + directoryName1))
                            {
                                tmpEntry = dstFolder + @"\" + directoryName1;
                                Directory.CreateDirectory(tmpEntry);
                            }
                        }
                        else if (directoryName1 == "" && fileName != "")
                        {
                            // tmpEntry carries over between entries unless one of these branches
                            // resets it.
                            tmpEntry = dstFolder;
                        }
                        else if (directoryName1 != "" && fileName != "")
                        {
                            if (directoryName1.IndexOf(@"\") > 0)
                            {
                                tmpEntry = dstFolder + @"\" + directoryName1;
                            }
                        }
                        if (directoryName1 == directoryName)
                        {
                            tmpEntry = dstFolder + @"\" + directoryName;
                        }
                        //create file 
                        if (fileName != string.Empty)
                        {
                            string outFile = tmpEntry + @"\" + fileName;
                            if (!isInsideFolder(dstFolder, outFile)) continue;
                            FileStream istream = File.Create(outFile);
                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                // Read returns 0 at the end of the current entry, not the end of
                                // the archive.
                                size = s.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    istream.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            istream.Close();
                        }
                    }
                }
                catch
                {
                    // Any failure returns false. Files already extracted are left for the caller
                    // to delete.
                    return false;
                }
                finally
                {
                    s.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static bool isInsideFolder(string folder, string path)
        {
            // The trailing separator makes C:\a reject C:\ab\x. GetFullPath collapses ".." first,
            // and the comparison ignores case.
            string root = Path.GetFullPath(folder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        private bool downloadConfig(string name, string argument, string formidx, string ossserver, string ticket)
        {            
            // The argument parameter receives the key. Example: name "app", key "k", formidx "12"
            // give syvivia/appletconfig/app_k_12.json.
            string osspath = string.Format("{0}/appletconfig/{1}_{2}_{3}.json", bucket, name, argument, formidx);
            string url = OSSOperation.GetDownloadAddress(osspath, ossserver, ticket);
            byte[] san = OSSOperation.Download(url);
            // On an empty download any previous config.txt is kept, and the caller does not launch
            // the applet.
            if (san.Length == 0) return false;
            string cfgString = Path.Combine(syviviaPath, "config.txt");
            File.WriteAllBytes(cfgString, san);
            return true;
        }
        protected override void DefWndProc(ref Message m)
        {
            const int WM_COPYDATA = 0x4A;
            switch (m.Msg)
            {
                // WM_COPYDATA is dropped here and never reaches the base window procedure.
                case WM_COPYDATA:
                    return;
                default:
                    break;
            }
            base.DefWndProc(ref m);
        }
        private void syviviaAppletSetupNotifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
        }
        #region 事件
        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                // Minimizing leaves only the tray icon.
                this.ShowInTaskbar = false;
            }
        }
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {            
            WindowState = FormWindowState.Minimized;
            ShowInTaskbar = false;
            // Closing always minimizes to the tray. Only menuQuit ends the form.
            e.Cancel = true;
        }
        private void menuQuit_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show("确认退出程序吗？", "Syvivia", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dialogResult == DialogResult.OK)
            {
                // Close alone would be cancelled by Form1_FormClosing, which always sets e.Cancel.
                Rest();
                this.Dispose();
                Close();
            }            
        }
        private void menuUpdate_Click(object sender, EventArgs e)
        {
        }
        private void menuHelp_Click(object sender, EventArgs e)
        {
        }
        private void menuSetImageFolder_Click(object sender, EventArgs e)
        {
        }
        private void timer_Tick(object sender, EventArgs e)
        {
            Process[] alp = Process.GetProcessesByName("obleRio");
            // Runs every 3000 ms. A missing obleRio is started. A running one is polled on the
            // local status endpoint, and any reply other than "100" kills it so the next tick
            // restarts it.
            if (alp.Length == 0)
            {
                string sols = Path.Combine(basePath, "obleRio.exe");
                openExe(sols, string.Empty, true);
            }
            else
            {
                string status = GetHttp.GetHttpCountent("http://127.0.0.1:7017/Syvivia/?type=invoke");
                if (status.Trim() != "100")
                {
                    Rest();
                }
            }
        }
        private void Rest()
        {
            // Kills every process named obleRio, including ones this form did not start.
            Process[] alp = Process.GetProcessesByName("obleRio");
            if (alp.Length > 0)
            {
                foreach (Process px in alp)
                {
                    px.Kill();
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.syviviaAppletSetupNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.syviviaAppletSetupContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSetImageFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.syviviaAppletSetupContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // syviviaAppletSetupNotifyIcon
            // 
            this.syviviaAppletSetupNotifyIcon.ContextMenuStrip = this.syviviaAppletSetupContextMenu;
            this.syviviaAppletSetupNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("syviviaAppletSetupNotifyIcon.Icon")));
            this.syviviaAppletSetupNotifyIcon.Text = "示例小程序监控";
            this.syviviaAppletSetupNotifyIcon.Visible = true;
            this.syviviaAppletSetupNotifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.syviviaAppletSetupNotifyIcon_MouseClick);
            // 
            // syviviaAppletSetupContextMenu
            // 
            this.syviviaAppletSetupContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSetup,
            this.menuHelp,
            this.menuUpdate,
            this.menuQuit});
            this.syviviaAppletSetupContextMenu.Name = "syviviaAppletSetupContextMenu";
            this.syviviaAppletSetupContextMenu.Size = new System.Drawing.Size(125, 92);
            // 
            // menuSetup
            // 
            this.menuSetup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSetImageFolder});
            this.menuSetup.Name = "menuSetup";
            this.menuSetup.Size = new System.Drawing.Size(124, 22);
            this.menuSetup.Text = "高级设置";
            // 
            // menuSetImageFolder
            // 
            this.menuSetImageFolder.Name = "menuSetImageFolder";
            this.menuSetImageFolder.Size = new System.Drawing.Size(136, 22);
            this.menuSetImageFolder.Text = "图像文件夹";
            this.menuSetImageFolder.Click += new System.EventHandler(this.menuSetImageFolder_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.Size = new System.Drawing.Size(124, 22);
            this.menuHelp.Text = "帮助文档";
            this.menuHelp.Click += new System.EventHandler(this.menuHelp_Click);
            // 
            // menuUpdate
            // 
            this.menuUpdate.Name = "menuUpdate";
            this.menuUpdate.Size = new System.Drawing.Size(124, 22);
            this.menuUpdate.Text = "检查更新";
            this.menuUpdate.Click += new System.EventHandler(this.menuUpdate_Click);
            // 
            // menuQuit
            // 
            this.menuQuit.Name = "menuQuit";
            this.menuQuit.Size = new System.Drawing.Size(124, 22);
            this.menuQuit.Text = "退出程序";
            this.menuQuit.Click += new System.EventHandler(this.menuQuit_Click);
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 3000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // FormOld
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(267, 63);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.ShowInTaskbar = false;
            this.Text = "示例小程序监控";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.syviviaAppletSetupContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
