/*
 * Converts a folder of scanned images into JPEG files for upload, walking the user through folder
 * selection, image orientation and a conversion step. The caller sets the write-only properties
 * (target folder, file tag, system DPI, server time, side) before showing the form, and Load turns
 * side and dpi into the combo box selections. The grid lists the folder's images by file name
 * only, so every later step rebuilds full paths from srcFolder. Start packs the checked files,
 * scan DPI, side index, direction and a timestamp into a FileConverRunning that the
 * BackgroundWorker consumes. When the worker finishes, converted rows are removed and fileCount
 * grows by the number of source files used.
 */
using log4net;
using log4net.Config;
using MyOA.URIResource;
using selreTia;
using syvivia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Windows.Forms;

namespace telteTra
{
    public partial class FileConvertingForm : Form
    {
        /// <summary>
        /// Lookup table for the scan DPI combo. Load adds items in this same order, so a combo
        /// index is also an index into this array, which DPI, Preview and Start all rely on.
        /// </summary>
        int[] dpis = new int[] { 100, 133, 150, 200, 300, 360, 400, 500, 600 };

        string backupdir = string.Empty; 
        /// <summary>
        /// Write-only properties are set by the caller before the form is shown; the shown code
        /// does not read the stored values back.
        /// </summary>
        public string Backupdir { set { backupdir = value; } }

        string examguid = string.Empty;
        public string Examguid { set { examguid = value; } }

        string km = string.Empty;
        public string Km { set { km = value; } }

        string srcFolder = string.Empty;
        /// <summary>
        /// Stays empty until a folder is picked; Preview and Start treat an empty value as no
        /// folder chosen.
        /// </summary>
        public string SrcFolder { get { return srcFolder; } }

        string dstFolder = string.Empty;
        /// <summary>
        /// Converted JPEGs are written here, and Start creates the folder if it is missing.
        /// </summary>
        public string DstFolder { set { dstFolder = value; } }

        string fileTag = string.Empty;
        /// <summary>
        /// Used as the first part of every output file name.
        /// </summary>
        public string FileTag { set { fileTag = value; } }


        /// <summary>
        /// Only read in Load: 1 selects combo index 0 (single-sided), and any other value selects
        /// index 2 (separate front and back images).
        /// </summary>
        int side = 1;   // 第三方扫描版面
        public int Side
        {
            // The getter returns the combo index 0, 1 or 2, not the side field, so reading Side
            // after setting it can give a different number.
            get { return cbSide.SelectedIndex; }  
            set { side = value; }
        }


        /// <summary>
        /// The system DPI that output is scaled to; the DPI getter instead returns the DPI picked
        /// in the combo for the third-party scan.
        /// </summary>
        int dpi = 150;  // 第三方扫描DPI
        public int DPI
        {
            get { return dpis[cbDPI.SelectedIndex]; }
            set { dpi = value; }
        }

        /// <summary>
        /// Grows after each run by the number of source files converted, so it spans several runs
        /// in one form session.
        /// </summary>
        int fileCount = 0; // 上传文件数量
        public int FileCount { get { return fileCount; } }


        int color = 0;  // 彩色，灰度，黑白
        public int CColor { set { color = value; } }


        /// <summary>
        /// Combined with secondsElapsed to give the scan time stamped into output file names.
        /// </summary>
        DateTime serverTime = DateTime.Now;
        public DateTime ServerTime { set { serverTime = value; } }


        /// <summary>
        /// Counts timer ticks since Load; the timer interval is 1000 ms, so this approximates
        /// seconds the form has been open.
        /// </summary>
        long secondsElapsed = 0;     // 记录秒数

        public FileConvertingForm()
        {
            InitializeComponent();
        }

  
        // 加载函数
        private void FileConvertingForm_Load(object sender, EventArgs e)
        {
            // Setting the index here also raises cbSide_SelectedIndexChanged, which fills the tip
            // text before the grid has any rows.
            cbSide.SelectedIndex = side == 1 ? 0 : 2;

            foreach (int dpi in dpis)
            {
                cbDPI.Items.Add(dpi);
            }
            // This selection only exists when dpi is one of the values in dpis, since IndexOf
            // returns -1 otherwise.
            cbDPI.SelectedIndex = Array.IndexOf(dpis, dpi);

            // Starts the tick counter that Start adds to serverTime.
            timer.Enabled = true;
        }


        // 浏览图像文件夹
        private void btnBrowser_Click(object sender, EventArgs e)
        {
            DialogResult result = folderBrowserDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                tbSrcFolder.Text = folderBrowserDialog.SelectedPath;
                // The path is stored in both the text box and srcFolder; the list and every path
                // rebuild use srcFolder.
                srcFolder = folderBrowserDialog.SelectedPath;
                UpdateFileList();
            }

        }


        // 得到文件夹下所有的图像文件
        private string[] GetFiles(string folder)
        {
            // Only the top level is searched; images in subfolders are not listed.
            string[] files = Directory.GetFiles(folder, "*.*", SearchOption.TopDirectoryOnly);

            // 只选择图像文件
            files = Array.FindAll(files, file => 
            {
                // The name is lower-cased first so that extensions such as .JPG also match.
                string f = file.ToLower();

                return f.EndsWith(".jpg") || f.EndsWith(".tif") || f.EndsWith(".bmp") || f.EndsWith(".jpeg") ||
                f.EndsWith(".gif") || f.EndsWith(".tiff") || f.EndsWith(".png") || f.EndsWith(".dib") || f.EndsWith(".jpe") || f.EndsWith(".jfif");
                
            });


            // The grid order comes from this sort, and with side index 2 it decides which two
            // files are paired as front and back.
            Array.Sort<string>(files, (string a, string b) => 
            {

                return WinAPI.StrCmpLogicalW(a, b);
            });

            return files;
        }


        // 更新图像文件列表数据
        private void UpdateFileList()
        {
            // The grid is cleared before the early returns, so an empty folder or one with no
            // images leaves an empty list.
            dgvFileList.Rows.Clear();

            // a.选择图像文件夹为空时
            if (srcFolder.Length == 0) return;

            string[] files = GetFiles(srcFolder);

            // b.图像文件夹下的图像文件数量为0时
            if (files.Length == 0) return;

            // Numbering follows the current combo selection, not the side field.
            int side = cbSide.SelectedIndex;

            // Adds all empty rows at once; the loop below then fills them by index.
            dgvFileList.Rows.Add(files.Length);

            for (int i = 0; i < files.Length; i++)
            {
                // With side index 2, two rows share a sheet number: rows 0 and 1 give 1, rows 2
                // and 3 give 2. Otherwise row i gives i + 1.
                int order = side == 2 ? (i / side) + 1 : (i + 1);

                if (side <= 1)
                {
                    dgvFileList.Rows[i].Cells[1].Value = order.ToString();
                }
                else
                {
                    // Even rows are the front and odd rows the back, matching the pairs the worker
                    // merges.
                    dgvFileList.Rows[i].Cells[1].Value = i % 2 == 0 ? $"{order} 正面" : $"{order} 背面";
                }
                // Only the simple name is kept; getFilePath later combines it with srcFolder to
                // find the file.
                dgvFileList.Rows[i].Cells[2].Value = getSimpleFilename(files[i]);

                // Shading alternates by sheet, not by row: with side index 2, rows 0 and 1 are
                // yellow and rows 2 and 3 are white.
                if (order % 2 == 1)
                {
                    DataGridViewCellStyle dgvRowStyle = new DataGridViewCellStyle();
                    dgvRowStyle.BackColor = Color.LightYellow;
                    dgvFileList.Rows[i].DefaultCellStyle = dgvRowStyle;
                }
                else
                {
                    DataGridViewCellStyle dgvRowStyle = new DataGridViewCellStyle();
                    dgvRowStyle.BackColor = Color.White;
                    dgvFileList.Rows[i].DefaultCellStyle = dgvRowStyle;
                }
            }

            dgvFileList.ClearSelection();

            // A freshly loaded list starts with every row checked, so all images are converted
            // unless the user unchecks some.
            cbSelectAll.Checked = true;

            for (int i = 0; i < dgvFileList.Rows.Count; i++)
            {
                dgvFileList.Rows[i].Cells[0].Value = true;
            }
        }


        #region 第2步. 选择图像方向

        // 图像方向，landscape
        private void pbLandscape_Click(object sender, EventArgs e)
        {
            // Clicking the picture checks its radio button; the three radio buttons share
            // gbDirection, so only one of them stays checked.
            rbLandscape.Checked = true;   // 2：横向
        }


        // 图像方向，portrait
        private void pbPortrait_Click(object sender, EventArgs e)
        {
            rbPortrait.Checked = true;   // 1：纵向
        }

        /// <summary>
        /// This second landscape picture maps to the same direction value 2 as the first one.
        /// </summary>
        private void pbLandScape1_Click(object sender, EventArgs e)
        {
            rbLandscape1.Checked = true;   // 2：横向
        }

        #endregion


        #region 设置页签标题的样式

        /// <summary>
        /// The tab control is owner-drawn, so each call repaints every tab header: the selected tab
        /// gets a blue fill with white text, and the others get blue text on no fill.
        /// </summary>
        private void tcFileConverter_DrawItem(object sender, DrawItemEventArgs e)
        {
            SolidBrush sb = new SolidBrush(System.Drawing.Color.White);
            SolidBrush sf = new SolidBrush(System.Drawing.Color.FromArgb(0xFF, 0x00, 0xA8, 0xFC));

            for (int y = 0; y < this.tcFileConverter.TabPages.Count; y++)
            {
                string tabtitle = this.tcFileConverter.TabPages[y].Text;

                Font tf = this.tcFileConverter.TabPages[y].Font;

                SizeF stringSize = e.Graphics.MeasureString(tabtitle, tf);

                Rectangle tabRect = this.tcFileConverter.GetTabRect(y);

                // Centers the title within the tab. For example, with Left 4, Right 174 and a text
                // width of 150, startX = (4 + 174 - 150) / 2 = 14.
                float startX = (tabRect.Left + tabRect.Right - stringSize.Width) / 2;

                float startY = (tabRect.Top + tabRect.Bottom - stringSize.Height) / 2;

                if (y == tcFileConverter.SelectedIndex)
                {
                    e.Graphics.FillRectangle(sf, tabRect);//设置选中的Tabpage的背景色为蓝色
                    e.Graphics.DrawString(tabtitle, tf, sb, startX, startY);
                }
                else
                {
                    e.Graphics.DrawString(tabtitle, tf, sf, startX, startY);
                }
            }

            // Both brushes are created on each paint call, so they are disposed here to release
            // their GDI handles.
            sb.Dispose();
            sf.Dispose();
        }

        #endregion


        #region 图像文件列表相关事件

        /// <summary>
        /// Copies the select-all state into the check column of every row; it has no effect on an
        /// empty grid.
        /// </summary>
        private void cbSelectAll_Click(object sender, EventArgs e)
        {
            if (dgvFileList.Rows.Count == 0) return;

            for (int i = 0; i < dgvFileList.Rows.Count; i++)
            {
                dgvFileList.Rows[i].Cells[0].Value = cbSelectAll.Checked;
            }
        }


        // 单击单元格
        private void dgvFileList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for header clicks, so each branch below requires row >= 0.
            int col = e.ColumnIndex;
            int row = e.RowIndex;

            // 如果是选择列，则处理
            if (col == 0 && row >= 0)
            {
                // The grid is read-only, so the check cell does not toggle by itself and is
                // flipped here. A null value counts as unchecked.
                bool bChecked = false;
                object o = dgvFileList.Rows[row].Cells[col].Value;
                if (o != null)
                {
                    bChecked = bool.Parse(dgvFileList.Rows[row].Cells[col].Value.ToString());
                }

                dgvFileList.Rows[row].Cells[col].Value = !bChecked;
            }

            // 如果是查看图像
            if (col == 3 && row >= 0)
            {
                // Column 3 is the view link; the full path is rebuilt from the stored name and
                // srcFolder.
                string filename = dgvFileList.Rows[row].Cells[2].Value.ToString();

                string fullfilename = getFilePath(filename);

                // If the file has gone missing, nothing is shown and the selection is simply
                // cleared.
                if (File.Exists(fullfilename))
                {
                    PreviewForm preview = new PreviewForm();

                    preview.ImageContent = File.ReadAllBytes(fullfilename);

                    preview.ShowDialog(); //显示图像
                }

                dgvFileList.ClearSelection();
            }


            // 如果是删除图像
            if (col == 4 && row >= 0)
            {
                // Column 4 is the delete link; the file is removed from disk only after the user
                // confirms.
                string filename = dgvFileList.Rows[row].Cells[2].Value.ToString();

                var fullfilename = getFilePath(filename);

                DialogResult result1 = MessageBox.Show($"确定删除图像 {fullfilename}", "Syvivia", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                if (result1 == DialogResult.OK)
                {
                    File.Delete(fullfilename);

                    // Rebuilding the whole list also renumbers the rows and re-checks every row,
                    // so earlier unchecks are lost.
                    UpdateFileList();
                }
            }
        }


        // 得到文件的完整路径
        private string getFilePath(string filename) 
        {
            return Path.Combine(srcFolder, filename);
        }


        // 从一个文件名中取得批次
        private string getBatchFromFilename(string fullfilename)
        {
            // Slashes are normalized so both separators work, the part after the last backslash is
            // split on '_', and the fourth field is returned or empty. For example,
            // "a_b_c_d_e.jpg" gives "d".
            string name = fullfilename.Replace("/", @"\");
            int pos = name.LastIndexOf('\\');
            string simpleName = name.Substring(pos + 1);
            string[] ss = simpleName.Split('_');

            return ss.Length >= 4 ? ss[3] : "";
        }


        // 从一个全文件名取得简单文件名
        private string getSimpleFilename(string fullfilename)
        {
            string name = fullfilename.Replace("/", @"\");
            // When there is no separator, pos is -1 and Substring(0) returns the whole name.
            int pos = name.LastIndexOf('\\');
            string simpleName = name.Substring(pos + 1);
            
            return simpleName;
        }

        #endregion


        #region 第三方扫描后转换图像

        /// <summary>
        /// Rewrites the tip and relabels and reshades the existing rows without rereading the
        /// folder, so check states survive a change of side.
        /// </summary>
        private void cbSide_SelectedIndexChanged(object sender, EventArgs e)
        {
            int side = cbSide.SelectedIndex;


            string tip1 = $"1、本功能实现把扫描仪自带的或第三方扫描程序扫描后的图像进行转换并自动上传；在执行本功能之前必须完成所有纸张的扫描工作。";

            string tip2 = string.Empty;

            if (side == 0)
            {
                tip2 = $"2、对于单面扫描，在上面的本地图像文件列表中，默认第一行是第一张答题卡的图像，第二行是第二张答题卡的图像，第三行是第三张答题卡的图像，其他以此类推。";
            } else if (side == 1)
            {
                tip2 = $"2、对于双面扫描正反面拼接，在上面的本地图像文件列表中，默认第一行是第一张答题卡的图像，第二行是第二张答题卡的图像，第三行是第三张答题卡的图像，其他以此类推。";
            }
            else
            {
                tip2 = $"2、对于双面扫描正反面不拼接，在上面的本地图像文件列表中，默认第一行是第一张答题卡的正面图像，第二行是第一张答题卡的反面图像，第三行是第二张答题卡的正面图像，第四行是第二张答题卡的反面图像，其他以此类推。在开始转换之前一定要检查正面和反面图像是否正确。";
            }
 
            tbTip.Text = tip1 + "\r\n" + tip2;


            for (int i = 0; i < dgvFileList.Rows.Count; i++)
            {
                // Uses the same numbering as UpdateFileList, so both places must change together.
                int order = side == 2 ? (i / side) + 1 : (i + 1);

                if (side <= 1)
                {
                    dgvFileList.Rows[i].Cells[1].Value = order.ToString();
                }
                else
                {
                    dgvFileList.Rows[i].Cells[1].Value = i % 2 == 0 ? $"{order } 正面" : $"{order } 背面";
                }

                if (order % 2 == 1)
                {
                    DataGridViewCellStyle dgvRowStyle = new DataGridViewCellStyle();
                    dgvRowStyle.BackColor = Color.LightYellow;
                    dgvFileList.Rows[i].DefaultCellStyle = dgvRowStyle;
                }
                else
                {
                    DataGridViewCellStyle dgvRowStyle = new DataGridViewCellStyle();
                    dgvRowStyle.BackColor = Color.White;
                    dgvFileList.Rows[i].DefaultCellStyle = dgvRowStyle;
                }
            }

            dgvFileList.ClearSelection();
        }


        // 取得选中的文件
        private List<string> getSelectedFiles(string folder)
        {
            // Returns full paths of the checked rows in grid order, which is the order the worker
            // pairs them in; a null check cell counts as unchecked.
            List<string> selectedFiles = new List<string>();

            for (int i = 0; i < dgvFileList.Rows.Count; i++)
            {
                bool bChecked = false;
                object o = dgvFileList.Rows[i].Cells[0].Value;
                if (o != null)
                {
                    bChecked = bool.Parse(dgvFileList.Rows[i].Cells[0].Value.ToString());
                }

                if (bChecked)
                {
                    string filename = dgvFileList.Rows[i].Cells[2].Value.ToString();

                    string fullfilename = getFilePath(filename);

                    selectedFiles.Add(fullfilename);
                }
                
            }

            return selectedFiles;
        }


        /// <summary>
        /// 预览，显示转换后的效果。
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            // a.选择图像文件夹为空时
            if (srcFolder.Length == 0)
            {
                MessageBox.Show("请返回到第1步，选择图像文件夹！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            int side = cbSide.SelectedIndex;

            // The preview uses the combo DPI directly and does not scale to the system DPI the way
            // conversion does.
            int selDpi = dpis[cbDPI.SelectedIndex];
                
            List<string> files = getSelectedFiles(srcFolder);
                
            if (files.Count == 0)
            {
                MessageBox.Show("请返回到第1步，在图像文件夹列表中勾选图像文件，或请使用扫描仪自带的或第三方扫描程序进行扫描！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Merging needs two files, so one selected file is refused for side index 2.
            if (side == 2 && files.Count == 1)
            {
                MessageBox.Show("双面扫描正反面不拼接时，图像文件数量至少为2个", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            int direction = -1;


            if (!rbLandscape.Checked && !rbLandscape1.Checked && !rbPortrait.Checked)
            {
                MessageBox.Show("请返回到第2步，选择图像方向！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }


            // The checks run in order, so a later match overrides an earlier one; since the radio
            // buttons are grouped, at most one is checked anyway.
            if (rbLandscape.Checked)
            {
                direction = 2;
            }

            if (rbLandscape1.Checked)
            {
                direction = 2;
            }


            if (rbPortrait.Checked)
            {
                direction = 1;
            }

                
            byte[] content = null;

            // Only the first selected file, or the first front and back pair, is rendered, with 70
            // instead of the 80 that conversion passes.
            if (side <= 1)
            {
                content = OMRUtils.saveImageFromFile(files[0], 70, direction, selDpi);
            }
            else
            {
                content = OMRUtils.mergeImageFromFiles(files[0], files[1], 70, direction, selDpi);
            }

            PreviewForm preview = new PreviewForm();

            preview.ImageContent = content;

            preview.ShowDialog(); //显示转换后的图像
        }
            


        /// <summary>
        /// 开始转换
        /// </summary>
        private void btnStartConvert_Click(object sender, EventArgs e)
        {
            // a.选择图像文件夹为空时
            if (srcFolder.Length == 0)
            {
                MessageBox.Show("请返回到第1步，选择图像文件夹！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            
            int side = cbSide.SelectedIndex;

            int selDpi = dpis[cbDPI.SelectedIndex];

            List<string> files = getSelectedFiles(srcFolder);

            if (files.Count == 0)
            {
                MessageBox.Show("请返回到第1步，在图像文件夹列表中勾选图像文件，或请使用扫描仪自带的或第三方扫描程序进行扫描！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // With side index 2, an odd count cannot be fully paired: one file is refused, and
            // more files are trimmed after confirmation. For example, 5 files become 4, giving two
            // merged pages.
            if (side == 2 && files.Count % 2 == 1)
            {
                if (files.Count == 1)
                {
                    MessageBox.Show("双面扫描正反面不拼接时，图像文件数量至少为2个", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else
                {
                    DialogResult result0 = MessageBox.Show("您选择的图像文件数量为奇数，双面扫描正反面不拼接时，最后一个图像将会不上传，继续吗？",
                    "Syvivia", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result0 == DialogResult.Cancel) return;

                    files = files.Take(files.Count -1).ToList();    // 舍弃最后一个文件
                }
            }
         

            // 如果第三方扫描设置的DPI和系统里的DPI不相等，则进行缩放
            if (selDpi != dpi)
            {
                // Only asks for confirmation here; the actual scaling happens per file in DoWork.
                string infoMessage = $"第三方扫描的DPI为 {selDpi}，您在本扫描程序中选择的DPI为 {dpi}，二者不相等，在转换图像时将按照 {dpi} DPI，对图像进行缩放，继续吗？";
                DialogResult result1 = MessageBox.Show(infoMessage, "Syvivia", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result1 == DialogResult.Cancel) return;
            }


            int direction = -1;

            if (!rbLandscape.Checked && !rbLandscape1.Checked && !rbPortrait.Checked)
            {
                MessageBox.Show("请返回到第2步，选择图像方向！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }


            if (rbLandscape.Checked)
            {
                direction = 2;
            }

            if (rbLandscape1.Checked)
            {
                direction = 2;
            }


            if (rbPortrait.Checked)
            {
                direction = 1;
            }


            DialogResult result = MessageBox.Show("确定转换吗？", "Syvivia", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Cancel) return;

            // 如果目标文件夹不存在，则创建
            if (!Directory.Exists(dstFolder))
            {
                // Created before the worker starts, because DoWork writes into it without
                // checking.
                Directory.CreateDirectory(dstFolder);
            }


            #region 转换过程

            // 清空计数控件，进度控件
            btnProcess.Text = $"转换进度：{0} / {files.Count}";
            // The maximum is the file count, not a percentage, because the worker reports counts
            // through ProgressPercentage.
            progressBar.Maximum = files.Count;
            progressBar.Value = 0;


            // 开始转换，进入图像转换状态，禁止用户操作FileConvertForm，除非点击取消按钮
            SetControlStatus(false);


            // 得到图像扫描时间
            DateTime scanningTime = serverTime.AddSeconds(secondsElapsed);


            FileConverRunning fileConverRunning = new FileConverRunning()
            {
                files = files,
                dpi = selDpi,
                side = side,
                direction = direction,
                scanningTime = scanningTime.ToString("yyyyMMddHHmmss")
            };



            // The argument object is the only input the worker reads besides the dstFolder,
            // fileTag and dpi fields.
            backgroundConvert.RunWorkerAsync(fileConverRunning);

            #endregion
        }


        // 设置控件可用或禁用
        private void SetControlStatus(bool status)
        {
            // Cancel is always the opposite of the other controls, so only it can be used during a
            // conversion.
            btnCancelConvert.Enabled = !status;
            btnStartConvert.Enabled = status;
            btnPreview.Enabled = status;

            gbDirection.Enabled = status;
            gb3rdSetting.Enabled = status;
            gbSrcFolder.Enabled = status;
            gbFileList.Enabled = status;
        }


        private void FileConvertingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is blocked while the worker runs, so the only way out of a conversion is
            // Cancel.
            if (backgroundConvert.IsBusy)
            {
                MessageBox.Show("图像转换正在进行中，如果要关闭窗口，请点击 取消转换 按钮", "Syvivia",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        private void btnCancelConvert_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("确定取消转换吗？", "Syvivia", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Cancel) return;
            // This only sets CancellationPending; DoWork checks it at the top of each step, so the
            // file in progress still finishes.
            backgroundConvert.CancelAsync();
        }


        private void backgroundConvert_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread; it must not touch controls and reports progress only
            // through ReportProgress.
            FileConverRunning arg = (FileConverRunning)e.Argument;

            List<string> files = new List<string>();

            int currentPage = 0;
            // Steps by one file, or by two for side index 2, where each step merges a front and a
            // back image.
            for (currentPage = 0; currentPage < arg.files.Count; currentPage += arg.side <= 1 ? 1 : 2)
            {
                if (backgroundConvert.CancellationPending)
                {
                    // Cancellation is returned through Result with cancel set, not through
                    // e.Cancel, so RunWorkerCompleted still receives the partial list of converted
                    // files.
                    FileConvertEnd arg0 = new FileConvertEnd() { files = files, cancel = true };
                    e.Result = arg0;
                    return;
                }


                if (arg.side <= 1)
                {
                    // 保存转换好的文件
                    string filename = Path.Combine(dstFolder, $"{fileTag}_{arg.scanningTime}_UP_{currentPage + 1:0000}.jpg");

                    byte[] content = OMRUtils.saveImageFromFile(arg.files[currentPage], 80, arg.direction, arg.dpi);

                    // 统一DPI
                    if (dpi != arg.dpi)
                    {
                        // The float cast avoids integer division. For example, system 150 and scan
                        // 300 give 0.5; in integer math 150 / 300 would be 0.
                        float scale = 1 * dpi / (float)arg.dpi;
                        content = OMRUtils.ScaleImage(content, scale);
                    }

                    File.WriteAllBytes(filename, content);

                    // The list holds source paths, which RunWorkerCompleted matches back to grid
                    // rows.
                    files.Add(arg.files[currentPage]);
                }
                else
                {
                    // 保存转换好的文件
                    string filename = Path.Combine(dstFolder, $"{fileTag}_{arg.scanningTime}_UP_{currentPage / arg.side + 1:0000}.jpg");

                    byte[] content = OMRUtils.mergeImageFromFiles(arg.files[currentPage], arg.files[currentPage + 1], 80, arg.direction, arg.dpi);
                    
                    // 统一DPI
                    if (dpi != arg.dpi)
                    {
                        float scale = 1 * dpi / (float)arg.dpi;
                        content = OMRUtils.ScaleImage(content, scale);
                    }
                    
                    File.WriteAllBytes(filename, content);

                    files.Add(arg.files[currentPage]);
                    files.Add(arg.files[currentPage + 1]);
                }


                // The value is reported before currentPage advances, so it counts the files
                // already finished before this step, not a percentage.
                backgroundConvert.ReportProgress(currentPage, arg.files.Count);
            }

            // last report.
            backgroundConvert.ReportProgress(currentPage, arg.files.Count);

            FileConvertEnd result = new FileConvertEnd() { files = files };
            e.Result = result;
            return;
        }


        private void backgroundConvert_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int current = e.ProgressPercentage;
            // The total travels as UserState and is parsed from its string form.
            int total = int.Parse(e.UserState.ToString());

            btnProcess.Text = $"转换进度：{current} / {total}";
            progressBar.Value = current;
        }


        private void backgroundConvert_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Controls are re-enabled first, so they recover whichever branch follows.
            SetControlStatus(true);

         
            FileConvertEnd fileConvertEnd = null;

            if (e.Error != null)
            {
                // Only the "转换进度" prefix is replaced, so the "：current / total" tail stays in the
                // text for the count parsing below.
                btnProcess.Text = btnProcess.Text.Replace("转换进度", "图像转换出错=>" + e.Error.Message);
            }
            else if (e.Cancelled)
            {
                btnProcess.Text = btnProcess.Text.Replace("转换进度", "图像转换已被取消");
            }
            else
            {
                // Both normal completion and cancellation from DoWork arrive here, distinguished
                // by result.cancel.
                FileConvertEnd result = (FileConvertEnd)e.Result;

                btnProcess.Text = btnProcess.Text.Replace("转换进度", result.cancel ? "图像转换已被取消" : "图像转换正常结束");

                fileConvertEnd = result;

                MessageBox.Show(btnProcess.Text, "Syvivia", MessageBoxButtons.OK);
            }

            if (fileConvertEnd != null)
            {
                // 从图像文件列表中删除转换成功的图像
                List<int> index = new List<int>();
                // Rows are matched by simple file name, since the grid stores names without the
                // folder.
                foreach (string filename in fileConvertEnd.files)
                {
                    FileInfo fileInfo = new FileInfo(filename);
                    for (int row = 0; row < dgvFileList.Rows.Count; row++)
                    {
                        string item = dgvFileList.Rows[row].Cells[2].Value.ToString();
                        if (item.Equals(fileInfo.Name))
                        {
                            index.Add(row);
                        }
                    }
                }


                // Sorting in descending order keeps the pending indices valid during removal. For
                // example, rows 1 and 3 are removed as 3 and then 1.
                index.Sort((int a, int b) => { return b - a; });   // 从大到小，防止删除元素时导致下标变化。
                foreach (int row in index)
                {
                    dgvFileList.Rows.RemoveAt(row);
                }

                List<string> files = getSelectedFiles(srcFolder);
                // When no checked rows remain, the select-all box is cleared to match.
                if (files.Count == 0) cbSelectAll.Checked = false;

                // Counts source files, so a merged page adds two.
                fileCount += fileConvertEnd.files.Count;
            }
            else
            {
                // The count after the last full-width colon, e.g. "图像转换出错=>...：3 / 10" gives 3.
                string s1 = btnProcess.Text.Substring(btnProcess.Text.LastIndexOf('：') + 1);
                // The count is the last reported progress value, meaning source files finished
                // before the error.
                string s2 = s1.Split('/')[0].Trim();
                fileCount += int.Parse(s2);
            }
        }

        #endregion


        private void timer_Tick(object sender, EventArgs e)
        {
            // Fires once per second while the form is open, starting from Load.
            secondsElapsed++;
        }

    }

    // 图像转换线程的参数：选中的图像文件、第三方扫描的DPI、版面（下拉框序号）、方向和扫描时间
    public class FileConverRunning
    {
        public List<string> files;
        public int dpi;
        /// <summary>
        /// The cbSide index 0, 1 or 2; only 2 makes the worker pair files.
        /// </summary>
        public int side;
        public int direction;
        /// <summary>
        /// Already formatted as yyyyMMddHHmmss for use in output file names.
        /// </summary>
        public string scanningTime;
    }

    // 图像转换线程的结果：已转换的图像文件，是否被取消
    public class FileConvertEnd
    {
        /// <summary>
        /// Source paths of the converted images, two per page when front and back are merged.
        /// </summary>
        public List<string> files;
        /// <summary>
        /// Set when the worker stopped early because cancellation was requested.
        /// </summary>
        public bool cancel;
    }
}
