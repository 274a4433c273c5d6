using MyOA.URIResource;
using selreTia;
using velmeVik;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace telteTra
{
    public partial class Form1
    {
        #region "数据文件夹"

        /// <summary>
        /// 图像文件夹下的运行目录：twain（扫描生成的BMP）、error（异常标记）、log（日志）、backup（备份），
        /// 以及本次考试科目的图像目录 exam\考试\科目（待上传的JPG）；不存在时创建
        /// </summary>
        private void ResetDataFolder()
        {
            this.twainFolder = Path.Combine(this.imageFolder, "twain");
            this.errorFolder = Path.Combine(this.imageFolder, "error");
            this.logFolder = Path.Combine(this.imageFolder, "log");
            this.backupFolder = Path.Combine(this.imageFolder, "backup");
            this.examImageFolder = Path.Combine(this.imageFolder, "exam", this.examplanGuid, this.km);
            foreach (string folder in new string[] { this.twainFolder, this.errorFolder, this.logFolder, this.backupFolder, this.examImageFolder })
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }
        }

        #endregion

        #region "扫描设置"

        /// <summary>
        /// 把扫描参数同步到服务器（dpi 为 0 时改用 150 后调用）
        /// </summary>
        private void SyncScannerSettingToServer(string examGuid, string km, int dpi, int side, int color, int paperCount)
        {
            FormMessage load = new FormMessage();
            load.showMessage("正在同步扫描仪设置，请稍候...");

            string url = string.Format("{0}/api/PaperScan/SaveScannerSetting", this.host);
            JsonData data = new JsonData()
            {
                ["examguid"] = examGuid,
                ["km"] = km,
                ["DPI"] = dpi,
                ["ASIPage"] = side == 1 ? "单面" : "双面",
                ["Color"] = color,
                ["PaperCount"] = paperCount
            };
            string returnJson = Utils.SendRequest(url, this.ticket, data, "post");
            JsonData returnData = JsonMapper.ToObject(returnJson);
            load.Close();
            if (returnData["status"].ToString() != "200")
            {
                MessageBox.Show("同步扫描仪设置出错：" + returnData["message"].ToString(), "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void panelSetting_Click(object sender, EventArgs e)
        {
            Panel panel = sender as Panel;
            this.setupMenuStrip.Show(panel, 0, panel.Height);
        }

        private void panelConverting_Click(object sender, EventArgs e)
        {
            Panel panel = sender as Panel;
            this.uploadMenuStrip.Show(panel, 0, panel.Height);
        }

        /// <summary>
        /// 扫描仪自己的设置界面
        /// </summary>
        private void menuScannerSetting_Click(object sender, EventArgs e)
        {
            logger.Info("\t界面操作@menuScannerSetting_Click");
            try
            {
                bool result = twain.Initialize(this.Handle, this.dpi, this.side, this.color, this.doubleFeedDetection, this.brightness, this.contrast);
                if (result)
                {
                    twain.Setup();
                }
                else
                {
                    twain.Finish();
                }
            }
            catch (Exception exc)
            {
                twain.Finish();
                syvivia.WinAPI.PostMessage(this.Handle, 0x700D, IntPtr.Zero, IntPtr.Zero);
                MessageBox.Show("扫描驱动初始化出错=>" + exc.Message, "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 读取扫描仪当前的扫描参数：分辨率、版面、颜色由页面设定，不能在扫描仪上更改；亮度、对比度保存到 scanner.setting
        /// </summary>
        private void menuScanningSetting_Click(object sender, EventArgs e)
        {
            logger.Info("\t界面操作@menuScanningSetting_Click");
            int newDpi = this.dpi;
            int newSide = this.side;
            int newColor = this.color;
            int newBrightness = this.brightness;
            int newContrast = this.contrast;
            bool result = twain.GetScannerSettings(ref newDpi, ref newSide, ref newColor, ref newBrightness, ref newContrast);
            twain.Finish();
            if (!result)
            {
                MessageBox.Show("读取扫描仪设置出错，请检查扫描仪是否连接！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (newDpi != this.dpi)
            {
                MessageBox.Show("分辨率不能更改，如果要更改，请在页面上操作", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (newSide != this.side)
            {
                MessageBox.Show("扫描版面不能更改，如果要更改，请在页面上操作", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (newColor != this.color)
            {
                MessageBox.Show("颜色模式不能更改，如果要更改，请在页面上操作", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            JsonData setting = new JsonData(JsonType.Object)
            {
                ["brightness"] = newBrightness,
                ["contrast"] = newContrast,
                ["doubleFeedDetection"] = this.doubleFeedDetection,
                ["autoExecute"] = this.autoExecute
            };
            File.WriteAllText(Path.Combine(syviviaPath, "scanner.setting"), setting.ToJson(), Encoding.UTF8);
            this.InitScannerSetting();
            MessageBox.Show($"扫描参数：{(side == 1 ? "单面" : "双面")}，{dpi}DPI，亮度 {this.brightness}，对比度 {this.contrast}", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 图像设置：打开时读入设置文件，取消时恢复原值，确定时保存到 setting1.txt（单面）或 setting2.txt（双面）
        /// </summary>
        private void menuImageSetting_Click(object sender, EventArgs e)
        {
            logger.Info("\t界面操作@menuImageSetting_Click");
            int direction = this.detectA4Direction;
            int deskewChecked = this.deskew;
            int scratchChecked = this.scratch;
            int cornerChecked = this.corner;
            int removeBlackChecked = this.removeBlackFrame;
            this.InitImagingSetting();

            ImageSettingForm f = new ImageSettingForm();
            f.Side = side;
            f.Direction = this.detectA4Direction;
            f.Deskew = this.deskew == 1;
            f.Scratch = this.scratch == 1;
            f.Corner = this.corner;
            f.RemoveBlackFrame = this.removeBlackFrame == 1;

            if (f.ShowDialog() == DialogResult.Cancel)
            {
                this.detectA4Direction = direction;
                this.deskew = deskewChecked;
                this.scratch = scratchChecked;
                this.corner = cornerChecked;
                this.removeBlackFrame = removeBlackChecked;
            }
            else
            {
                this.detectA4Direction = f.Direction;
                this.deskew = f.Deskew ? 1 : 0;
                this.scratch = f.Scratch ? 1 : 0;
                this.removeBlackFrame = f.RemoveBlackFrame ? 1 : 0;
                this.corner = f.Corner;

                JsonData setting = new JsonData(JsonType.Object)
                {
                    ["a"] = this.detectA4Direction,
                    ["b"] = this.deskew,
                    ["c"] = this.scratch,
                    ["d"] = this.corner,
                    ["r"] = this.removeBlackFrame
                };
                string settingFile = Path.Combine(syviviaPath, side == 1 ? "setting1.txt" : "setting2.txt");
                File.WriteAllText(settingFile, setting.ToJson());
            }
        }

        #endregion

        #region "视图切换与图像浏览"

        private void btnViewAllImages_Click(object sender, EventArgs e)
        {
            this.btnViewAllImages_Click();
        }

        private void btnViewAllImages_Click()
        {
            this.panelViewAllImages.Visible = true;
            this.panelViewErrorImages.Visible = false;
            this.panelViewMessages.Visible = false;
            this.ShowCurrentImage();
        }

        private void btnViewErrorImages_Click(object sender, EventArgs e)
        {
            this.panelViewErrorImages.Visible = true;
            this.panelViewAllImages.Visible = false;
            this.panelViewMessages.Visible = false;
            this.ShowCurrentImage();
        }

        private void btnViewUploadMessages_Click(object sender, EventArgs e)
        {
            this.panelViewMessages.Visible = true;
            this.panelViewAllImages.Visible = false;
            this.panelViewErrorImages.Visible = false;
            lock (this.loglines) this.textBoxMessage.Lines = this.loglines.ToArray();
        }

        // 序号越界由 ShowCurrentImage 收回到 0 至 图像数-1
        private void btnPictureBox2First_Click(object sender, EventArgs e)
        {
            this.index2 = 0;
            this.ShowCurrentImage();
        }

        private void btnPictureBox2Previous_Click(object sender, EventArgs e)
        {
            if (this.index2 > 0) this.index2--;
            this.ShowCurrentImage();
        }

        private void btnPictureBox2Next_Click(object sender, EventArgs e)
        {
            this.index2++;
            this.ShowCurrentImage();
        }

        private void btnPictureBox2Last_Click(object sender, EventArgs e)
        {
            this.index2 = this.GetImageFiles().Length;
            this.ShowCurrentImage();
        }

        private void btnPictureBox1First_Click(object sender, EventArgs e)
        {
            this.index1 = 0;
            this.ShowCurrentImage();
        }

        private void btnPictureBox1Previous_Click(object sender, EventArgs e)
        {
            if (this.index1 > 0) this.index1--;
            this.ShowCurrentImage();
        }

        private void btnPictureBox1Next_Click(object sender, EventArgs e)
        {
            this.index1++;
            this.ShowCurrentImage();
        }

        private void btnPictureBox1Last_Click(object sender, EventArgs e)
        {
            this.index1 = this.GetImageFiles().Length;
            this.ShowCurrentImage();
        }

        private void panelFresh_Click(object sender, EventArgs e)
        {
            this.DetectException("panelFresh_Click");
        }

        private void panelException_Click(object sender, EventArgs e)
        {
            this.DetectException("panelException_Click");
        }

        #endregion

        #region "保存异常图像"

        private string[] GetErrorImageFiles()
        {
            return Array.FindAll(this.GetImageFiles(), f => File.Exists(this.GetErrorFilename(f)));
        }

        private void linkSaveCurrentErrorImage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string[] errorFiles = this.GetErrorImageFiles();
            if (this.index1 < 0 || this.index1 >= errorFiles.Length) return;
            string fileName = errorFiles[this.index1];
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = Path.GetFileName(fileName);
            dlg.Filter = "JPG图像|*.jpg";
            if (dlg.ShowDialog() != DialogResult.OK) return;
            File.Copy(fileName, dlg.FileName, true);
            logger.Info("\t界面操作@linkSaveCurrentErrorImage_LinkClicked@" + Path.GetFileName(fileName));
        }

        private void linkSaveAllErrorImages_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string[] errorFiles = this.GetErrorImageFiles();
            if (errorFiles.Length == 0) return;
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "请选择保存异常图像的文件夹";
            if (FolderBrowserDialogHelper.ShowFolderBrowser(dlg, this) != DialogResult.OK) return;
            foreach (string fileName in errorFiles)
            {
                File.Copy(fileName, Path.Combine(dlg.SelectedPath, Path.GetFileName(fileName)), true);
            }
            MessageBox.Show($"已保存异常图像 {errorFiles.Length} 个到 {dlg.SelectedPath}", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            logger.Info("\t界面操作@linkSaveAllErrorImages_LinkClicked@" + errorFiles.Length);
        }

        #endregion
    }
}
