/*
 * Runs one update pass when the form loads and shows its outcome. InstallUpdateHelper checks the
 * remote version. If an update is needed, listed applet processes may be closed, and the code
 * downloads a zip package, falling back to an MSI saved on the desktop. The zip is then installed
 * through the helper. SetStatusView shows the result by making visible only the top-level panel
 * whose Tag string matches a view number from 0 to 5. All work, including the download, runs on
 * the UI thread, so progress is painted by calling Show and Update directly. The window has no
 * border and is moved by dragging its panels.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Web;
using System.IO;
using System.Net;

namespace velmeVik
{
    public partial class UpdateForm : Form
    {
        /// <summary>
        /// 0xF012 combines the system move command with the caption hit-test code, so sending it
        /// makes Windows drag the window as if its caption were held.
        /// </summary>
        private const uint WM_SYSCOMMAND = 0x0112;
        private const int SC_DRAGMOVE = 0xF012;

        /// <summary>
        /// These set-only properties only store values. FormUpload_Load reads them when the form is
        /// first shown, so callers must assign them before Show or ShowDialog; otherwise the helper
        /// and the downloads get empty strings.
        /// </summary>
        string basePath = string.Empty;
        /// <summary>
        /// 阅卷根目录
        /// </summary>
        public string BasePath
        {
            set { basePath = value; }
        }
        /// <summary>
        /// Besides going to the helper, this is the folder where DownloadPackage writes the
        /// downloaded zip.
        /// </summary>
        string syviviaPath = string.Empty;
        /// <summary>
        /// syvivia路径
        /// </summary>
        public string SyviviaPath
        {
            set { syviviaPath = value; }
        }
        string appletPath = string.Empty;
        /// <summary>
        /// 小程序路径
        /// </summary>
        public string AppletPath
        {
            set { appletPath = value; }
        }
        /// <summary>
        /// This is the base of both download URLs: "{installUrl}/{lastUpdateName}.zip" and
        /// "{installUrl}/syviviaAppletSetup.msi".
        /// </summary>
        string installUrl = string.Empty;
        /// <summary>
        /// 安装包下载地址
        /// </summary>
        public string InstallUrl
        {
            set { installUrl = value; }
        }
        string apiUrl = string.Empty;
        /// <summary>
        /// API地址
        /// </summary>
        public string APIUrl
        {
            set { apiUrl = value; }
        }
        /// <summary>
        /// This names the zip both on the server and in syviviaPath on disk.
        /// </summary>
        string lastUpdateName = string.Empty;
        /// <summary>
        /// 最新Package名称
        /// </summary>
        public string LastUpdateName
        {
            set { lastUpdateName = value; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public UpdateForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗体加载方法
        /// </summary>
        private void FormUpload_Load(object sender, EventArgs e)
        {
            // View 0 is painted first because SetStatusView calls Show and Update, so it appears
            // before the blocking check below runs.
            SetStatusView(0, string.Empty, string.Empty, string.Empty);
            InstallUpdateHelper helper = new InstallUpdateHelper(basePath, syviviaPath, appletPath, installUrl, apiUrl, lastUpdateName);
            // A result of 1 leads to download and install, 0 shows the current version and -1
            // shows the failure view. Any other value leaves view 0 on screen.
            int checkResult = helper.CheckUpdate();
            switch (checkResult)
            {
                case 1:
                    SetStatusView(2, string.Empty, string.Empty, string.Empty);
                    // The false flag leaves obleRio out here; it is only closed when the MSI is
                    // launched from view 4.
                    List<Process> runingProcess = GetRunProcesses(false);
                    if (runingProcess.Count > 0)
                    {
                        DialogResult result = MessageBox.Show("检测到小程序正在运行，是否关闭并更新？", "Syvivia", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.No)
                        {
                            // Declining ends the pass on the failure view with nothing downloaded.
                            SetStatusView(5, string.Empty, string.Empty, "已取消更新");
                            break;
                        }
                        KillProcess(runingProcess);
                    }
                    // The download result is 0 when the zip was saved, 1 when only the MSI was
                    // saved to the desktop, and 2 when both downloads failed.
                    int downloadResult = DownloadPackage();
                    switch(downloadResult)
                    {
                        case 0:
                            string updateError = string.Empty;
                            // This is reached only after the zip is saved. An installResult other
                            // than 0 or 1 leaves view 2 on screen.
                            int installResult = helper.UndatePackage(out updateError);
                            switch(installResult)
                            {
                                case 0:
                                    SetStatusView(3, string.Empty, helper.RemoteVersion, helper.UpdateContent);
                                    break;
                                case 1:
                                    SetStatusView(5, string.Empty, string.Empty, "软件更新失败:" + updateError);
                                    break;
                            }
                            break;
                        case 1:
                            // View 4 offers the llInstall link, which runs the MSI that
                            // DownloadPackage wrote to the desktop.
                            SetStatusView(4, string.Empty, helper.RemoteVersion, helper.UpdateContent);
                            break;
                        case 2:
                            SetStatusView(5, string.Empty, string.Empty, "下载安装包失败");
                            break;
                    }
                    break;
                case 0:
                    // The up-to-date view shows the local version, so the remote version is not
                    // passed.
                    SetStatusView(1, helper.LocalVersion, string.Empty, helper.UpdateContent);
                    break;
                case -1:
                    SetStatusView(5, string.Empty, string.Empty, "获取云端版本号失败，请再尝试更新");
                    break;
            }
        }

        /// <summary>
        /// One try wraps the whole loop. The first Kill that throws ends the loop, any processes
        /// after it stay running, and the exception is dropped.
        /// </summary>
        private void KillProcess(List<Process> runingProcess)
        {
            try
            {
                foreach (Process p in runingProcess)
                {
                    p.Kill();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// A name can match several running instances, and all of them are added. The result is
        /// empty when none of the listed names are running.
        /// </summary>
        private List<Process> GetRunProcesses(bool isContainObleRio = false)
        {
            List<Process> allProcesses = new List<Process>();
            List<string> processName = new List<string>{
                "syviviaAssessmentScanner",
                "welneVia",
                "raldaTec",
                "selreTia",
                "telteTra"
            };
            if (isContainObleRio)
            {
                processName.Add("obleRio");
            }
            foreach (string name in processName)
            {
                Process[] processes = syvivia.Processes.GetProcessesByName(name);
                if (processes.Length > 0)
                {
                    allProcesses.AddRange(processes);
                }
            }
            return allProcesses;
        }

        /// <summary>
        /// Only panels that are direct children of the form are considered. The panel whose Tag
        /// equals view is shown and moved to (0, 30), directly below the 30-pixel title panel;
        /// every other tagged panel is hidden.
        /// </summary>
        private void SetStatusView(int view, string localVersion, string remoteVersion, string updateContent)
        {
            foreach (Control control in Controls)
            {
                if (!(control is Panel))
                {
                    continue;
                }
                Panel panel = control as Panel;
                // panelTitle has no Tag and is skipped here. Every tagged panel must hold a
                // numeric string, or int.Parse throws.
                if (panel.Tag==null)
                {
                    continue;
                }
                int panelTag = int.Parse(panel.Tag as string);
                if (panelTag == view)
                {
                    panel.Visible = true;
                    panel.Location = new Point(0, 30);
                }
                else
                {
                    panel.Visible = false;
                }
            }
            // The title bar is blue for views 0 to 4 and orange for view 5, matching the border
            // strips of each panel.
            switch (view)
            {
                case 0:
                    panelTitle.BackColor = Color.FromArgb(52, 148, 250);
                    break;
                case 1:
                    panelTitle.BackColor = Color.FromArgb(52, 148, 250);
                    labelVersion1.Text = localVersion;
                    // Empty content hides both the caption and the box. Otherwise the text is
                    // split on '\n', so "fix A\nfix B" becomes two lines.
                    if (updateContent.Length > 0)
                    {
                        labelUpdateContent1.Visible = true;
                        tbUpdateContent1.Visible = true;
                        tbUpdateContent1.Lines = updateContent.Split('\n');
                    }
                    else
                    {
                        labelUpdateContent1.Visible = false;
                        tbUpdateContent1.Visible = false;
                    }
                    break;
                case 2:
                    panelTitle.BackColor = Color.FromArgb(52, 148, 250);
                    break;
                case 3:
                    panelTitle.BackColor = Color.FromArgb(52, 148, 250);
                    labelVersion3.Text = remoteVersion;
                    if (updateContent.Length > 0)
                    {
                        labelUpdateContent3.Visible = true;
                        tbUpdateContent3.Visible = true;
                        tbUpdateContent3.Lines = updateContent.Split('\n');
                    }
                    else
                    {
                        labelUpdateContent3.Visible = false;
                        tbUpdateContent3.Visible = false;
                    }
                    break;
                case 4:
                    panelTitle.BackColor = Color.FromArgb(52, 148, 250);
                    labelVersion4.Text = remoteVersion;
                    if (updateContent.Length > 0)
                    {
                        labelUpdateContent4.Visible = true;
                        tbUpdateContent4.Visible = true;
                        tbUpdateContent4.Lines = updateContent.Split('\n');
                    }
                    else
                    {
                        labelUpdateContent4.Visible = false;
                        tbUpdateContent4.Visible = false;
                    }
                    break;
                case 5:
                    panelTitle.BackColor = Color.FromArgb(255, 173, 43);
                    // The failure view takes the message as plain text without splitting it into
                    // lines.
                    tbUpdateContent5.Text = updateContent;
                    break;
            }
            // The caller keeps the UI thread busy, so the form is shown and repainted at once;
            // without this the new view would appear only after the work ends.
            Show();
            Update();
        }

        /// <summary>
        /// The link needs SyviviaAppletSetup.msi on the desktop. Before starting it, the code
        /// closes the applet processes, this time including obleRio.
        /// </summary>
        private void llInstall_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string setupFileFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string setupFilePath = Path.Combine(setupFileFolderPath, "SyviviaAppletSetup.msi");
            if (!File.Exists(setupFilePath))
            {
                MessageBox.Show("安装包在桌面上不存在，请重新下载！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            List<Process> runingProcess = GetRunProcesses(true);
            if (runingProcess.Count > 0)
            {
                KillProcess(runingProcess);
            }
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = setupFilePath;
            startInfo.Arguments = string.Empty;
            Process p = Process.Start(startInfo);
            // The returned Process is only disposed; the form does not wait for the installer to
            // finish.
            if (p != null)
            {
                using (p)
                {
                }
            }
        }

        /// <summary>
        /// Reads the response in 1024-byte chunks into memory, updating the bar and the percent
        /// label after each read, and returns the whole body. For a ContentLength of 2048, the
        /// reads return 1024 (50%), then 1024 (100%), then 0, which ends the loop. Any exception
        /// sends the same address to OSSOperation.Download, and that result is returned instead.
        /// </summary>
        private byte[] DownloadFile(string address, ProgressBar progress, Label information)
        {
            byte[] data = new byte[0];
            try
            {
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(address);
                HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                // The bar's maximum comes from the response header, so progress.Value tracks the
                // raw byte count.
                progress.Maximum = (int)httpResponse.ContentLength;
                int totalBytes = 0;
                Stream responseStream = httpResponse.GetResponseStream();
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (BinaryWriter reader = new BinaryWriter(memoryStream))
                    {
                        //获取当前的写到本地的字段
                        byte[] bytesToSave = null;
                        int bytesSize = 1024;
                        int readLength = 0;
                        do
                        {
                            bytesToSave = new byte[bytesSize];
                            readLength = responseStream.Read(bytesToSave, 0, bytesSize);
                            if (readLength > 0)
                            {
                                reader.Write(bytesToSave, 0, readLength);
                            }
                            totalBytes += readLength;
                            progress.Value = totalBytes;
                            // The percentage is rounded to a whole number, so 1536 of 2048 bytes
                            // shows "75%".
                            information.Text = string.Format("{0}%", Math.Round((100.0 * totalBytes) / httpResponse.ContentLength, 0));
                            // The download blocks the UI thread, so each chunk repaints the form
                            // explicitly to keep the progress visible.
                            this.Show();
                            this.Update();
                        }
                        while (readLength > 0);
                        responseStream.Close();
                    }
                    data = memoryStream.ToArray();
                }
                responseStream.Close();
            }
            catch//当前下载失败时，尝试用OSS源下载
            {
                data = OSSOperation.Download(address);
            }
            return data;
        }

        /// <summary>
        /// 下载更新包
        /// </summary>
        /// <returns>0、正常，1、自动更新失败，需要下载MSI文件安装包 2、自动更新与MSI包都更新失败</returns>
        public int DownloadPackage()
        {
            // Both downloads share the same progress bar and label. DownloadPackage treats a
            // zero-length result from DownloadFile as a failure.
            int result = 0;
            //优先更新code.zip包
            string downloadUrl = string.Format("{0}/{1}.zip", installUrl, lastUpdateName);
            //下载结果
            byte[] data = DownloadFile(downloadUrl, pbUpdating, labelUpdating);
            if (data.Length == 0)
            {
                // The MSI fallback runs only when the zip result is empty. The caption changes so
                // the user sees which file is now downloading.
                downloadUrl = string.Format("{0}/syviviaAppletSetup.msi", installUrl);
                labelUpdateContent2.Text = "安装包正在下载中，请勿关闭程序";
                data = DownloadFile(downloadUrl, pbUpdating, labelUpdating);
                if (data.Length == 0)
                {
                    return 2;
                }
                else
                {
                    //保存数据
                    string setupFileFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    // The file is saved under the exact name that llInstall_LinkClicked looks for.
                    // WriteAllBytes replaces any existing file of that name.
                    string setupFilePath = Path.Combine(setupFileFolderPath, "SyviviaAppletSetup.msi");
                    File.WriteAllBytes(setupFilePath, data);
                    return 1;
                }
            }
            else
            {
                // The zip is written as {lastUpdateName}.zip inside syviviaPath, where the
                // helper's install step runs next.
                string lastUpdatePath = Path.Combine(syviviaPath, string.Format("{0}.zip", lastUpdateName));
                File.WriteAllBytes(lastUpdatePath, data);
            }
            return result;
        }

        private void pictureBoxClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The close button's hover color follows the current view: red on the orange failure view,
        /// light blue otherwise.
        /// </summary>
        private void pictureBoxClose_MouseEnter(object sender, EventArgs e)
        {
            PictureBox pictureBoxClose = sender as PictureBox;
            if (panel5.Visible)
            {
                pictureBoxClose.BackColor = Color.FromArgb(255, 72, 41);
            }
            else
            {
                pictureBoxClose.BackColor = Color.FromArgb(75, 195, 255);
            }
        }

        /// <summary>
        /// On leave, the color goes back to the title bar color that SetStatusView set for the
        /// current view.
        /// </summary>
        private void pictureBoxClose_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pictureBoxClose = sender as PictureBox;
            if (panel5.Visible)
            {
                pictureBoxClose.BackColor = Color.FromArgb(255, 173, 43);
            }
            else
            {
                pictureBoxClose.BackColor = Color.FromArgb(52, 148, 250);
            }
        }

        /// <summary>
        /// Double-clicks are ignored. A single press on the title bar or any status panel releases
        /// mouse capture and sends the drag-move command to this form's handle, so the borderless
        /// window can be moved.
        /// </summary>
        private void panel_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks > 1)
                return;
            syvivia.WinAPI.ReleaseCapture();
            syvivia.WinAPI.SendMessage(this.Handle, WM_SYSCOMMAND, (IntPtr)SC_DRAGMOVE, IntPtr.Zero);
        }
    }
}
