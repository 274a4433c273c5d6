/*
 * Captures template images from a scanner through the twain object, turns the scanned bitmaps into
 * JPEG files, lists them as thumbnails and lets the user pick and preview the templates to keep.
 * Load prepares the folders, clears this km's old JPEGs, registers the form as a message filter so
 * twain sees the message loop, and starts two polling threads and a timer. CreateImage moves
 * bitmap handles from twain.bitmapQueue into .bmp files in twainFolder. MergeImage turns those
 * files, single or as _A/_B pairs, into JPEGs in examImageFolder through OMRUtils. ListImage adds
 * new JPEGs to the left panel, OK hands back the chosen paths, and closing stops the threads and
 * deletes every unchosen JPEG.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using MyOA.URIResource;

namespace selreTia
{
    public partial class ScanTemplateImageForm : Form, IMessageFilter
    {
        /// <summary>
        /// Custom window messages handled in DefWndProc; this.Handle is given to twain.Initialize
        /// and to every thumbnail loader, and the two catch blocks post WM_TWAIN_SCANNER_OFF to it
        /// themselves.
        /// </summary>
        private const int WM_TWAIN_SCANNER_READY = 28684;
        private const int WM_TWAIN_SCANNER_OFF = 28685;
        private const int WM_TWAIN_SCANNER_IMAGE_INFO = 28686;
        private const int WM_TWAIN_SCANNING_BEGIN = 28696;
        private const int WM_TWAIN_SCANNER_SETTINGCHANGE = 28698;

        /// <summary>
        /// Empty until SetDataFolder runs; twainFolder and errorFolder are always subfolders of
        /// imageFolder.
        /// </summary>
        private string imageFolder = String.Empty;
        private string twainFolder = String.Empty;
        private string errorFolder = String.Empty;
        private string examImageFolder = String.Empty;
        private string examGuid = String.Empty;
        private string ticket = String.Empty;
        private string host = String.Empty;
        /// <summary>
        /// Scan parameters. side 1 is shown as single-sided (单面); any other value is two-sided and
        /// converts files as _A/_B pairs. A dpi of 0 is replaced with 150 on Load.
        /// </summary>
        private int paperCount = 1;
        private int side = 1;
        private int dpi = 200;
        private int color = 0;
        /// <summary>
        /// Image options passed to OMRUtils on every conversion. They are overwritten from
        /// setting1.txt or setting2.txt and by the image settings dialog; deskew, scratch and
        /// removeBlackFrame hold 0 or 1.
        /// </summary>
        private int deskew = 1;
        private int scratch = 0;
        private int corner = 63;
        private int removeBlackFrame = 1;
        private int detectA4Direction = 3;

        /// <summary>
        /// Shared by the UI thread and CreateImage: twain fills bitmapQueue, and both sides take
        /// bitmapQueueLock around queue changes.
        /// </summary>
        private Twain twain = new Twain();
        /// <summary>
        /// Set only in FormClosing; both worker loops test it once per 100 ms pass and then exit.
        /// </summary>
        private bool cancelThreadWork = false;
        private Thread createImageThread = null;
        private Thread mergeImageThread = null;

        private string km = String.Empty;

        /// <summary>
        /// totalFiles holds full JPEG paths in the order they were listed, and a loader's PageIndex
        /// indexes into it. selectedIndice holds those indexes in click order, and selectedFiles is
        /// built from it on OK.
        /// </summary>
        private List<String> totalFiles = new List<String>();
        private List<int> selectedIndice = new List<int>();
        private List<string> selectedFiles = new List<string>();

        private int currentCount = 0;    //当前的扫描副数

        /// <summary>
        /// 0 when no earlier scan exists (currentCount 0); otherwise the choice returned by
        /// AppendORReplaceForm.
        /// </summary>
        private int selectedOption = 0;

        /// <summary>
        /// Write-only inputs the caller sets before showing the form. Load uses km and both folder
        /// paths at once, so they must already be set.
        /// </summary>
        public string KM
        {
            set
            {
                this.km = value;
            }
        }

        public string ImageFolder
        {
            set
            {
                this.imageFolder = value;
            }
        }

        public string ExamImageFolder
        {
            set
            {
                this.examImageFolder = value;
            }
        }

        public string ExamGuid
        {
            set
            {
                this.examGuid = value;
            }
        }

        public string Ticket
        {
            set
            {
                this.ticket = value;
            }
        }

        public int PaperCount
        {
            set
            {
                this.paperCount = value;
            }
        }

        public string Host
        {
            set
            {
                this.host = value;
            }
        }

        /// <summary>
        /// Load turns a value of 0 into 150 and sends the new value to the server.
        /// </summary>
        public int DPI
        {
            get
            {
                return dpi;
            }
            set
            {
                dpi = value;
            }
        }

        public int Side 
        {
            get
            {
                return side;
            }
            set
            {
                side = value;
            }
        }
        public int Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }
        /// <summary>
        /// Empty until OK succeeds. FormClosing keeps only the JPEGs named in this list.
        /// </summary>
        public List<string> SelectedFiles 
        {
            get
            {
                return selectedFiles;
            }
        }

        public int SelectedOption
        {
            get
            {
                return selectedOption;
            }
        }

        public int CurrentCount
        {
            set 
            {
                this.currentCount = value;
            }
        }


        public ScanTemplateImageForm()
        {
            InitializeComponent();
        }

        #region IMessageFitler Members
        /// <summary>
        /// Registered in Load through Application.AddMessageFilter, so twain.ProcessMessage sees
        /// each message in the application's loop before any window does; returning true stops that
        /// message from being dispatched.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            return this.twain.ProcessMessage(ref m);
        }
        #endregion

        /// <summary>
        /// Must run before anything reads twainFolder or errorFolder, because those paths are only
        /// built here.
        /// </summary>
        private void SetDataFolder()
        {
            if (!Directory.Exists(imageFolder))
            {
                Directory.CreateDirectory(imageFolder);
            }

            if (!Directory.Exists(examImageFolder))
            {
                Directory.CreateDirectory(examImageFolder);
            }

            twainFolder = Path.Combine(imageFolder, "twain");
            if (!Directory.Exists(twainFolder))
            {
                Directory.CreateDirectory(twainFolder);
            }

            errorFolder = Path.Combine(imageFolder, "error");
            if (!Directory.Exists(errorFolder))
            {
                Directory.CreateDirectory(errorFolder);
            }
        }

        private void ScanTemplateImageForm_Load(object sender, EventArgs e)
        {
            this.SetDataFolder();

            // 每次打开扫描模板窗口都要把extfile中的模板文件删除，因为教师端页面上又重新生成了模板文件
            string[] fileNames = Directory.GetFiles(examImageFolder, "sm_" + km + "_*.jpg", SearchOption.TopDirectoryOnly);
            foreach (string file in fileNames)
            {
                File.Delete(file);
            }

            // Registered before any scan can start, so the driver's messages reach twain from the
            // first scan on.
            Application.AddMessageFilter(this);

            // Starts the worker threads and the timer. MergeImage reads the image options on each
            // conversion, so values loaded below apply from the next conversion on.
            Initialize();

            // Single-sided scans use setting1.txt and two-sided scans use setting2.txt. Keys a, b,
            // c, d and r hold direction, deskew, scratch, corner and removeBlackFrame. On any read
            // or parse error all five values go back to what they were and the file is deleted.
            string settingFile = side == 1 ? Path.Combine(twainFolder, "setting1.txt") : Path.Combine(twainFolder, "setting2.txt");
            if (File.Exists(settingFile))
            {
                int direction = this.detectA4Direction;
                int deskewChecked = this.deskew;
                int scratchChecked = this.scratch;
                int cornerChecked = this.corner;
                int removeBlackChecked = this.removeBlackFrame;
                try
                {
                    string content = File.ReadAllText(settingFile);
                    JsonData setting = JsonMapper.ToObject(content);
                    this.detectA4Direction = Convert.ToInt32(setting["a"].ToString());
                    this.deskew = Convert.ToInt32(setting["b"].ToString());
                    this.scratch = Convert.ToInt32(setting["c"].ToString());
                    this.corner = Convert.ToInt32(setting["d"].ToString());
                    this.removeBlackFrame = Convert.ToInt32(setting["r"].ToString());
                }
                catch
                {
                    this.detectA4Direction = direction;
                    this.deskew = deskewChecked;
                    this.scratch = scratchChecked;
                    this.corner = cornerChecked;
                    this.removeBlackFrame = removeBlackChecked;
                    File.Delete(settingFile);
                }
            }

            // A dpi of 0 is treated as unset. It becomes 150 and is sent to the server before the
            // label shows it.
            if (this.dpi == 0)
            {
                this.dpi = 150;
                this.SyncScannerSettingToServer();
            }

            this.labelTemplateInfo.Text = string.Format("扫描版面：{0}，扫描分辨率：{1} DPI", side == 1 ? "单面" : "双面", this.dpi);

            // MouseWheel is not wired in the designer, so it is attached here.
            this.pictureBoxImage.MouseWheel += this.pictureBoxImage_MouseWheel;
        }

        /// <summary>
        /// Posts examguid, km, DPI, ASIPage (单面 or 双面), Color and PaperCount as JSON to
        /// host/api/PaperScan/SaveScannerSetting with the ticket value. Any status other than "200"
        /// shows the server's message. The call blocks the UI thread while the wait message is
        /// shown.
        /// </summary>
        private void SyncScannerSettingToServer()
        { 
            FormMessage load = new FormMessage();
            load.showMessage("正在同步扫描仪设置，请稍候...");

            string url = string.Format("{0}/api/PaperScan/SaveScannerSetting", this.host);
            JsonData data = new JsonData()
            {
                ["examguid"] = this.examGuid,
                ["km"] = this.km,
                ["DPI"] = this.dpi,
                ["ASIPage"] = this.side == 1 ? "单面" : "双面",
                ["Color"] = this.color,
                ["PaperCount"] = this.paperCount
            };
            string returnJson = Utils.SendRequest(url, this.ticket, data, "post");
            JsonData returnData = JsonMapper.ToObject(returnJson);
            if (returnData["status"].ToString() != "200")
            {
                load.Close();
                string msg = "同步扫描仪设置出错：" + returnData["message"].ToString();
                Utils.ShowMessage(msg);
            }
            load.Close();
        }

        /// <summary>
        /// CheckInvalidateFiles runs first, so zero-length leftovers can be removed before
        /// MergeImage starts polling twainFolder. CreateImage runs at highest thread priority.
        /// </summary>
        private void Initialize()
        {
            CheckInvalidateFiles();

            createImageThread = new Thread(new ThreadStart(CreateImage));
            createImageThread.Priority = ThreadPriority.Highest;
            createImageThread.Start();

            mergeImageThread = new Thread(new ThreadStart(MergeImage));
            mergeImageThread.Start();

            timer.Enabled = true;
        }

        /// <summary>
        /// Finds zero-length .bmp files for this km in twainFolder. Only if the user answers OK are
        /// they deleted, each together with its _A/_B partner if that exists. Any exception is
        /// swallowed.
        /// </summary>
        private void CheckInvalidateFiles()
        {
            try
            {
                // (1:异常图像)检查长宽等于0的BMP文件
                FileInfo[] fileInfos = GetTwainFileInfos();
                IEnumerable<FileInfo> whFileInfos = fileInfos?.Where(f => f.Length == 0);
                if (whFileInfos != null && whFileInfos.Count() > 0)
                {
                    DialogResult result = Utils.ShowQuestion(string.Format("系统检测到异常图像文件 {0} 个，是否删除这些文件？", whFileInfos.Count()));
                    if (result == DialogResult.OK)
                    {
                        foreach (var fileInfo in whFileInfos)
                        {
                            fileInfo.Delete();

                            string pairFile = GetPairFile(fileInfo.FullName);
                            if (File.Exists(pairFile))
                            {
                                File.Delete(pairFile);
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// The custom messages are handled here and not passed to the base class. READY disables
        /// the buttons, the whole form and the timer while the driver works; OFF undoes all of that
        /// and brings the form to the front.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_TWAIN_SCANNER_READY:
                    {
                        timer.Enabled = false;
                        btnScanning.Enabled = false;
                        btnSetup.Enabled = false;
                        btnOK.Enabled = false;
                        this.Enabled = false;
                        break;
                    }
                case WM_TWAIN_SCANNER_OFF:
                    {
                        timer.Enabled = true;
                        btnScanning.Enabled = true;
                        btnSetup.Enabled = true;
                        btnOK.Enabled = true;
                        this.Enabled = true;
                        this.Activate();
                        break;
                    }
                case WM_TWAIN_SCANNER_IMAGE_INFO://image index(w) and state(l), 1: slelect, 0: unselect
                    {
                        // WParam is the index into totalFiles; LParam 1 selects and any other
                        // value deselects.
                        this.SelectImage((int)(m.WParam), (int)(m.LParam));
                        break;
                    }
                case WM_TWAIN_SCANNING_BEGIN:
                    {
                        // Lists any JPEGs already produced at once, without waiting for the next
                        // timer tick.
                        this.ListImage();
                        break;
                    }
                case WM_TWAIN_SCANNER_SETTINGCHANGE:
                    {
                        // Runs when the driver reports a settings change, for example after the
                        // setup dialog opened from menuScannerSetting.
                        this.getScannerSetting();
                        break;
                    }
                default:
                    {
                        base.DefWndProc(ref m);
                        break;
                    }
            }
        }

        /// <summary>
        /// Reads the driver's current settings into copies and warns about only the first one that
        /// differs, checking dpi, then side, then color. The form's fields are left unchanged. For
        /// example, if the driver now says 300 while dpi is 200, only the resolution warning
        /// appears and side and color are not checked.
        /// </summary>
        private void getScannerSetting()
        {
            int newDpi = this.dpi;
            int newSide = this.side;
            int newColor = this.color;

            this.twain.GetScannerSettings(ref newDpi, ref newSide, ref newColor);
            if (newDpi != this.dpi)
            {
                Utils.ShowMessage("分辨率不能更改，如果要更改，请在页面上操作");
            }
            else if (newSide != this.side)
            {
                Utils.ShowMessage("扫描版面不能更改，如果要更改，请在页面上操作");
            }
            else if (newColor != this.color)
            {
                Utils.ShowMessage("颜色模式不能更改，如果要更改，请在页面上操作");
            }
        }

        /// <summary>
        /// Contains prevents duplicate indexes, and selection order is kept. That order becomes the
        /// order of SelectedFiles, which is why the tip asks for clicks in page order.
        /// </summary>
        private void SelectImage(int imageIndex, int state)
        {
            if (state == 1)
            {
                if (!selectedIndice.Contains(imageIndex))
                    selectedIndice.Add(imageIndex);
            }
            else
            {
                if (selectedIndice.Contains(imageIndex))
                    selectedIndice.Remove(imageIndex);
            }
            this.labelImageCount.Text = string.Format("已选择模板数：{0}", selectedIndice.Count);

            #region 右侧图像
            //滚动条置于左上角
            if (panelRight.HorizontalScroll.Visible)
            {
                panelRight.HorizontalScroll.Value = 0;
            }
            if (panelRight.VerticalScroll.Visible)
            {
                panelRight.VerticalScroll.Value = 0;
            }
            panelRight.ScrollControlIntoView(pictureBoxImage);

            //右侧图像处理属性
            selectedFileIndex = imageIndex;
            // Fits the image inside the box. An image relatively taller than the box is fitted to
            // the height, otherwise to the width. For example, a 1654x2339 image in a 778x609 box
            // gives 0.707 < 1.277, so ratio = 609/2339 ≈ 0.2604. The drawn width is ≈430.7, so
            // imageX = (int)(347.3)/2 = 173 and imageY = 0.
            Image image = ReadImageFile(totalFiles[selectedFileIndex]);
            if ((1.0f * image.Width / image.Height) < (1.0f * pictureBoxImage.Width / pictureBoxImage.Height))
            {
                ratio = pictureBoxImage.Height * 1.0f / image.Height;
            }
            else
            {
                ratio = pictureBoxImage.Width * 1.0f / image.Width;
            }
            // The cast truncates the leftover space before the integer division by 2 centres the
            // image.
            imageX = (int)(pictureBoxImage.Width - image.Width * ratio) / 2;
            imageY = (int)(pictureBoxImage.Height - image.Height * ratio) / 2;
            // The image is only needed for its size here; Refresh below makes Paint read the file
            // again.
            image.Dispose();

            pictureBoxImage.Refresh();
            #endregion
        }

        /// <summary>
        /// The array is sorted by ordinal name and then walked from last to first. Each loader is
        /// placed at child index i, so the new loaders take indexes 0..n-1 in reverse name order.
        /// Top-docked controls are laid out in reverse z-order, so the new loaders appear below the
        /// earlier ones in ascending name order. PageIndex counts from the old totalFiles.Count:
        /// with 3 files listed and new files [x, y], y gets 4 and x gets 3, matching totalFiles
        /// after AddRange.
        /// </summary>
        private void AppendImageList(string[] imageFiles)
        {
            Array.Sort(imageFiles, StringComparer.Ordinal); //Windows 按名称返回，Linux 不排序
            for (int i = 0; i < imageFiles.Length; i++)
            {
                string fileName = imageFiles[imageFiles.Length - 1 - i];

                FileInfo fileInfo = new FileInfo(fileName);

                ScannedImageLoader loader = new ScannedImageLoader();
                loader.PageIndex = imageFiles.Length - 1 - i + totalFiles.Count;
                loader.ParentHandle = this.Handle;
                loader.FileName = fileInfo.Name;
                loader.InitialImage = ReadImageFile(fileName);
                loader.Dock = DockStyle.Top;
                this.panelLeft.Controls.Add(loader);
                this.panelLeft.Controls.SetChildIndex(loader, i);
            }

            this.totalFiles.AddRange(imageFiles);
            // Every child of panelLeft is a loader added above, so each one gets the new total and
            // is redrawn.
            for (int i = 0; i < this.panelLeft.Controls.Count; i++)
            {
                ScannedImageLoader control = this.panelLeft.Controls[i] as ScannedImageLoader;
                control.PageCount = this.totalFiles.Count;
                control.Refresh();
            }
        }

        /// <summary>
        /// Polls every 100 ms. An empty queue skips the pass. One bitmap is dequeued under the lock
        /// shared with twain and written as a .bmp file at data.fileName. Exceptions are swallowed,
        /// so the loop keeps running until cancelThreadWork is set.
        /// </summary>
        private void CreateImage()
        {
            while (!this.cancelThreadWork)
            {
                Thread.Sleep(100);
                try
                {
                    if (this.twain.bitmapQueue.Count == 0) {
                        continue;
                    }
                    BitmapData data = null;
                    lock (this.twain.bitmapQueueLock)
                    {
                        data = this.twain.bitmapQueue.Dequeue();
                    }
                    if (data != null && data.hBitmap != IntPtr.Zero)
                    {
                        BMPUtils.DIBToBMPWithFile(data.hBitmap, data.fileName);
                    }
                }
                catch
                { 

                }
            }
        }

        /// <summary>
        /// Each 100 ms pass handles at most one file or pair: the first entry after FileComparer
        /// sorting. That file is skipped while it was created less than 5 seconds ago. Exceptions
        /// are swallowed, and the file stays for a later pass.
        /// </summary>
        private void MergeImage() {
            while (!this.cancelThreadWork)
            {
                Thread.Sleep(100);
                try
                {
                    FileInfo[] fileInfos = GetTwainFileInfos();
                    if (fileInfos.Length == 0)
                    {
                        continue;
                    }
                    FileInfo file = fileInfos[0];
                    if ((DateTime.Now - file.CreationTime).TotalSeconds < 5)
                    {
                        continue;
                    }

                    List<FileInfo> fileInfoList = null;

                    // _A and _B halves must both exist before a pair is merged. A lone half is
                    // deleted if last written a day or more ago. Otherwise its creation and access
                    // times are reset to now, which holds it back from the 5-second check on the
                    // next pass; its write time stays, so the day counts from when it was written.
                    if (file.Name.EndsWith("_A.bmp", StringComparison.OrdinalIgnoreCase))
                    {
                        string secondFile = GetPairFile(file.FullName);
                        if (File.Exists(secondFile))
                        {
                            fileInfoList = new List<FileInfo> { file, new FileInfo(secondFile) };
                        }
                        else
                        {
                            if (file.LastWriteTime <= DateTime.Now.AddDays(-1))
                            {
                                file.Delete();
                            }
                            else
                            {
                                file.LastAccessTime = file.CreationTime = DateTime.Now;
                            }
                            continue;
                        }
                    }
                    else if (file.Name.EndsWith("_B.bmp", StringComparison.OrdinalIgnoreCase))
                    {
                        string firstFile = GetPairFile(file.FullName);
                        if (File.Exists(firstFile))
                        {
                            fileInfoList = new List<FileInfo> { new FileInfo(firstFile), file };
                        }
                        else
                        {
                            if (file.LastWriteTime <= DateTime.Now.AddDays(-1))
                            {
                                file.Delete();
                            }
                            else
                            {
                                file.LastAccessTime = file.CreationTime = DateTime.Now;
                            }
                            continue;
                        }
                    }
                    else
                    {
                        // A name without an _A or _B suffix is converted on its own.
                        fileInfoList = new List<FileInfo> { file };
                    }

                    if (fileInfoList == null)
                    {
                        continue;
                    }

                    // The pair check above runs whatever side is. With side 1, only
                    // fileInfoList[0] is converted, but every file in the list is deleted on
                    // success. The output name is the file name without its extension.
                    if (this.side == 1)
                    {
                        double[] centercrossfocuses = new double[2];
                        int[] centercrossylocation1 = new int[24];
                        FileInfo file1 = fileInfoList[0];
                        string fileName1 = file1.Name.Substring(0, file1.Name.LastIndexOf('.'));
                        // A color value of 2 is passed to OMRUtils as 0; every other value is
                        // passed unchanged.
                        int color = this.color == 2 ? 0 : this.color;
                        int result = OMRUtils.saveImageFromFile(file1.FullName, examImageFolder, fileName1, 80, deskew, color, scratch, corner, detectA4Direction, this.dpi, centercrossfocuses, centercrossylocation1, this.errorFolder);
                        // A result of 0 means success, and the source bitmaps are removed. Any
                        // other result sends each file to HandleBmpFile, which either deletes it
                        // or resets its times so a later pass retries it.
                        if (result == 0)
                        {
                            foreach (FileInfo info in fileInfoList)
                            {
                                info.Delete();
                            }
                        }
                        else {
                            foreach (FileInfo info in fileInfoList)
                            {
                                this.HandleBmpFile(info);
                            }
                        }
                    }
                    else
                    {
                        double[] centercrossfocuses = new double[2];
                        int[] centercrossylocation1 = new int[24];
                        // For pairs, fileInfoList[0] is always the _A file, because both pair
                        // branches build the list with _A first. The output name is cut at the
                        // last '_', so P_A.bmp and P_B.bmp merge into the name P.
                        FileInfo file1 = fileInfoList[0];
                        FileInfo file2 = fileInfoList[1];
                        string fileName = file1.Name.Substring(0, file1.Name.LastIndexOf('_'));
                        int color = this.color == 2 ? 0 : this.color;
                        int result = OMRUtils.mergeImageFromFiles(file1.FullName, file2.FullName, examImageFolder, fileName, 80, deskew, color, scratch, corner, detectA4Direction, this.dpi, centercrossfocuses, centercrossylocation1, this.errorFolder);
                        if (result == 0)
                        {
                            foreach (FileInfo info in fileInfoList)
                            {
                                info.Delete();
                            }
                        }
                        else {
                            foreach (FileInfo info in fileInfoList)
                            {
                                this.HandleBmpFile(info);
                            }
                        }
                    }
                }
                catch
                { 
                
                }
            }
        }

        /// <summary>
        /// Unsorted names of this km's leftover bitmaps, or an empty array if the folder cannot be
        /// read; FormClosing uses it to warn about unfinished conversions.
        /// </summary>
        private string[] GetTwainFiles()
        {
            try
            {
                string[] fileNames = Directory.GetFiles(twainFolder, "sm_" + km + "_*.bmp", SearchOption.TopDirectoryOnly);
                return fileNames;
            }
            catch
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Sorted with FileComparer, and MergeImage always takes element 0. A read error yields an
        /// empty array, never null.
        /// </summary>
        private FileInfo[] GetTwainFileInfos()
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(twainFolder);
                FileInfo[] fileInfos = dir.GetFiles("sm_" + km + "_*.bmp", SearchOption.TopDirectoryOnly);
                FileComparer comp = new FileComparer();
                Array.Sort(fileInfos, comp);
                return fileInfos;
            }
            catch
            {
                //出错时返回空数组
                return new System.IO.FileInfo[0];
            }
        }

        /// <summary>
        /// Swaps the _A/_B suffix: "x_A.bmp" gives "x_B.bmp" and the reverse. Names without either
        /// suffix give an empty string, for which File.Exists returns false in the callers.
        /// </summary>
        private string GetPairFile(string fileName)
        {
            if (fileName.EndsWith("_A.bmp"))
            {
                int index1 = fileName.LastIndexOf("_A.bmp");
                string fileName2 = fileName.Substring(0, index1) + "_B.bmp";
                return fileName2;
            }
            else if (fileName.EndsWith("_B.bmp"))
            {
                int index1 = fileName.LastIndexOf("_B.bmp");
                string fileName2 = fileName.Substring(0, index1) + "_A.bmp";
                return fileName2;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Accepts a buffer only if it is longer than 54 bytes and starts with the two-byte bitmap
        /// file signature.
        /// </summary>
        private bool IsValidateBmpImage(byte[] buffer)
        {
            if (buffer.Length > 54 && buffer[0] == 0x42 && buffer[1] == 0x4d)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Handles a bitmap whose conversion failed. A file that fails the signature check or
        /// cannot be decoded is deleted. A decodable file gets all three times reset to now, which
        /// makes MergeImage wait another 5 seconds and restarts the one-day limit for a lone half,
        /// so it is retried every few seconds.
        /// </summary>
        private void HandleBmpFile(FileInfo filename)
        {
            byte[] buffer = File.ReadAllBytes(filename.FullName);
            bool right = this.IsValidateBmpImage(buffer);
            if (right)
            {
                Image image;
                try
                {
                    image = null;
                    using (MemoryStream stream = new MemoryStream(buffer))
                    {
                        image = System.Drawing.Image.FromStream(stream);
                    }
                }
                catch
                {
                    filename.Delete();
                    return;
                }
                filename.LastAccessTime = filename.LastWriteTime = filename.CreationTime = DateTime.Now;
            }
            else
            {
                filename.Delete();
            }
        }

        /// <summary>
        /// The limit counts every sm_km_*.jpg in examImageFolder, selected or not: with 20 files
        /// there, scanning is refused.
        /// </summary>
        private void btnScanning_Click(object sender, EventArgs e)
        {
            List<string> thumbFiles = Directory.GetFiles(examImageFolder, string.Format("sm_{0}_*.jpg", km), SearchOption.TopDirectoryOnly).ToList<string>();
            //如果累计大于20张图片则给出提示
            if (thumbFiles.Count >= 20) {
                Utils.ShowMessage("扫描的图像数量已超过20，无需扫描更多的图像！");
                return;
            }

            try
            {
                string date = DateTime.Now.ToString("yyyyMMddHHmmss");
                // Initialize gets the output folder, the "sm_"+km prefix, a timestamp and the scan
                // parameters. Acquire runs only if it succeeds; otherwise the session is closed
                // with Finish.
                bool result = twain.Initialize(this.Handle, this.twainFolder, "sm_" + km, date, this.dpi, side, color);
                if (result)
                {
                    twain.Acquire();
                }
                else
                {
                    twain.Finish();
                }
            }
            catch (Exception exc)
            {
                twain.Finish();

                // Posting OFF makes DefWndProc re-enable the buttons, the form and the timer after
                // a failed start.
                syvivia.WinAPI.PostMessage(this.Handle, (uint)WM_TWAIN_SCANNER_OFF, IntPtr.Zero, IntPtr.Zero);
                Utils.ShowMessage("扫描驱动初始化出错=>" + exc.Message);
            }
        }

        /// <summary>
        /// Shows the settings menu just below the clicked button.
        /// </summary>
        private void btnSetup_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;
            this.ScanningMenu.Show(button, 0, button.Height);
        }

        private void menuScannerSetting_Click(object sender, EventArgs e)
        {
            try
            {
                // This Initialize overload gets no folder or name prefix and only opens the
                // driver's setup dialog. Changes to dpi, side or color come back as
                // WM_TWAIN_SCANNER_SETTINGCHANGE and are warned about in getScannerSetting.
                bool result = twain.Initialize(this.Handle, this.dpi, side, color);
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
                syvivia.WinAPI.PostMessage(this.Handle, (uint)WM_TWAIN_SCANNER_OFF, IntPtr.Zero, IntPtr.Zero);
                Utils.ShowMessage("扫描驱动初始化出错=>" + exc.Message);
            }
        }

        private void menuImageSetting_Click(object sender, EventArgs e)
        {
            // The snapshot is taken before the settings file is read. On Cancel, values just
            // loaded from the file are dropped as well.
            int direction = this.detectA4Direction;
            int deskewChecked = this.deskew;
            int scratchChecked = this.scratch;
            int cornerChecked = this.corner;
            int removeBlackChecked = this.removeBlackFrame;

            string settingFile = side == 1 ? Path.Combine(twainFolder, "setting1.txt") : Path.Combine(twainFolder, "setting2.txt");
            if (File.Exists(settingFile))
            {
                try
                {
                    string content = File.ReadAllText(settingFile);
                    JsonData setting = JsonMapper.ToObject(content);
                    this.detectA4Direction = Convert.ToInt32(setting["a"].ToString());
                    this.deskew = Convert.ToInt32(setting["b"].ToString());
                    this.scratch = Convert.ToInt32(setting["c"].ToString());
                    this.corner = Convert.ToInt32(setting["d"].ToString());
                    this.removeBlackFrame = Convert.ToInt32(setting["r"].ToString());
                }
                catch
                {
                    this.detectA4Direction = direction;
                    this.deskew = deskewChecked;
                    this.scratch = scratchChecked;
                    this.corner = cornerChecked;
                    this.removeBlackFrame = removeBlackChecked;
                    File.Delete(settingFile);
                }
            }

            ImageSettingForm f = new ImageSettingForm();
            f.Side = side;
            f.Direction = this.detectA4Direction;
            f.Deskew = this.deskew == 1;
            f.Scratch = this.scratch == 1;
            f.Corner = this.corner;
            f.RemoveBlackFrame = this.removeBlackFrame == 1;

            // Any result other than Cancel is treated as acceptance: the dialog's values are kept
            // and written back to the same side-specific file under keys a, b, c, d and r.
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
                File.WriteAllText(settingFile, setting.ToJson());
            }
        }

        /// <summary>
        /// Needs at least one listed image and one selection. Setting DialogResult closes the modal
        /// form, so FormClosing runs next and deletes every JPEG not in selectedFiles.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (totalFiles.Count == 0)
            {
                Utils.ShowMessage("左侧栏的图像列表中无图像，请扫描！");
                return;
            }

            if (selectedIndice.Count == 0)
            {
                Utils.ShowMessage("请在左侧栏的图像列表中点击图像以选择图像！");
                return;
            }

            #region 要求当前扫描覆盖或追加或取消
            // With no earlier scan there is nothing to append to, so option 0 is used without
            // asking. Cancelling the dialog leaves the form open with nothing changed.
            if (this.currentCount == 0)
            {
                selectedOption = 0; 
            }
            else {
                AppendORReplaceForm form = new AppendORReplaceForm();
                if (form.ShowDialog() == DialogResult.Cancel)
                    return;
                selectedOption = form.SelectedOption;
            }
            #endregion

            // Paths follow click order, not list order.
            selectedFiles = selectedIndice.ConvertAll<string>(idx => totalFiles[idx]);
            this.DialogResult = DialogResult.OK;
        }

        private void ScanTemplateImageForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Two checks in turn: bitmaps still in memory, then bitmaps still waiting in
            // twainFolder. Answering Cancel to either keeps the form open.
            if (twain.bitmapQueue != null && twain.bitmapQueue.Count > 0)
            {
                DialogResult result = Utils.ShowQuestion("内存图像队列仍有图像未生成，请稍后关闭窗口。如果此时关闭窗口，可能会造成图像缺失。确定关闭窗口吗？");
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            String[] fileNames = GetTwainFiles();
            if (fileNames.Length != 0)
            {
                DialogResult result = Utils.ShowQuestion("图像生成未结束，请稍后关闭窗口。如果此时关闭窗口，可能会造成图像缺失。确定关闭窗口吗？");
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // The timer stops before the threads are joined, so no new listing starts. Each worker
            // loop sees cancelThreadWork at its next pass and ends, and Join waits for that.
            twain.Finish();
            timer.Enabled = false;
            cancelThreadWork = true;

            FormMessage load = new FormMessage();
            load.showMessage("正在关闭...");
            try
            {
                if (mergeImageThread != null)
                {
                    mergeImageThread.Join();
                }
                if (createImageThread != null)
                {
                    createImageThread.Join();
                }
            }
            finally
            {
                load.Close();
            }

            // Searches subfolders too, unlike the other searches here. If the form closes without
            // OK, selectedFiles is empty and every matching JPEG is deleted. Paths are compared as
            // exact strings.
            string[] templateFiles = Directory.GetFiles(examImageFolder, "sm_" + km + "_*.jpg", SearchOption.AllDirectories);
            foreach (string file in templateFiles)
            {
                //删除选中模板以外的图像
                if (selectedFiles.IndexOf(file) < 0)
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// Adds only JPEGs not yet in totalFiles, so repeated calls from the timer and from
        /// WM_TWAIN_SCANNING_BEGIN never list a file twice. DoEvents lets pending messages run
        /// before returning.
        /// </summary>
        private void ListImage()
        {
            List<string> thumbFiles = Directory.GetFiles(examImageFolder, string.Format("sm_{0}_*.jpg", km), SearchOption.TopDirectoryOnly).ToList<string>();
            thumbFiles.RemoveAll(file => totalFiles.Contains(file));
            if (thumbFiles.Count > 0)
            {
                this.AppendImageList(thumbFiles.ToArray());
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Fires every 1000 ms while enabled. It is stopped during scanning by the READY message
        /// and re-enabled by OFF.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            ListImage();
        }

        /// <summary>
        /// Preview state shared by SelectImage, Paint, the wheel and the drag handlers. An index of
        /// -1 means nothing is selected, and both Paint and the wheel then return early.
        /// </summary>
        private int selectedFileIndex = -1;
        private float ratio = 1;
        private int imageX = 0;
        private int imageY = 0;

        /// <summary>
        /// Each wheel event changes the scale by 0.1, whatever the Delta size, with a floor of 0.1.
        /// The image grows from its top-left corner at imageX and imageY; for example, 0.26 becomes
        /// 0.36.
        /// </summary>
        private void pictureBoxImage_MouseWheel(object sender, MouseEventArgs e)
        {
            if (selectedFileIndex < 0) { return; }
            if (e.Delta > 0)
            {
                ratio += 0.1f;
            }
            else
            {
                ratio -= 0.1f;
                if (ratio < 0.1f) ratio = 0.1f;
            }
            pictureBoxImage.Refresh();
        }

        /// <summary>
        /// Drag state: the last pointer position seen while the button is held.
        /// </summary>
        private Point mouseLocation = Point.Empty;
        private bool isMouseDown = false;

        private void pictureBoxImage_MouseDown(object sender, MouseEventArgs e)
        {
            isMouseDown = true;
            mouseLocation = e.Location;
        }

        /// <summary>
        /// Adds only the movement since the previous event, because mouseLocation is updated each
        /// time. For example, moving from (100,50) to (110,45) shifts the image by (10,-5).
        /// </summary>
        private void pictureBoxImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (!isMouseDown) return;

            this.pictureBoxImage.Cursor = Cursors.SizeAll;
            int offsetX = e.X - mouseLocation.X;
            int offsetY = e.Y - mouseLocation.Y;
            mouseLocation = e.Location;

            imageX += offsetX;
            imageY += offsetY;
            pictureBoxImage.Refresh();
        }

        private void pictureBoxImage_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxImage.Cursor = Cursors.Cross;
            isMouseDown = false;
            mouseLocation = Point.Empty;
        }

        /// <summary>
        /// Reads and decodes the file again on every paint, draws the whole image scaled by ratio
        /// at imageX and imageY on a light gray background, then disposes it.
        /// </summary>
        private void pictureBoxImage_Paint(object sender, PaintEventArgs e)
        {
            if (selectedFileIndex < 0) { return; }
            e.Graphics.Clear(System.Drawing.Color.LightGray);

            Image image = ReadImageFile(totalFiles[selectedFileIndex]);
            RectangleF destRect = new RectangleF()
            {
                X = imageX,
                Y = imageY,
                Width = image.Width * ratio,
                Height = image.Height * ratio
            };
            RectangleF srcRect = new RectangleF()
            {
                X = 0,
                Y = 0,
                Width = image.Width,
                Height = image.Height,
            };
            e.Graphics.DrawImage(image, destRect, srcRect, GraphicsUnit.Pixel);
            image.Dispose();
        }

        /// <summary>
        /// Reads the whole file into memory before decoding it; the caller owns the returned image
        /// and must dispose it.
        /// </summary>
        private Image ReadImageFile(string file) {
            Image image = null;
            byte[] buffer = File.ReadAllBytes(file);
            image = OMRUtils.BufferToImage(buffer);
            return image;
        }
    }
}
