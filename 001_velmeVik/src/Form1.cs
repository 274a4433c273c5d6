using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text;
using System.Runtime.CompilerServices;

namespace velmeVik
{
    public partial class Form1 : Form
    {
        private const int SW_SHOWMINIMIZED = 2;
        private const int SW_MAXIMIZE = 3;

        private string lastUpdateName = "syviviaAppletUpdate2021041201";
        private string installUrl = string.Empty;
        private string apiUrl = string.Empty;
      
        private string bucket = "syvivia";
        private string basePath = AppDomain.CurrentDomain.BaseDirectory;
       
        private string syviviaPath = string.Empty;
        private string appletPath = string.Empty;
     
        private string loadArgs = string.Empty;
        public Form1()
        {
            InitializeComponent();
        }
        public Form1(string[] args)
        {
            InitializeComponent();
            // The callback runs on a thread-pool thread every time the handle is signalled,
            // because the timeout is -1 and it is not once only. This lets a later launch hand new
            // arguments to the instance that is already running.
            ThreadPool.RegisterWaitForSingleObject(Program.ProgramStarted, OnProgramStarted, null, -1, false);
            // With three or more arguments, the second one replaces basePath. With exactly two,
            // the second is ignored.
            if (args.Length > 2)
            {
                loadArgs = args[0];
                basePath = args[1];
            }
            else if (args.Length != 0)
            {
                loadArgs = args[0];
            }
        }
        private void Form1_Load(object sender, EventArgs e)
        {
            Initialize();
            // Close does not end the program here. Form1_FormClosing cancels every close that is
            // not a Windows shutdown, so the form stays minimized in the tray and the timer keeps
            // running.
            if (loadArgs.Length == 0)
            {
                MessageBox.Show("星辰监控小程序已经运行，请在屏幕右下角的系统托盘找到该程序并点击右键做相关的操作！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            else
                Execute();
        }
        private void OnProgramStarted(Object state, Boolean timeout)
        {
            // Invoke moves the work onto the UI thread, which owns the form and the message boxes.
            // The arguments arrive as base64 UTF-8 text in the registry value Arguments. An empty
            // value decodes to an empty string and only shows the notice.
            this.Invoke((Action)(() =>
            {
                string key = "HKEY_CURRENT_USER\\Software\\Syvivia\\AppletRunning";
                string subKey = "Arguments";
                object obj = Registry.GetValue(key, subKey, string.Empty);
                byte[] arr = Convert.FromBase64String(obj as string);
                string argument = Encoding.UTF8.GetString(arr);
                loadArgs = argument;
                if (loadArgs.Length == 0)
                {
                    MessageBox.Show("星辰监控小程序已经运行，请在屏幕右下角的系统托盘找到该程序并点击右键做相关的操作！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    Execute();
            }));
        }
        #region Execute-执行小程序

        private void Execute()
        {
            string name = string.Empty;
            string formidx = string.Empty;
            string key = string.Empty;
            string ticket = string.Empty;
            string oss = string.Empty;
            HandleArgs(loadArgs, ref name, ref formidx,ref key, ref ticket,ref oss);
           
            Process[] app = syvivia.Processes.GetProcessesByName(name);

            if (app.Length > 0)
            {
                SetProcessTopShow(app[0]);
                // A warning appears only when the key differs from the one last saved for this
                // applet. Either way the running window is brought forward and no second instance
                // starts.
                if (IsDifficult(key, name))
                {
                    MessageBox.Show(string.Format("系统检测到程序 {0} 正在运行，请关闭！", name), "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information,
        MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                }
                return;
            }
            var helper = new InstallUpdateHelper(basePath, syviviaPath, appletPath, installUrl, apiUrl, lastUpdateName);
            int checkResult = helper.CheckUpdate();
            switch (checkResult)
            {
                case 0:
                case -1:
                    OpenSyviviaApplet(name, formidx, key, oss, ticket);
                    break;
                case 1:
                    int downLoad = helper.DownloadPackage();
                    switch (downLoad)
                    {
                        case 0:
                            string msg = string.Empty;
                            int undate = helper.UndatePackage(out msg);
                            switch (undate)
                            {
                                case 0:
                                    OpenSyviviaApplet(name, formidx, key, oss, ticket);
                                    break;
                                case 1:
                                    MessageBox.Show("程序更新失败-" + msg + "！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case 1:
                            menuUpdate_Click(null, null);
                            break;
                        case 2:
                            MessageBox.Show("安装包不存在！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        default:
                            break;
                    }

                    break;
                default:
                    break;
            }
        }
        private static void SetProcessTopShow(string appletPath)
        {
            string filename = Path.GetFileName(appletPath);
            Process[] app = Process.GetProcessesByName(filename);
            if (app.Length > 0)
            {
                IntPtr formHandle = app[0].MainWindowHandle;
                // SW_MAXIMIZE activates the window and shows it maximized, whatever state it was
                // in.
                Win32WindowApi.ShowWindow(formHandle, SW_SHOWMINIMIZED);
                Win32WindowApi.ShowWindow(formHandle, SW_MAXIMIZE);
            }
        }
        private static void SetProcessTopShow(Process processes)
        {
            IntPtr formHandle = processes.MainWindowHandle;
            Win32WindowApi.ShowWindow(formHandle, SW_SHOWMINIMIZED);
            Win32WindowApi.ShowWindow(formHandle, SW_MAXIMIZE);
        }

        private void OpenSyviviaApplet(string name, string formidx, string argument, string ossserver, string ticket)
        {
            ParamTypeEnum paramType = GetParamType(loadArgs);

            string syviviaApplet = Path.Combine(appletPath, string.Format("{0}.exe", name));
            // name comes from the launch string and may hold separators or "..". The resolved exe
            // must stay under appletPath, or nothing starts and no last arguments are saved.
            if (!IsInsideFolder(appletPath, syviviaApplet))
            {
                return;
            }
            // For ConfigFile the child gets only formidx, because OpenExe passes null and
            // GetProcessArguments then adds nothing. Other types pass the whole loadArgs.
            if (paramType == ParamTypeEnum.ConfigFile)
            {
                //下载参数配置，下载类型未知生成配置文件
                bool download = DownloadConfig(name, argument, formidx, ossserver, ticket);
                if (download)
                {
                    OpenExe(syviviaApplet, formidx, null);
                }
            }
            else
            {
                OpenExe(syviviaApplet, formidx, loadArgs);
            }

            // The saved value is the key query value, not the whole launch string. It is saved
            // even when the config download failed.
            SetLastArguments(name, argument);
        }
        private static bool IsInsideFolder(string folder, string path)
        {
            // The added separator keeps out a sibling folder with the same prefix. With
            // C:\A\SyviviaApplets as the folder, C:\A\SyviviaApplets2\x.exe does not match. The
            // comparison ignores case.
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        #region regedit

        private void SetLastArguments(string appletName, string argument)
        {
            try
            {
                string key = "HKEY_CURRENT_USER\\Software\\Syvivia\\AppletRunning";
                string subKey = appletName + "LastArguments";
                byte[] argArr = System.Text.Encoding.UTF8.GetBytes(argument);
                string argBase64 = Convert.ToBase64String(argArr);
                Registry.SetValue(key, subKey, argBase64);
            }
            catch (Exception)
            {
            }
        }


        private static ParamTypeEnum GetParamType(string args)
        {
            // Leading and trailing '/' are stripped before the split on '?'. With three or more
            // parts paramstr stays empty and the type becomes 0.
            string[] param = args?.Trim(new char[] { '/' })?.Split(new char[] { '?' });
            string paramstr = string.Empty;
            if (param.Length == 2)
            {
                paramstr = param[1];
            }
            else if (param.Length == 1)
            {
                paramstr = param[0];
            }
            string[] paramx = paramstr.Split(new char[] { '&' });
            if (paramx == null || paramx.Length == 0)
            {
                return ParamTypeEnum.ConfigFile;
            }
            int type = 0;
            // The first "type=" pair with an integer value wins. The key match is case-sensitive,
            // unlike HandleArgs, which lowercases keys. A non-numeric value leaves type at 0 and
            // the search goes on. Values outside 0 to 3 fall back to 0.
            foreach (string p in paramx)
            {
                string[] keyvalue = p.Split(new char[] { '=' });
                if (keyvalue.Length == 2 && keyvalue[0] == "type"
                    && int.TryParse(keyvalue[1], out type))
                {
                    break;
                }
            }
            if (type > 3 || type < 0)
            {
                type = 0;
            }
            return (ParamTypeEnum)type;
        }


        private bool IsDifficult(string argument, string appletName)
        {
            string key = "HKEY_CURRENT_USER\\Software\\Syvivia\\AppletRunning";
            string subKey = appletName + "LastArguments";
            object obj = Registry.GetValue(key, subKey, string.Empty);
            byte[] arr = Convert.FromBase64String(obj as string);
            string argument2 = Encoding.UTF8.GetString(arr);
            // Returns true when the saved key differs. A missing value reads as empty, so any
            // non-empty key counts as different.
            return argument2 != argument;
        }

        #endregion regedit
        #endregion Execute

        #region Init-初始化 


        private void Initialize()
        {
            syviviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
            if (!Directory.Exists(syviviaPath))
            {
                Directory.CreateDirectory(syviviaPath);
            }
            appletPath = Path.Combine(basePath, "SyviviaApplets");
            // The match is exact and case-sensitive. Text with a trailing newline or anything else
            // selects the last branch.
            string env = GetEnv();
            if (env.Equals("dev"))
            {
                installUrl = "https://files-cn.example/wwwfile/dev/appletSetup";
                apiUrl = "https://api-cn.example/api/Common/GetSyviviaToolUpdate";
            }
            else if (env.Equals("stg"))
            {
                installUrl = "https://files-cn.example/wwwfile/appletSetup";
                apiUrl = "https://api-stg.example/api/Common/GetSyviviaToolUpdate";
            }
            else if (env.Equals("uat"))
            {
                installUrl = "https://files.example/wwwfile/uat/appletSetup";
                apiUrl = "https://api.example/api/Common/GetSyviviaToolUpdate";
            }
            else
            {
                installUrl = "https://files.example/wwwfile/appletSetup";
                apiUrl = "https://api.example/api/Common/GetSyviviaToolUpdate";
            }
            installUrl = HostSetting.Apply(installUrl);
            apiUrl = HostSetting.Apply(apiUrl);

            string filefolder = GetFolder();

            SetMenuToolTip(filefolder);
        }

        private string GetEnv()
        {
            // A local env.txt in syviviaPath takes precedence over the downloaded file.
            string envpath = Path.Combine(syviviaPath, "env.txt");
            if (File.Exists(envpath))
            {
               return File.ReadAllText(envpath);
            }
             else
            {
                string url = HostSetting.Apply("https://files.example/wwwfile/appletSetup/enviroment.txt");
                 string env= Encoding.UTF8.GetString(OSSOperation.Download(url));
                return env;
}
        }
        /// <summary>
        /// 参数处理
        /// </summary>
        /// <param name="loadargs"></param>
        /// <param name="name"></param>
        /// <param name="idx"></param>
        /// <param name="ticket"></param>
        private void HandleArgs(string loadargs, ref string name, ref string formidx, ref string key, ref string ticket,ref string oss )
        {
            string[] args = loadargs.TrimEnd('/')?.Split('?');
            int idx= args[0].IndexOf("//");
            name = args[0].Substring(idx + 2).TrimEnd('/');
            string[] orders = args[1].Split('&');
            Dictionary<string, string> ptor = new Dictionary<string, string>();
            foreach (string od in orders)
            {
                string[] kv = od.Split('=');
                if (kv.Length == 2)
                {
                    // Keys are lowercased and values kept as given. A repeated key keeps its last
                    // value. A pair with more than one '=' is dropped.
                    ptor[kv[0].ToLower()] = kv[1];
                }
            }
            if (ptor.ContainsKey("formidx"))
            {
                formidx = ptor["formidx"];
            }
            if (ptor.ContainsKey("key"))
            {
                key = ptor["key"];
            }
            if (ptor.ContainsKey("ticket"))
            {
                ticket = ptor["ticket"];
            }
            if(ptor.ContainsKey("ossserver"))
            {
                oss = ptor["ossserver"];
                if (!oss.StartsWith("https://") && !oss.StartsWith("http://"))
                    oss = "https://" + oss;
            }
        }

        /// <summary>
        /// 启动exe
        /// </summary>
        /// <param name="path"></param>
        /// <param name="formId"></param>
        /// <param name="hideWindow"></param>
        private void OpenExe(string path, string formId,string _loadArgs, bool hideWindow = false)
        {
            System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
            // CreateNoWindow only takes effect when UseShellExecute is false, so both are set
            // together.
            if (hideWindow)
            {
                info.CreateNoWindow = true;
                info.UseShellExecute = false;
            }
            info.FileName = path;
            info.Arguments = GetProcessArguments(formId, _loadArgs);
            Process process = System.Diagnostics.Process.Start(info);

            // Process.Start can return null when it starts no new process. Dispose here releases
            // only the handle, and the child keeps running.
            if (process != null)
            {
                try
                {
                    if (!hideWindow)
                    {
                        SetProcessTopShow(path);
                    }
                }
                finally
                {
                    process.Dispose();//添加此语句是否解决句柄过多的问题？：
                }
            }
        }
        /// <summary>
        /// 获取传给子进程的参数
        /// </summary>
        /// <param name="formId"></param>
        /// <param name="loadArgs"></param>
        /// <returns></returns>
        private string GetProcessArguments(string formId, string loadArgs)
        {
            // With no formId the child gets no arguments at all, even when loadArgs is set.
            if (string.IsNullOrEmpty(formId))
            {
                return string.Empty;
            }
            StringBuilder arg = new StringBuilder();
            arg.Append(formId);
            if (!string.IsNullOrEmpty(loadArgs))
            {
                arg.Append(string.Format(" {0}&ct={1}", loadArgs.TrimEnd('/'), DateTimeUtil.DateTimeToTimeStamp(DateTime.Now)));
            }
            return arg.ToString();
        }

        private bool DownloadConfig(string name, string argument, string formidx, string ossserver2, string ticket)
        {
            // Two file names are tried, name_formidx_key first and then name_key_formidx. Example:
            // foo, 3 and k give syvivia/appletconfig/foo_3_k.json, then foo_k_3.json.
            string osspath = string.Format("{0}/appletconfig/{1}_{2}_{3}.json", bucket, name, formidx, argument);
            bool result = DownloadAndSave(osspath, ossserver2, ticket);
            if (result)
            {
                return result;
            }
            osspath = string.Format("{0}/appletconfig/{1}_{2}_{3}.json", bucket, name, argument, formidx);
            return DownloadAndSave(osspath, ossserver2, ticket);
        }

        private bool DownloadAndSave(string osspath, string ossserver, string ticket)
        {
            try
            {
                string url = OSSOperation.GetDownloadAddress(osspath, ossserver, ticket);
                byte[] configByte = OSSOperation.Download(url);
                // An empty download counts as a failure, and so does any exception. Each success
                // overwrites the same config.txt in syviviaPath.
                if (configByte != null && configByte.Length > 0)
                {
                    string configPath = Path.Combine(syviviaPath, "config.txt");
                    File.WriteAllBytes(configPath, configByte);
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        #endregion Init


        #region Form

        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.ShowInTaskbar = false;
            }
        }

        /// <summary>
        /// Every close except a Windows shutdown becomes a minimize to the tray. The quit menu is
        /// the way out, and it disposes the form before calling Close.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.WindowsShutDown)
            {
                return;
            }
            this.WindowState = FormWindowState.Minimized;
            this.ShowInTaskbar = false;
            e.Cancel = true;
        }

        private void menuQuit_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("确认退出程序吗？", "Syvivia", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dr == DialogResult.OK)
            {
                // Every instance of each listed name is killed before the form goes away.
                Rest();
                KillProcesses();
                syviviaAppletSetupNotifyIcon.Visible = false;//Mono：托盘图标不先隐藏，退出时卡在其终结器里
                this.Dispose();
                Close();
            }
        }

        private void KillProcesses()
        {
            string[] names = new string[]
            {
                "syviviaAssessmentScanner", "welneVia",
                "raldaTec","selreTia","telteTra"
            };
            foreach (string name in names)
            {
                Process[] app = syvivia.Processes.GetProcessesByName(name);
                if (app.Length > 0)
                {
                    foreach (Process p in app)
                    {
                        p.Kill();
                    }
                }
            }
        }
        private void menuUpdate_Click(object sender, EventArgs e)
        {
            UpdateForm formUpdate = new UpdateForm();
            formUpdate.InstallUrl = installUrl;
            formUpdate.BasePath = basePath;
            formUpdate.AppletPath = appletPath;
            formUpdate.SyviviaPath = syviviaPath;
            formUpdate.LastUpdateName = lastUpdateName;
            formUpdate.APIUrl = apiUrl;
            formUpdate.Width = 320;
            formUpdate.Height = 430;
            formUpdate.ShowDialog();
        }

        private void menuHelp_Click(object sender, EventArgs e)
        {
        }

        #region folder

        internal string GetFolder()
        {
            string key = "HKEY_CURRENT_USER\\Software\\Syvivia\\AppletRunning";
            string subKey_folder = "Folder";
            string base64 = Registry.GetValue(key, subKey_folder, string.Empty) as string;
            // The folder is stored as base64 UTF-8 with trailing separators trimmed. A missing
            // value gives an empty string and so the default folder.
            string folder = base64==null?string.Empty: Encoding.UTF8.GetString(Convert.FromBase64String(base64)).TrimEnd(new char[] { '/', '\\' });
            if (folder.Length == 0)
            {
                // The default folder sits at the root of the drive that holds the Personal folder.
                // It is written back only when a saved folder no longer exists, not when none was
                // saved.
                folder = Path.Combine(Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.Personal)), "jaldedorOMR");
            }
            else if (!Directory.Exists(folder))
            {
                folder = Path.Combine(Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.Personal)), "jaldedorOMR");
                SetFolder(folder);
            }
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }

        private void SetFolder(string folder)
        {
            string key = "HKEY_CURRENT_USER\\Software\\Syvivia\\AppletRunning";
            string subKey_folder = "Folder";
            string folderBase64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(folder));
            Registry.SetValue(key, subKey_folder, folderBase64);
        }
        private void SetMenuToolTip(string folder)
        {
            menuSetImageFolder.ToolTipText = "当前文件夹：" + folder;
            string[] floders = folder.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            if(floders.Length>2)
            {
                // Example: D:\a\b\c shows as D:\...\c. The tooltip keeps the full path.
                folder = floders[0] + "\\...\\" + floders[floders.Length - 1];
            }
            menuSetImageFolder.Text = "图像文件夹(" + folder + ")";
        }

        internal void menuSetImageFolder_Click(object sender, EventArgs e)
        {
            //设置前提-关闭
            string[] names = new string[]
            {
                "selreTia","telteTra"
            };
            foreach (string name in names)
            {
                Process[] app = syvivia.Processes.GetProcessesByName(name);
                if (app.Length > 0)
                {
                    MessageBox.Show(string.Format("系统检测到程序 {0}.exe 正在运行，请先关闭该程序，再设置图像文件夹！", name), "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            string folder = GetFolder();
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.Description = folder.Length > 0 ? (Directory.Exists(folder) ? "已设置文件夹：" + folder : "已设置文件夹：" + folder + "，但该文件夹已不存在") : "请选择文件夹";
            folderDlg.SelectedPath = folder;
            folderDlg.RootFolder = System.Environment.SpecialFolder.MyComputer;

            DialogResult result = FolderBrowserDialogHelper.ShowFolderBrowser(folderDlg, null);
            if (result == DialogResult.Cancel) return;
            string target = folderDlg.SelectedPath.TrimEnd(new char[] { '/', '\\' });
            // A trimmed length of 2 is a bare drive such as "D:", and it is refused. Picking the
            // current folder again changes nothing.
            if (target.Length == 2)
            {
                MessageBox.Show("您设置的图像文件夹不能为磁盘根目录，请重新设置！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (!folder.Equals(target, StringComparison.CurrentCultureIgnoreCase))
            {
                this.SetFolder(target);
                SetMenuToolTip(target);
            }

        }
        #endregion
        /// <summary>
        /// Runs every 3 seconds, as set in the designer. If obleRio is missing it is started hidden
        /// from basePath. If it is running it is polled on the local port, and any reply other than
        /// "100" kills it, so the next tick starts it again.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            Process[] opens = syvivia.Processes.GetProcessesByName("obleRio");
            if (opens.Length == 0)
            {
                string listenerPath = Path.Combine(basePath, "obleRio.exe");
                OpenExe(listenerPath, string.Empty, null, true);
            }
            else
            {
                string rest = GetHttp.GetHttpCountent("http://127.0.0.1:7017/Syvivia/?type=invoke");
                if (rest.Trim() != "100")
                {
                    Rest();
                }
            }

        }
        private void Rest()
        {
            Process[] opens = syvivia.Processes.GetProcessesByName("obleRio");
            if (opens.Length != 0)
            {
                foreach (Process p in opens) { p.Kill(); }
            }
        }
        #endregion Form


        private void menuSetup_Click(object sender, EventArgs e)
        {
            AdvancedSetting form = new AdvancedSetting();
            if (form.ShowDialog() == DialogResult.Cancel)
            {
            }

        }
    }
}
