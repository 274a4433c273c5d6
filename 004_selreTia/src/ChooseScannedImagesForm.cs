/*
 * Collects scanned page images into imageFolder from two server lists or a local folder, lets the
 * user pick some in click order, and returns their paths. Each source writes files named
 * sm_{km}_{time}_{n}.jpg. Afterwards the folder is rescanned, and files not yet in totalFiles are
 * added as thumbnails on the left. A thumbnail click arrives as a window message carrying its
 * index. That toggles the index in selectedIndice and fits the image into the right-hand preview,
 * where dragging and the wheel pan and zoom it. Loading clears this km's leftover files; closing
 * deletes every such file not in SelectedFiles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using MyOA.URIResource;
using syvivia;
using velmeVik;

namespace selreTia
{
  public class ChooseScannedImagesForm : Form
  {
    /// <summary>
    /// Write-only inputs that the caller sets before showing the form; they fill the request URLs,
    /// the file name pattern and the "token" header.
    /// </summary>
    public string Host { set { host = value; } }

    public string RU { set { ru = value; } }

    public string ExamGuid { set { examguid = value; } }

    public string KM { set { km = value; } }

    public string UserCode { set { usercode = value; } }

    public int Side { set { side = value; } }

    /// <summary>
    /// Stays empty until OK succeeds; it then holds paths from totalFiles in the order the user
    /// clicked them.
    /// </summary>
    public List<string> SelectedFiles { get { return selectedFiles; } }

    /// <summary>
    /// Set only by OK: 0 when currentCount is 0, otherwise whatever AppendORReplaceForm returns.
    /// </summary>
    public int SelectedOption { get { return selectedOption; } }

    public int CurrentCount { set { currentCount = value; } }

    public string ImageFolder { set { imageFolder = value; } }

    public string Ticket { set { ticket = value; } }

    // 左侧图像选择消息
    private const int WM_IMAGESELECT = 0x700E;

    private string host = string.Empty;

    private string ticket = string.Empty;

    private string imageFolder = string.Empty;
    private string ru = string.Empty;

    private string examguid = string.Empty;

    private string km = string.Empty;

    private string usercode = string.Empty;

    private int side = 0;

    private int currentCount = 0;

    /// <summary>
    /// Every file shown on the left, in the order it was added; a thumbnail's PageIndex is its
    /// position in this list.
    /// </summary>
    private List<string> totalFiles = new List<string>();
    /// <summary>
    /// Selected positions in totalFiles, in click order and without duplicates.
    /// </summary>
    private List<int> selectedIndice = new List<int>();
    private List<string> selectedFiles = new List<string>();

    // 已入库或已扫描图像的开始id
    private long minid = 0;

    // 下载图像的起点
    private int imageindex = 0;

    // 下载图像张数
    private int imagecount = 5;

    private int selectedOption = 0;

    // 当前选择的文件索引
    private int selectedFileIndex = -1;

    /// <summary>
    /// 图像显示的缩放比率
    /// </summary>
    private float ratio = 1.0f;

    /// <summary>
    /// 图像显示的位置
    /// </summary>
    private int imageX = 0;

    /// <summary>
    /// 图像显示的位置
    /// </summary>
    private int imageY = 0;

    private Point mouseLocation = Point.Empty;

    private bool isMouseDown = false;

    #region
    private Panel panelBottom;
    private Button btnOK;
    private SplitContainer splitContainer;
    private Label labelTip;
    private Button btnDownloadScanned;
    private KeepScrollPanel panelRight;
    private KeepScrollPanel panelLeft;
    private Panel panelOperation;
    private Panel panelTemplateInfo;
    private Label labelTemplateInfo;
    private Button btnDownloadResponse;
    private Button btnSelectFiles;
    private PictureBox pictureBoxImage;

    private System.ComponentModel.IContainer components = null;

    private Label labelImageCount;
    #endregion

    public ChooseScannedImagesForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// 下载已扫描图像
    /// </summary>
    /// <returns></returns>
    private int DownloadScannedImages()
    {
      var fm = new FormMessage();
      fm.showMessage("正在连接云端服务器...");
      try
      {
        string uri = string.Format("{0}/api/TemplateImage/GetScannedImageList?examguid={1}&km={2}&ru={3}&index={4}&count={5}&usercode={6}",
          this.host, examguid, km, ru, imageindex, imagecount, usercode);
        using (WebClient wc = new WebClient())
        {
          wc.Encoding = Encoding.UTF8;
          wc.Headers.Add("token", ticket);
          var response = wc.DownloadString(uri);
          var data = JsonMapper.ToObject(response);
          if (!data["status"].ToString().Equals("200"))
          {
            fm.Close();
            return int.Parse(data["status"].ToString());
          }
          // Moves the paging window past this batch plus the number the server reports as skipped:
          // with index 0, count 5 and Skiper 3, the next request asks from index 8.
          int skiper = int.Parse(data["data"]["Skiper"].ToString());
          imageindex += (imagecount + skiper);
          List<string> images = JsonMapper.ParseFromJsonData<List<string>>(data["data"]["ImageUrls"]);
          // Return codes are 0 for files written, 1 for an empty list, 2 for any exception, and
          // otherwise the server's own status. Callers treat every code other than 0 and 1 as an
          // error.
          if (images.Count == 0)
            return 1;
          // c grows only after a file is written, so empty downloads leave no gap in the
          // numbering, while the progress text still divides by the full list size.
          int c = 1;
          string time = DateTime.Now.ToString("yyyyMMddHHmmss");
          foreach (var image in images)
          {
            var imageBin = OSSOperation.Download(image);
            if (imageBin.Length == 0)
              continue;
            string file = Path.Combine(imageFolder, string.Format("sm_{0}_{1}_{2}.jpg", km, time, c));
            File.WriteAllBytes(file, imageBin);
            fm.showMessage(string.Format("正在下载已扫描图像 {0}/{1}", c, images.Count));
            c += 1;
          }
        }
        return 0;
      }
      catch
      {
        return 2;
      }
      finally
      {
        fm.Close();
      }
    }

    /// <summary>
    /// 下载已入库图像
    /// </summary>
    /// <returns></returns>
    private int DownloadResponseImages()
    {
      var fm = new FormMessage();
      fm.showMessage("正在连接云端服务器...");
      try
      {
        string uri = string.Format("{0}/api/TemplateImage/GetResponseImageList?examguid={1}&km={2}&ru={3}&minid={4}",
          this.host, examguid, km, ru, minid);
        using (WebClient wc = new WebClient())
        {
          wc.Encoding = Encoding.UTF8;
          wc.Headers.Add("token", ticket);
          var response = wc.DownloadString(uri);
          var data = JsonMapper.ToObject(response);
          if (!data["status"].ToString().Equals("200"))
          {
            fm.Close();
            return int.Parse(data["status"].ToString());
          }
          // Stores the server's maxid so the next call passes it as minid and continues from
          // there.
          minid = long.Parse(data["data"]["maxid"].ToString());
          List<string> images = JsonMapper.ParseFromJsonData<List<string>>(data["data"]["ImageUrls"]);
          if (images.Count == 0)
            return 1;
          int c = 1;
          string time = DateTime.Now.ToString("yyyyMMddHHmmss");
          foreach (var image in images)
          {
            var imageBin = OSSOperation.Download(image);
            if (imageBin.Length == 0)
              continue;
            string file = Path.Combine(imageFolder, string.Format("sm_{0}_{1}_{2}.jpg", km, time, c));
            File.WriteAllBytes(file, imageBin);
            fm.showMessage(string.Format("正在下载已入库图像 {0}/{1}", c, images.Count));
            c += 1;
          }
        }
        return 0;
      }
      catch
      {
        return 2;
      }
      finally
      {
        fm.Close();
      }
    }

    /// <summary>
    /// 选择本地图像
    /// </summary>
    /// <returns></returns>
    private int SelectLocalImages()
    {
      var openFile = new FolderBrowserDialog()
      {
        SelectedPath = imageFolder,
        RootFolder = Environment.SpecialFolder.Desktop,
        ShowNewFolderButton = false,
        Description = "请选择本地已扫描的文件"
      };
      var vault = FolderBrowserDialogHelper.ShowFolderBrowser(openFile, null);
      if (vault == DialogResult.Cancel)
        return -1;
      // Returns -1 on cancel, 1 for a folder with no top-level .jpg files, and otherwise 0.
      string[] images = Directory.GetFiles(openFile.SelectedPath, "*.jpg", SearchOption.TopDirectoryOnly);
      Array.Sort(images, StringComparer.Ordinal); //Windows 按名称返回，Linux 不排序

      if (images.Length == 0)
        return 1;

      string time = DateTime.Now.ToString("yyyyMMddHHmmss");

      // Copies at most the first five files in ordinal order, so "10.jpg" comes before "2.jpg".
      // Copying them under the sm_ names lets the same rescan used after downloads pick them up.
      for (int i = 0; i < Math.Min(5, images.Length); i++)
      {
        var imageBin = File.ReadAllBytes(images[i]);
        string file = Path.Combine(imageFolder, string.Format("sm_{0}_{1}_{2}.jpg", km, time, i + 1));
        File.WriteAllBytes(file, imageBin);
      }
      return 0;
    }

    /// <summary>
    /// 读取文件
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    private Image ReadImageFile(string file)
    {
      Image image = null;
      var imageBin = File.ReadAllBytes(file);
      image = OMRUtils.BufferToImage(imageBin);
      return image;
    }

    private void ChooseScannedImagesForm_Load(object sender, EventArgs e)
    {
      labelTemplateInfo.Text = string.Format("模板版面：{0}", side == 1 ? "单面" : "双面");

      // Removing earlier files for this km leaves the folder matching the empty totalFiles.
      // Otherwise the rescan-and-diff after the first source would list stale files as new.
      string[] selected = Directory.GetFiles(imageFolder, "sm_" + km + "_*.jpg", SearchOption.TopDirectoryOnly);
      foreach (string file in selected)
      {
        File.Delete(file);
      }

      // The wheel handler is attached here, because the designer code below wires only Paint and
      // the mouse button and move events.
      pictureBoxImage.MouseWheel += new MouseEventHandler(pictureBoxImage_MouseWheel);
    }

    //重写WndProc，接受左侧PictureBox的消息
    protected override void DefWndProc(ref Message m)
    {
      switch (m.Msg)
      {
        case WM_IMAGESELECT:
          // WParam carries the thumbnail's index in totalFiles and LParam its state, where 1 means
          // selected. All other messages go to the default handling.
          SelectImage((int)m.WParam, (int)m.LParam);
          break;
        default:
          base.DefWndProc(ref m);
          break;
      }
    }

    /// <summary>
    /// 选择图像
    /// </summary>
    /// <param name="imageIndex">图像在列表中的索引</param>
    /// <param name="state">是否选中</param>
    private void SelectImage(int imageIndex, int state)
    {
      // State 1 adds the index if it is absent; any other state removes it. The list therefore
      // keeps click order, and OK turns it into SelectedFiles in that order.
      if (state == 1)
      {
        if (!selectedIndice.Contains(imageIndex))
        {
          selectedIndice.Add(imageIndex);
        }
      }
      else
      {
        if (selectedIndice.Contains(imageIndex))
        {
          selectedIndice.Remove(imageIndex);
        }
      }
      labelImageCount.Text = string.Format("已选择模板数：{0}", selectedIndice.Count);

      // The scroll positions are reset before the preview is scrolled into view, so it starts at
      // the panel's top-left corner.
      if (panelRight.HorizontalScroll.Visible)
      {
        panelRight.HorizontalScroll.Value = 0;
      }
      if (panelRight.VerticalScroll.Visible)
      {
        panelRight.VerticalScroll.Value = 0;
      }
      panelRight.ScrollControlIntoView(pictureBoxImage);

      // Fit to the box: an image narrower than the box in aspect is scaled to the box height,
      // otherwise to its width, and then centred. For a 2000x3000 image in a 778x579 box, ratio =
      // 579/3000 = 0.193, imageX = (778 - 386)/2 = 196 and imageY = 0.
      selectedFileIndex = imageIndex;

      Image image = ReadImageFile(totalFiles[selectedFileIndex]);

      //计算图像缩放比率和图像显示区域
      if (1.0f * image.Width / image.Height < 1.0f * pictureBoxImage.Width / pictureBoxImage.Height)
      {
        ratio = pictureBoxImage.Height * 1.0f / image.Height;
      }
      else
      {
        ratio = pictureBoxImage.Width * 1.0f / image.Width;
      }
      imageX = (int)(pictureBoxImage.Width - image.Width * ratio) / 2;
      imageY = (int)(pictureBoxImage.Height - image.Height * ratio) / 2;
      // The image is loaded only to measure it; Paint reads the file again on every repaint.
      image.Dispose();

      pictureBoxImage.Refresh();
    }

    /// <summary>
    /// 将新图像加入左侧并入列表
    /// </summary>
    /// <param name="imageFiles"></param>
    private void AppendImageList(string[] imageFiles)
    {
      // Walking the sorted files from last to first, each new thumbnail is moved to child index i.
      // With top docking, higher child indices sit higher, so new files appear below the existing
      // ones in sorted order.
      Array.Sort(imageFiles, StringComparer.Ordinal); //Windows 按名称返回，Linux 不排序
      for (int i = 0; i < imageFiles.Length; i++)
      {
        string file = imageFiles[imageFiles.Length - 1 - i];
        FileInfo fi = new FileInfo(file);

        // PageIndex offsets by the count from before AddRange. With 5 files listed and new files
        // [a,b,c], they get 5, 6 and 7, which are their positions in totalFiles after the append.
        var image = new ScannedImageLoader()
        {
          PageIndex = imageFiles.Length - 1 - i + totalFiles.Count,
          ParentHandle = this.Handle,
          FileName = fi.Name,
          InitialImage = ReadImageFile(file),
          Dock = DockStyle.Top
        };
        panelLeft.Controls.Add(image);
        panelLeft.Controls.SetChildIndex(image, i);
      }

      totalFiles.AddRange(imageFiles);

      // Every thumbnail, old or new, gets the new total and is redrawn. The cast assumes the left
      // panel holds only these thumbnails.
      for (int i = 0; i < panelLeft.Controls.Count; i++)
      {
        var image = panelLeft.Controls[i] as ScannedImageLoader;
        image.PageCount = totalFiles.Count;
        image.Refresh();
      }
    }

    private void ChooseScannedImagesForm_Closed(object sender, FormClosedEventArgs e)
    {
      // A file survives only if it is in selectedFiles, matched by exact path string. A cancelled
      // dialog leaves selectedFiles empty, so every match is deleted.
      string[] selected = Directory.GetFiles(imageFolder, "sm_" + km + "_*.jpg", SearchOption.AllDirectories);
      foreach (string file in selected)
      {
        if (selectedFiles.IndexOf(file) < 0)
        {
          File.Delete(file);
        }
      }
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      if (totalFiles.Count == 0)
      {
        Utils.ShowMessage("左侧栏的图像列表中无图像，请下载！");
        return;
      }
      if (selectedIndice.Count == 0)
      {
        Utils.ShowMessage("请在左侧栏的图像列表中点击图像以选择图像！");
        return;
      }
      // With no existing images there is nothing to append to or replace, so option 0 is set
      // without asking. Cancelling the choice keeps this dialog open.
      if (currentCount == 0)
      {
        selectedOption = 0;
      }
      else
      {
        var appendOrReplaceForm = new AppendORReplaceForm();
        if (appendOrReplaceForm.ShowDialog() == DialogResult.Cancel)
          return;        
        selectedOption = appendOrReplaceForm.SelectedOption;
      }

      selectedFiles = selectedIndice.ConvertAll(idx => totalFiles[idx]);
      // Setting DialogResult closes the form when it is shown modally, which then triggers the
      // cleanup in the closed handler.
      DialogResult = DialogResult.OK;
    }

    private void btnDownloadScanned_Click(object sender, EventArgs e)
    {
      // At 20 or more sm_ files for this km, no request is made; below that, one batch may push
      // the count past 20.
      var files = Directory.GetFiles(imageFolder, string.Format("sm_{0}_*.jpg", km), SearchOption.TopDirectoryOnly).ToList();
      if (files.Count >= 20)
      {
        Utils.ShowMessage("下载的图像数量已超过20，无需下载更多的图像！");
        return;
      }
      int result = DownloadScannedImages();
      if (result == 1)
      {
        Utils.ShowMessage("无图像下载！");
        return;
      }
      else if (result != 0)
      {
        Utils.ShowMessage("下载图像出错！");
        return;
      }
      // The folder is rescanned and anything already listed is dropped, so only the files just
      // written are appended.
      files = Directory.GetFiles(imageFolder, string.Format("sm_{0}_*.jpg", km), SearchOption.TopDirectoryOnly).ToList();
      files.RemoveAll(file => totalFiles.Contains(file));
      if (files.Count > 0)
      {
        AppendImageList(files.ToArray());
      }
    }

    /// <summary>
    /// Works the same way as the scanned-image button, but pages by minid instead of by index.
    /// </summary>
    private void btnDownloadResponse_Click(object sender, EventArgs e)
    {
      var files = Directory.GetFiles(imageFolder, string.Format("sm_{0}_*.jpg", km), SearchOption.TopDirectoryOnly).ToList();
      if (files.Count >= 20)
      {
        Utils.ShowMessage("下载的图像数量已超过20，无需下载更多的图像！");
        return;
      }
      int result = DownloadResponseImages();
      if (result == 1)
      {
        Utils.ShowMessage("无图像下载！");
        return;
      }
      else if (result != 0)
      {
        Utils.ShowMessage("下载图像出错！");
        return;
      }
      files = Directory.GetFiles(imageFolder, string.Format("sm_{0}_*.jpg", km), SearchOption.TopDirectoryOnly).ToList();
      files.RemoveAll(file => totalFiles.Contains(file));
      if (files.Count > 0)
      {
        AppendImageList(files.ToArray());
      }
    }

    private void btnSelectFiles_Click(object sender, EventArgs e)
    {
      var files = Directory.GetFiles(imageFolder, string.Format("sm_{0}_*.jpg", km), SearchOption.TopDirectoryOnly).ToList();
      if (files.Count >= 20)
      {
        Utils.ShowMessage("添加的图像数量已超过20，无需添加更多的图像！");
        return;
      }
      // A negative result means the folder dialog was cancelled, so no message is shown.
      int result = SelectLocalImages();
      if (result < 0)
        return;
      if (result == 1)
      {
        Utils.ShowMessage("您选择的文件夹里面无图像！");
        return;
      }
      files = Directory.GetFiles(imageFolder, string.Format("sm_{0}_*.jpg", km), SearchOption.TopDirectoryOnly).ToList();
      files.RemoveAll(file => totalFiles.Contains(file));
      if (files.Count > 0)
      {
        AppendImageList(files.ToArray());
      }
    }

    private void pictureBoxImage_MouseWheel(object sender, MouseEventArgs e)
    {
      if (selectedFileIndex < 0)
        return;
      // Each wheel event changes the scale by a fixed 0.1, whatever the size of Delta. The floor
      // is 0.1, and there is no upper limit. imageX and imageY stay fixed, so zooming grows or
      // shrinks the image from its top-left corner; a ratio of 0.193 becomes 0.293.
      if (e.Delta > 0)
      {
        ratio += 0.1f;
      }
      else
      {
        ratio -= 0.1f;
        if (ratio < 0.1f)
          ratio = 0.1f;
      }

      pictureBoxImage.Refresh();
    }

    private void pictureBoxImage_MouseDown(object sender, MouseEventArgs e)
    {
      isMouseDown = true;
      mouseLocation = e.Location;
    }

    private void pictureBoxImage_MouseMove(object sender, MouseEventArgs e)
    {
      if (!isMouseDown)
        return;

      pictureBoxImage.Cursor = Cursors.SizeAll;

      // The offset is measured from the last move rather than from the press, and mouseLocation is
      // updated each time, so the image follows the cursor step by step.
      int moveX = e.X - mouseLocation.X;
      int moveY = e.Y - mouseLocation.Y;
      mouseLocation = e.Location;

      imageX += moveX;
      imageY += moveY;

      pictureBoxImage.Refresh();
    }

    private void pictureBoxImage_MouseUp(object sender, MouseEventArgs e)
    {
      // Restores the crosshair cursor that the designer sets.
      pictureBoxImage.Cursor = Cursors.Cross;
      isMouseDown = false;
      mouseLocation = Point.Empty;
    }

    private void pictureBoxImage_Paint(object sender, PaintEventArgs e)
    {
      // Nothing is drawn until a thumbnail has been selected.
      if (selectedFileIndex < 0)
        return;

      e.Graphics.Clear(Color.LightGray);

      Image image = ReadImageFile(totalFiles[selectedFileIndex]);

      // The whole source image is drawn scaled by ratio at the pan offset; parts outside the box
      // are clipped.
      RectangleF destRect = new RectangleF
      {
        X = imageX,
        Y = imageY,
        Width = image.Width * ratio,
        Height = image.Height * ratio
      };
      RectangleF srcRect = new RectangleF
      {
        X = 0,
        Y = 0,
        Width = image.Width,
        Height = image.Height
      };

      e.Graphics.DrawImage(image, destRect, srcRect, GraphicsUnit.Pixel);
      image.Dispose();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout: a top bar with the side label, the selection count and the four buttons,
    /// a split area with thumbnails on the left and the preview on the right, and a bottom tip
    /// line.
    /// </summary>
    private void InitializeComponent()
    {
      panelBottom = new System.Windows.Forms.Panel();
      this.labelTip = new System.Windows.Forms.Label();
      btnDownloadScanned = new System.Windows.Forms.Button();
      btnOK = new System.Windows.Forms.Button();
      splitContainer = new System.Windows.Forms.SplitContainer();
      panelLeft = new KeepScrollPanel();
      panelRight = new KeepScrollPanel();
      pictureBoxImage = new System.Windows.Forms.PictureBox();
      panelOperation = new System.Windows.Forms.Panel();
      labelTemplateInfo = new System.Windows.Forms.Label();
      panelTemplateInfo = new System.Windows.Forms.Panel();
      btnSelectFiles = new System.Windows.Forms.Button();
      btnDownloadResponse = new System.Windows.Forms.Button();
      labelImageCount = new System.Windows.Forms.Label();
      panelBottom.SuspendLayout();
      splitContainer.Panel1.SuspendLayout();
      splitContainer.Panel2.SuspendLayout();
      splitContainer.SuspendLayout();
      panelRight.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(pictureBoxImage)).BeginInit();
      panelOperation.SuspendLayout();
      panelTemplateInfo.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelBottom
      // 
      panelBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      panelBottom.Controls.Add(this.labelTip);
      panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      panelBottom.Location = new System.Drawing.Point(0, 631);
      panelBottom.Name = "panelBottom";
      panelBottom.Size = new System.Drawing.Size(984, 30);
      panelBottom.TabIndex = 0;
      // 
      // labelTip
      // 
      this.labelTip.AutoSize = true;
      this.labelTip.Location = new System.Drawing.Point(10, 8);
      this.labelTip.Name = "labelTip";
      this.labelTip.Size = new System.Drawing.Size(785, 12);
      this.labelTip.TabIndex = 1;
      this.labelTip.Text = "操作提示：请在左侧栏的图像列表中按答题卡页码由小到大次序点击图像以选择答题卡。在右侧图像显示窗口中拖拽和滚动鼠标可以调整图像的位置和大小。";
      // 
      // btnDownloadScanned
      // 
      btnDownloadScanned.Location = new System.Drawing.Point(121, 10);
      btnDownloadScanned.Name = "btnDownloadScanned";
      btnDownloadScanned.Size = new System.Drawing.Size(100, 30);
      btnDownloadScanned.TabIndex = 10;
      btnDownloadScanned.Text = "下载已扫描图像";
      btnDownloadScanned.UseVisualStyleBackColor = true;
      btnDownloadScanned.Click += new System.EventHandler(btnDownloadScanned_Click);
      // 
      // btnOK
      // 
      btnOK.Location = new System.Drawing.Point(337, 10);
      btnOK.Name = "btnOK";
      btnOK.Size = new System.Drawing.Size(100, 30);
      btnOK.TabIndex = 8;
      btnOK.Text = "保存";
      btnOK.UseVisualStyleBackColor = true;
      btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // splitContainer
      // 
      splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      splitContainer.Location = new System.Drawing.Point(0, 50);
      splitContainer.Name = "splitContainer";
      // 
      // splitContainer.Panel1
      // 
      splitContainer.Panel1.Controls.Add(panelLeft);
      // 
      // splitContainer.Panel2
      // 
      splitContainer.Panel2.Controls.Add(panelRight);
      splitContainer.Size = new System.Drawing.Size(984, 581);
      splitContainer.SplitterDistance = 200;
      splitContainer.TabIndex = 1;
      // 
      // panelLeft
      // 
      panelLeft.AutoScroll = true;
      panelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
      panelLeft.Location = new System.Drawing.Point(0, 0);
      panelLeft.Name = "panelLeft";
      panelLeft.Size = new System.Drawing.Size(198, 579);
      panelLeft.TabIndex = 0;
      // 
      // panelRight
      // 
      panelRight.Controls.Add(pictureBoxImage);
      panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
      panelRight.Location = new System.Drawing.Point(0, 0);
      panelRight.Name = "panelRight";
      panelRight.Size = new System.Drawing.Size(778, 579);
      panelRight.TabIndex = 0;
      // 
      // pictureBoxImage
      // 
      pictureBoxImage.Cursor = System.Windows.Forms.Cursors.Cross;
      pictureBoxImage.Dock = System.Windows.Forms.DockStyle.Fill;
      pictureBoxImage.Location = new System.Drawing.Point(0, 0);
      pictureBoxImage.Name = "pictureBoxImage";
      pictureBoxImage.Size = new System.Drawing.Size(778, 579);
      pictureBoxImage.TabIndex = 1;
      pictureBoxImage.TabStop = false;
      pictureBoxImage.Paint += new System.Windows.Forms.PaintEventHandler(pictureBoxImage_Paint);
      pictureBoxImage.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBoxImage_MouseDown);
      pictureBoxImage.MouseMove += new System.Windows.Forms.MouseEventHandler(pictureBoxImage_MouseMove);
      pictureBoxImage.MouseUp += new System.Windows.Forms.MouseEventHandler(pictureBoxImage_MouseUp);
      // 
      // panelOperation
      // 
      panelOperation.Controls.Add(labelImageCount);
      panelOperation.Controls.Add(labelTemplateInfo);
      panelOperation.Controls.Add(panelTemplateInfo);
      panelOperation.Dock = System.Windows.Forms.DockStyle.Top;
      panelOperation.Location = new System.Drawing.Point(0, 0);
      panelOperation.Name = "panelOperation";
      panelOperation.Size = new System.Drawing.Size(984, 50);
      panelOperation.TabIndex = 2;
      // 
      // labelTemplateInfo
      // 
      labelTemplateInfo.AutoSize = true;
      labelTemplateInfo.Location = new System.Drawing.Point(10, 19);
      labelTemplateInfo.Name = "labelTemplateInfo";
      labelTemplateInfo.Size = new System.Drawing.Size(89, 12);
      labelTemplateInfo.TabIndex = 0;
      labelTemplateInfo.Text = "模板版面：双面";
      // 
      // panelTemplateInfo
      // 
      panelTemplateInfo.Controls.Add(btnSelectFiles);
      panelTemplateInfo.Controls.Add(btnDownloadResponse);
      panelTemplateInfo.Controls.Add(btnDownloadScanned);
      panelTemplateInfo.Controls.Add(btnOK);
      panelTemplateInfo.Dock = System.Windows.Forms.DockStyle.Right;
      panelTemplateInfo.Location = new System.Drawing.Point(534, 0);
      panelTemplateInfo.Name = "panelTemplateInfo";
      panelTemplateInfo.Size = new System.Drawing.Size(450, 50);
      panelTemplateInfo.TabIndex = 11;
      // 
      // btnSelectFiles
      // 
      btnSelectFiles.Location = new System.Drawing.Point(13, 10);
      btnSelectFiles.Name = "btnSelectFiles";
      btnSelectFiles.Size = new System.Drawing.Size(100, 30);
      btnSelectFiles.TabIndex = 12;
      btnSelectFiles.Text = "选择本地图像";
      btnSelectFiles.UseVisualStyleBackColor = true;
      btnSelectFiles.Click += new System.EventHandler(btnSelectFiles_Click);
      // 
      // btnDownloadResponse
      // 
      btnDownloadResponse.Location = new System.Drawing.Point(229, 10);
      btnDownloadResponse.Name = "btnDownloadResponse";
      btnDownloadResponse.Size = new System.Drawing.Size(100, 30);
      btnDownloadResponse.TabIndex = 11;
      btnDownloadResponse.Text = "下载已入库图像";
      btnDownloadResponse.UseVisualStyleBackColor = true;
      btnDownloadResponse.Click += new System.EventHandler(btnDownloadResponse_Click);
      // 
      // labelImageCount
      // 
      labelImageCount.AutoSize = true;
      labelImageCount.Location = new System.Drawing.Point(118, 19);
      labelImageCount.Name = "labelImageCount";
      labelImageCount.Size = new System.Drawing.Size(95, 12);
      labelImageCount.TabIndex = 12;
      labelImageCount.Text = "已选择模板数：0";
      // 
      // ChooseScannedImagesForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(984, 661);
      this.Controls.Add(splitContainer);
      this.Controls.Add(panelOperation);
      this.Controls.Add(panelBottom);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "ChooseScannedImagesForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "选择已扫描图像";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ChooseScannedImagesForm_Closed);
      this.Load += new System.EventHandler(this.ChooseScannedImagesForm_Load);
      panelBottom.ResumeLayout(false);
      panelBottom.PerformLayout();
      splitContainer.Panel1.ResumeLayout(false);
      splitContainer.Panel2.ResumeLayout(false);
      splitContainer.ResumeLayout(false);
      panelRight.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(pictureBoxImage)).EndInit();
      panelOperation.ResumeLayout(false);
      panelOperation.PerformLayout();
      panelTemplateInfo.ResumeLayout(false);
      this.ResumeLayout(false);

    }

  }
}
