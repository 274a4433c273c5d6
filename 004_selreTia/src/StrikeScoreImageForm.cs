/*
 * Lets the user mark strike-score recognition boxes on an exam page image and set the type and
 * score of each cell inside them, then hands the result back as JSON. The caller sets
 * ImageContent, RegionString, Thstring, Score and ParentRegions before showing the form, because
 * the Load handler reads them to build rectangleSettings and the parallel extractScoreSettings
 * list. The first entry of each setting's Rects serves as that setting's box. Left-button drags
 * draw a new box or move a box edge, and the Paint handler redraws the boxes and cell labels from
 * extractScoreSettings. Right-click or double-click opens the floating cell panel, whose Tag holds
 * the "setting,cell" index pair shared by Paint, Previous and Next. Save checks the boxes, writes
 * one setting's JSON into its RectangleSetting.Args, re-serializes the list into RegionString and
 * closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MyOA.URIResource;
using syvivia;

namespace selreTia
{
    /// <summary>
    /// Description of StrikeScoreImageForm.
    /// </summary>
    public class StrikeScoreImageForm : Form
    {
        /// <summary>
        /// Scrolling host for both the picture box and the floating cell panel; LocateFrameTool
        /// subtracts its scroll offsets to place the panel over image coordinates.
        /// </summary>
        private KeepScrollPanel panelImage;
        private PictureBox pictureBoxImage;
        /// <summary>
        /// Edge flags set by the hit test in MouseDown, read by MouseMove to decide which sides
        /// follow the pointer, and cleared in MouseUp; a corner grab sets two of them.
        /// </summary>
        private bool isResizeLeft = false;
        private bool isResizeTop = false;
        private bool isResizeRight = false;
        private bool isResizeBottom = false;
        /// <summary>
        /// Index, into the list returned by getAllRegions, of the box being resized, or -1 when the
        /// press did not land on a box edge; MouseUp resets it to -1.
        /// </summary>
        private int resizeRectangleIndex = -1;
        /// <summary>
        /// True between a left press away from any box edge and the next mouse up, while a new box
        /// is being rubber-banded.
        /// </summary>
        private bool isDragging = false;
        /// <summary>
        /// Anchor of the rubber band in picture-box pixels; selectedWidth and selectedHeight are
        /// signed offsets from it, so a drag up or left makes them negative until MouseUp or Paint
        /// normalizes them.
        /// </summary>
        private int selectedLeft = 0;
        private int selectedTop = 0;
        private int selectedWidth = 0;
        private int selectedHeight = 0;
        
        /// <summary>
        /// 试卷图片内容
        /// </summary>
        public byte[] ImageContent { set { imageContent = value; } }

        /// <summary>
        /// 父识别框
        /// </summary>
        public List<RectangleF> ParentRegions { set { parentRegions = value; } }

        /// <summary>
        /// 题号
        /// </summary>
        public string Thstring { set { thstring = value; } }

        /// <summary>
        /// 满分分值
        /// </summary>
        public float Score { get { return score; } set { score = value; } }

        /// <summary>
        /// JSON list of RectangleSetting read by Load and overwritten by Save, so after
        /// DialogResult.OK the caller reads the edited settings here.
        /// </summary>
        public string RegionString { get { return regionString; } set { regionString = value; } }
        /// <summary>
        /// Raw image bytes; Load decodes them for display and Cling cuts sub-images from these same
        /// bytes, so box coordinates are in this image's pixels.
        /// </summary>
        private byte[] imageContent = new byte[0];
        private string regionString = string.Empty;
        private string thstring = string.Empty;
        /// <summary>
        /// Full score of the question; shown in tbTH, passed to and taken back from
        /// StrikeScoreSettingForm, and used as the cell score for the full-mark type.
        /// </summary>
        private float score = 1.0f;
        /// <summary>
        /// Regions looked up by pointer position in MouseUp and MouseMove; the index found is used
        /// directly on extractScoreSettings, so the two lists are treated as parallel.
        /// </summary>
        private List<RectangleF> parentRegions = new List<RectangleF>();
        /// <summary>
        /// Deserialized from regionString in Load; entry i pairs with extractScoreSettings[i], and
        /// Save writes Args and the final JSON from this list.
        /// </summary>
        private List<RectangleSetting> rectangleSettings = new List<RectangleSetting>();
        private List<ExtractScoreSettingF> extractScoreSettings = new List<ExtractScoreSettingF>();
        /// <summary>
        /// Cell type descriptions looked up by Code in Paint; each Tip is split on commas into a
        /// label and a colour name.
        /// </summary>
        private List<EnumAttachment> enumAttachments = new List<EnumAttachment>();
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbTH;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.TextBox tbImageSize;
        private System.Windows.Forms.TextBox tbMousePosition;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem menuSetParam;
        private System.Windows.Forms.ToolStripMenuItem menuClearRegion;
        private System.Windows.Forms.ToolStripMenuItem menuClingFrame;
        private System.Windows.Forms.Panel panelFrameTool;
        private System.Windows.Forms.Button btnHideFrameTool;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbFrameType;
        private System.Windows.Forms.CheckBox cbCling;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btn_Width_Down;
        private System.Windows.Forms.Button btn_Y_Down;
        private System.Windows.Forms.Button btn_Height_Up;
        private System.Windows.Forms.Button btn_Width_Up;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_X_Up;
        private System.Windows.Forms.Button btn_Y_Up;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_Height_Down;
        private System.Windows.Forms.Button btn_X_Down;
        private System.Windows.Forms.TextBox tbScore;
        private System.Windows.Forms.ToolStripMenuItem menuSetFrameType;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// 构造函数
        /// </summary>
        public StrikeScoreImageForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void StrikeScoreImageForm_Load(object sender, EventArgs e)
        {
            // Parse the caller's settings; extractScoreSettings takes the extractScoreSetting of
            // each entry in the same order, which Save depends on when it indexes both lists with
            // one counter.
            rectangleSettings = JsonMapper.ParseFromJsonData<List<RectangleSetting>>(regionString);
            extractScoreSettings = rectangleSettings.ConvertAll(s => s.extractScoreSetting);

            // A setting with more than one rectangle, or with a single rectangle of zero or
            // negative size, is reset to one empty rectangle with no cells; a setting with no
            // rectangles is left as it is. An empty rectangle still counts in getAllRegions, so
            // Save rejects it by its zero width until the user draws a real box.
            foreach (ExtractScoreSettingF item in extractScoreSettings)
            {
                if (item.Rects.Count > 1)
                {
                    item.Rects.Clear();
                    item.StrikeScoreUnits.Clear();
                    item.Rects.Add(RectangleF.Empty);
                }
                else if (item.Rects.Count == 1)
                {
                    RectangleF rect = item.Rects.First();
                    if (rect.Width <= 0 || rect.Height <= 0)
                    {
                        item.Rects.Clear();
                        item.StrikeScoreUnits.Clear();
                        item.Rects.Add(RectangleF.Empty);
                    }
                }
            }

            // Size the read-only title box to its measured text plus 10 pixels and park the cling
            // checkbox 20 pixels to its right, so long question numbers do not run under it.
            tbTH.Text = string.Format("题号:{0}，满分分值:{1}分", thstring, score);
            Graphics g = this.CreateGraphics();
            SizeF size = g.MeasureString(tbTH.Text,tbTH.Font);
            tbTH.Width = (int)Math.Round(size.Width+10,0);
            cbCling.Location = new Point(tbTH.Location.X+tbTH.Width+20,cbCling.Location.Y);

            // The decoded original image supplies only the size readout; the picture box shows the
            // image rebuilt from the IgnoreDPI bytes.
            Image img = OMRUtils.BufferToImage(imageContent);
            tbImageSize.Text = string.Format("图像大小：{0}×{1}",img.Width,img.Height);
            byte[] imgContent = OMRUtils.IgnoreDPI(imageContent);
            pictureBoxImage.Image = new Bitmap(OMRUtils.BufferToImage(imgContent));  // a 32bpp copy: Mono's PictureBox does not draw the JPEG's image
            
            // Paint looks up each cell's Type by Code in this list to get its label and colour.
            enumAttachments = StrikeScoreUnit.getStrikeScoreUnitDecs();
        }
        /// <summary>
        /// 返回所有的分数识别框
        /// </summary>
        /// <returns></returns>
        private List<RectangleF> getAllRegions()
        {
            // Collects the first rectangle of every setting that has one and skips empty settings,
            // so the result lines up index for index with extractScoreSettings only while no
            // setting is empty; MouseDown, MouseMove and Save work on this list.
            List<RectangleF> regions = new List<RectangleF>();
            foreach (ExtractScoreSettingF item in extractScoreSettings)
            {
                if (item.Rects.Count == 0)
                {
                    continue;
                }
                regions.Add(item.Rects.First());
            }
            return regions;
        }
        /// <summary>
        /// 鼠标进入图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pictureBoxImage_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxImage.Cursor = Cursors.Cross;
        }
        /// <summary>
        /// 鼠标离开图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pictureBoxImage_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxImage.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// 鼠标双击图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pictureBoxImage_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The first setting whose box contains the point is chosen, then the first of its
            // cells containing the point; a miss at either step does nothing, otherwise the cell
            // panel opens on that cell.
            int scoreRectangleIndex = extractScoreSettings.FindIndex(s => s.Rects.Count > 0 && s.Rects.First().Contains(e.Location));
            if(scoreRectangleIndex<0) return;
            
            ExtractScoreSettingF extractScoreSetting = extractScoreSettings[scoreRectangleIndex];
            List<RectangleF> frameRegions = extractScoreSetting.StrikeScoreRegions;
            int frameRectangleIndex = frameRegions.FindIndex(v=>v.Contains(e.Location));
            if(frameRectangleIndex<0) return;
            
            LocateFrameTool(scoreRectangleIndex,frameRectangleIndex);
        }
        /// <summary>
        /// 鼠标按键按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pictureBoxImage_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxImage.Focus();
            if (e.Button == MouseButtons.Left)
            {
                List<RectangleF> scoreRegions = getAllRegions();
                // Hit-test the edges of each box with a 5-pixel tolerance; FindIndex stops at the
                // first box that matches, so the edge flags are set for one box only.
                resizeRectangleIndex = scoreRegions.FindIndex(v =>
                                                               {
                                                                   bool heightTest = e.Y < v.Bottom && e.Y > v.Top;
                                                                   bool widthTest = e.X < v.Right && e.X > v.Left;
                                                                   bool leftBorder = Math.Abs(e.X - v.Left) < 5;
                                                                   bool topBorder = Math.Abs(e.Y - v.Top) < 5;
                                                                   bool rightBorder = Math.Abs(e.X - v.Right) < 5;
                                                                   bool bottomBorder = Math.Abs(e.Y - v.Bottom) < 5;
                                                                   // Plain edges are tested first and need the pointer
                                                                   // strictly inside the box's other span; the corner
                                                                   // branches below are reached only outside that span.
                                                                   // Example: box (100,100,50,50) and a press at
                                                                   // (98,97): left and top are within 5 pixels, but 97
                                                                   // is not below the top, so the left-top corner
                                                                   // branch sets both flags.
                                                                   if ((leftBorder) && heightTest)
                                                                   {
                                                                       isResizeLeft = true;
                                                                       return true;
                                                                   }
                                                                   else if ((rightBorder) && heightTest)
                                                                   {
                                                                       isResizeRight = true;
                                                                       return true;
                                                                   }
                                                                   else if ((topBorder) && widthTest)
                                                                   {
                                                                       isResizeTop = true;
                                                                       return true;
                                                                   }
                                                                   else if ((bottomBorder) && widthTest)
                                                                   {
                                                                       isResizeBottom = true;
                                                                       return true;
                                                                   }
                                                                   else if (leftBorder && topBorder)
                                                                   {
                                                                       isResizeLeft = true;
                                                                       isResizeTop = true;
                                                                       return true;
                                                                   }
                                                                   else if (leftBorder && bottomBorder)
                                                                   {
                                                                       isResizeLeft = true;
                                                                       isResizeBottom = true;
                                                                       return true;
                                                                   }
                                                                   else if (rightBorder && topBorder)
                                                                   {
                                                                       isResizeRight = true;
                                                                       isResizeTop = true;
                                                                       return true;
                                                                   }
                                                                   else if (rightBorder && bottomBorder)
                                                                   {
                                                                       isResizeRight = true;
                                                                       isResizeBottom = true;
                                                                       return true;
                                                                   }
                                                                   else
                                                                   {
                                                                       return false;
                                                                   }
                                                               });
                // No edge was hit, so the press starts a new rubber band at the pointer.
                if (resizeRectangleIndex < 0)
                {
                    selectedLeft = e.X;
                    selectedTop = e.Y;
                    isDragging = true;
                }
            }
            if (e.Button == MouseButtons.Right)
            {
                // Find the box under the pointer, then the cell under it, which is -1 when the
                // click is inside the box but outside every cell; a click outside all boxes shows
                // no menu.
                int scoreRectangleIndex = extractScoreSettings.FindIndex(s => s.Rects.Count > 0 && s.Rects.First().Contains(e.X, e.Y));
                if (scoreRectangleIndex < 0) return;
                
                ExtractScoreSettingF extractScoreSetting = extractScoreSettings[scoreRectangleIndex];
                List<RectangleF> frameRegions = extractScoreSetting.StrikeScoreRegions;
                int frameRectangleIndex = frameRegions.FindIndex(v=>v.Contains(e.Location));
                
                // Every menu item gets the same "setting,cell" tag; the Click handlers parse the
                // setting index from the first part, and menuSetFrameType also reads the cell
                // part.
                contextMenu.Show((sender as PictureBox),e.Location);
                foreach (ToolStripMenuItem item in contextMenu.Items)
                {
                    item.Tag = string.Format("{0},{1}",scoreRectangleIndex,frameRectangleIndex);
                }
            }
        }
        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pictureBoxImage_MouseMove(object sender, MouseEventArgs e)
        {
            tbMousePosition.Text = string.Format("鼠标位置：{0},{1}",e.X,e.Y);
            List<RectangleF> scoreRegions = getAllRegions();
            // Cursor feedback uses the same 5-pixel edge test as MouseDown but only changes the
            // pointer shape; the cross cursor returns when no edge is near.
            int resizeIndex = scoreRegions.FindIndex(v =>
                                                        {
                                                            bool heightTest = e.Y < v.Bottom && e.Y > v.Top;
                                                            bool widthTest = e.X < v.Right && e.X > v.Left;
                                                            bool leftBorder = Math.Abs(e.X - v.Left) < 5;
                                                            bool topBorder = Math.Abs(e.Y - v.Top) < 5;
                                                            bool rightBorder = Math.Abs(e.X - v.Right) < 5;
                                                            bool bottomBorder = Math.Abs(e.Y - v.Bottom) < 5;
                                                            if ((leftBorder | rightBorder) && heightTest)
                                                            {
                                                                pictureBoxImage.Cursor = Cursors.SizeWE;
                                                                return true;
                                                            }
                                                            else if ((topBorder | bottomBorder) && widthTest)
                                                            {
                                                                pictureBoxImage.Cursor = Cursors.SizeNS;
                                                                return true;
                                                            }
                                                            else if (leftBorder && topBorder || rightBorder&&bottomBorder )
                                                            {
                                                                pictureBoxImage.Cursor = Cursors.SizeNWSE;
                                                                return true;
                                                            }
                                                            else if (leftBorder && bottomBorder || topBorder&&rightBorder )
                                                            {
                                                                pictureBoxImage.Cursor = Cursors.SizeNESW;
                                                                return true;
                                                            }
                                                            else
                                                            {
                                                                return false;
                                                            }
                                                        });
            if (resizeIndex < 0)
            {
                pictureBoxImage.Cursor = Cursors.Cross;
            }
            if (e.Button == MouseButtons.Left)
            {
                // The stored index selects the box in scoreRegions, and the edge flags move the
                // chosen sides to the pointer while the opposite sides stay put. Example: top 100
                // and height 50 with the pointer at Y 90 gives dy -10, height 60 and top 90, so
                // the bottom stays at 150.
                if (resizeRectangleIndex >=  0)
                {
                    // RectangleF is a struct, so rect is a working copy; the settings change only
                    // when it is written back below.
                    RectangleF rect = scoreRegions[resizeRectangleIndex];
                    if (isResizeTop)
                    {
                        float dy = e.Y - rect.Top;
                        rect.Height -= dy;
                        rect.Y = e.Y;
                    }
                    if (isResizeLeft)
                    {
                        float dx = e.X - rect.Left;
                        rect.Width -= dx;
                        rect.X = e.X;
                    }
                    if (isResizeBottom)
                    {
                        rect.Height = e.Y - rect.Top;
                    }
                    if (isResizeRight)
                    {
                        rect.Width = e.X - rect.Left;
                    }
                    // Clip to the image, then accept the new box only while both sides exceed 20
                    // pixels, the same limit Save enforces.
                    rect.Intersect(new Rectangle(0, 0, pictureBoxImage.Image.Width, pictureBoxImage.Image.Height));
                    if (rect.Width > 20 && rect.Height > 20)
                    {
                        // The setting to update is picked by the parent region under the pointer,
                        // and within it the rectangle whose centre lies inside the box as it was
                        // before this move.
                        int pindex = parentRegions.FindIndex(r => r.Contains(e.Location));
                        if (pindex >= 0)
                        {
                            int index = extractScoreSettings[pindex].Rects.FindIndex(r => scoreRegions[resizeRectangleIndex].Contains((r.Left + r.Right) / 2f, (r.Top + r.Bottom) / 2f));
                            if (index >= 0)
                            {
                                extractScoreSettings[pindex].Rects[index] = rect;
                                pictureBoxImage.Refresh();
                            }
                        }
                    }
                }
            }
            // While rubber-banding, store the signed size and repaint so Paint draws the dashed
            // outline.
            if (isDragging)
            {
                selectedWidth = e.X - selectedLeft;
                selectedHeight = e.Y - selectedTop;
                pictureBoxImage.Refresh();
            }
        }
        /// <summary>
        /// 鼠标抬起事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pictureBoxImage_MouseUp(object sender, MouseEventArgs e)
        {
            if (isDragging)
            {
                isDragging = false;

                // Releases that moved less than 10 pixels on either axis discard the band without
                // creating a box.
                if (Math.Abs(selectedLeft - e.X) < 10 || Math.Abs(selectedTop - e.Y) < 10)
                {
                    selectedLeft = 0;
                    selectedTop = 0;
                    selectedWidth = 0;
                    selectedHeight = 0;
                    return;
                }
                else
                {
                    // Turn a drag up or left into a positive size anchored at the release point.
                    // Example: press (200,150), release (120,260): width -80 becomes 80 from left
                    // 120, and height stays 110.
                    if (selectedWidth < 0)
                    {
                        selectedWidth = -selectedWidth;
                        selectedLeft = e.X;
                    }
                    if (selectedHeight < 0)
                    {
                        selectedHeight = -selectedHeight;
                        selectedTop = e.Y;
                    }
                    // Trim the part dragged off the left or top edge; after normalisation the
                    // anchor equals e.X or e.Y, so adding the negative coordinate shortens the
                    // side and the anchor moves to 0.
                    if (e.X < 0)
                    {
                        selectedWidth += e.X;
                        selectedLeft = 0;
                    }
                    if (e.Y < 0)
                    {
                        selectedHeight += e.Y;
                        selectedTop = 0;
                    }
                    // Trim the part dragged past the right or bottom of the picture box, so the
                    // side ends at its last pixel column or row.
                    if (e.X >= pictureBoxImage.Width - 1)
                    {
                        selectedWidth -= e.X - pictureBoxImage.Width + 1;
                    }
                    if (e.Y >= pictureBoxImage.Height - 1)
                    {
                        selectedHeight -= e.Y - pictureBoxImage.Height + 1;
                    }
                    // Keep only boxes at least 20 by 20 after trimming, then clip them to the
                    // image size.
                    if (selectedWidth >= 20 && selectedHeight >= 20)
                    {
                        RectangleF rect = new RectangleF(selectedLeft, selectedTop, selectedWidth, selectedHeight);
                        rect.Intersect(new RectangleF(0, 0, pictureBoxImage.Image.Width, pictureBoxImage.Image.Height));
                        
                        // The release point picks the parent region, and the box replaces the
                        // first rectangle of the setting at that index; a release outside every
                        // parent region keeps nothing.
                        int index = parentRegions.FindIndex(r => r.Contains(e.X,e.Y));
                        if (index >= 0)
                        {
                            if (extractScoreSettings[index].Rects.Count == 0)
                            {
                                // A setting cleared from the context menu has no rectangle, so one
                                // is added before slot 0 is assigned.
                                extractScoreSettings[index].Rects.Add(RectangleF.Empty);
                            }
                            extractScoreSettings[index].Rects[0] = rect;
                        }

                        if (index >= 0)
                        {
                            // Cling and Setup act on the setting that received the new box.
                            int regionIndex = index;
                            // Cling runs before Setup, so the parameter dialog receives the
                            // trimmed box.
                            if (cbCling.Checked)
                            {
                                Cling(regionIndex);
                            }
                            this.Setup(regionIndex);
                        }
                    }
                }
            }
            //释放鼠标
            isResizeBottom = false;
            // Reached after every release except a discarded short band; clearing the index and
            // edge flags ends a resize, and zeroing the band removes the dashed outline on the
            // repaint.
            isResizeLeft = false;
            isResizeRight = false;
            isResizeTop = false;
            resizeRectangleIndex = -1;
            
            selectedLeft = 0;
            selectedTop = 0;
            selectedWidth = 0;
            selectedHeight = 0;
            pictureBoxImage.Refresh();
        }
        /// <summary>
        /// pictureBox重绘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pictureBoxImage_Paint(object sender, PaintEventArgs e)
        {
            pictureBoxImage.Focus();
            Graphics g = e.Graphics;
            Pen pen = new Pen(Color.Blue, 1.0f);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            // Dashed blue outline of the current band, with a negative width or height flipped so
            // the rectangle starts at the smaller coordinate; with no band all four values are 0.
            Rectangle rect = new Rectangle(selectedLeft, selectedTop, selectedWidth, selectedHeight);
            if (rect.Width < 0)
            {
                rect.X = selectedLeft + rect.Width;
                rect.Width = -rect.Width;
            }
            if (rect.Height < 0)
            {
                rect.Y = selectedTop + rect.Height;
                rect.Height = -rect.Height;
            }
            g.DrawRectangle(pen, rect);
            pen.Dispose();
            
            Font font = this.Font;
            SolidBrush brush = new SolidBrush(Color.Red);
            Pen point = new Pen(Brushes.Blue,1.0f);
            // Each setting that has a rectangle gets its box outlined, and each of its cells is
            // outlined and labelled; StrikeScoreUnits[n] and StrikeScoreRegions[n] describe the
            // same cell.
            foreach (ExtractScoreSettingF item in extractScoreSettings)
            {
                if(item.Rects.Count == 0)
                {
                    continue;
                }
                RectangleF boundingBox = item.Rects.First();
                g.DrawRectangle(point,boundingBox.X,boundingBox.Y,boundingBox.Width,boundingBox.Height);
                
                if(item.StrikeScoreUnits.Count == 0)
                {
                    continue;
                }
                List<RectangleF> strikeScoreRegions = item.StrikeScoreRegions;
                for (int n = 0; n < item.StrikeScoreUnits.Count; n++)
                {
                    StrikeScoreUnit unit = item.StrikeScoreUnits[n];
                    RectangleF strikeScoreRegion = strikeScoreRegions[n];
                    EnumAttachment enumAttachment = enumAttachments.Find(a=>a.Code == unit.Type);
                    // Tip holds a label and a colour name separated by a comma; the colour goes
                    // through Color.FromName, and the label is drawn for every type except the one
                    // equal to the hash code of enumStrikeUnitType.Number, which shows the cell's
                    // score instead.
                    string[] decs = enumAttachment.Tip.Split(',');
                    brush.Color = System.Drawing.Color.FromName(decs[1]);
                    string text = unit.Type == enumStrikeUnitType.Number.GetHashCode()?unit.Score.ToString():decs[0];
                    g.DrawRectangle(point,strikeScoreRegion.X,strikeScoreRegion.Y,strikeScoreRegion.Width,strikeScoreRegion.Height);
                    SizeF strSize = g.MeasureString(text,font);
                    // Centre the label over the cell, 2 pixels above it; when that would start at
                    // or above the image top, draw it 2 pixels below the cell. Example: a cell at
                    // Y 10 with text height 12 gives y -4, so the label moves to the cell's bottom
                    // plus 2.
                    float x = strikeScoreRegion.X+(strikeScoreRegion.Width-strSize.Width)/2f;
                    float y = strikeScoreRegion.Y-strSize.Height-2;
                    if(y<=0) y = strikeScoreRegion.Bottom+2;
                    g.DrawString(text,font,brush,x,y);
                }
            }
            point.Dispose();
            brush.Dispose();
            // Outline in red the cell the floating panel is editing, using the "setting,cell"
            // indices from its Tag.
            if(panelFrameTool.Visible && panelFrameTool.Tag!=null)
            {
                Pen p = new Pen(Color.Red,2.0f);
                string[] splits = panelFrameTool.Tag.ToString().Split(new char[]{','});
                int scoreRegionIndex = int.Parse(splits[0]);
                int framRegionIndex = int.Parse(splits[1]);
                RectangleF fr = extractScoreSettings[scoreRegionIndex].StrikeScoreRegions[framRegionIndex];
                g.DrawRectangle(p,fr.X,fr.Y,fr.Width,fr.Height);
                p.Dispose();
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnSave_Click(object sender, EventArgs e)
        {
            // thstring holds question numbers separated by semicolons, and there must be at least
            // one box per question; for "3;4" two boxes are required.
            string[] ths = thstring.Split(new char[]{';'});
            List<RectangleF> scoreRegions = getAllRegions();
            if (scoreRegions.Count < ths.Length)
            {
                Utils.ShowMessage("未全部完成手写给分区域的设置！");
                return;
            }
            // Every box must be wider and taller than 20 pixels; empty rectangles left by Load
            // fail here with width 0.
            List<RectangleF> wrongs = scoreRegions.FindAll(rc=>rc.Width <= 20 || rc.Height <= 20);
            if(wrongs.Count>0)
            {
                Utils.ShowMessage("手写给分框的宽度和高度必须都大于20！");
                return;
            }
            // Only the first setting that has cells is given Engine 5 and serialized into its
            // RectangleSetting's Args, because the loop stops there; with no such setting nothing
            // is saved.
            bool main = false;
            for (int i = 0; i < rectangleSettings.Count; i++)
            {
                if (extractScoreSettings[i].StrikeScoreUnits.Count > 0)
                {
                    main = true;
                    extractScoreSettings[i].Engine = 5;
                    rectangleSettings[i].Args = JsonMapper.ConvertToJsonData<ExtractScoreSettingF>(extractScoreSettings[i]).ToJson();
                    break;
                }
            }
            if (!main)
            {
                Utils.ShowMessage("请在评分区域内点击鼠标右键，在弹出的菜单中设置划线分数识别参数！");
                return;
            }
            // Serialize the whole list back for the caller; setting DialogResult closes the modal
            // form with OK, while the close button's Cancel result leaves RegionString as it was.
            regionString = JsonMapper.ConvertToJsonData<List<RectangleSetting>>(rectangleSettings).ToJson();
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// 设置识别参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void menuSetParam_Click(object sender, EventArgs e)
        {
            // The tag was set on the right-click press; only its setting index is used here.
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            int regionIndex = int.Parse(menu.Tag.ToString().Split(new char[]{','})[0]);
            Setup(regionIndex);
        }
        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="regionIndex"></param>
        void Setup(int regionIndex)
        {
            // Round-trip the setting through JSON to StrikeScoreSettingForm; Cancel leaves this
            // form's state unchanged, otherwise the full score and a freshly parsed setting
            // replace the current ones.
            StrikeScoreSettingForm f = new StrikeScoreSettingForm();
            f.Score = score;
            f.ExtractScoreSettingString = JsonMapper.ConvertToJsonData<ExtractScoreSettingF>(extractScoreSettings[regionIndex]).ToJson();
            if (f.ShowDialog() == DialogResult.Cancel) return;
            this.score = f.Score;
            this.extractScoreSettings[regionIndex] = JsonMapper.ParseFromJsonData<ExtractScoreSettingF>(f.ExtractScoreSettingString);
            pictureBoxImage.Refresh();
        }
        /// <summary>
        /// 清除识别参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void menuClearRegion_Click(object sender, EventArgs e)
        {
            // Clearing also resets the band and hides the cell panel, whose Tag may point into
            // this setting; with no rectangle the setting drops out of getAllRegions, so Save's
            // box count treats it as missing.
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            int regionIndex = int.Parse(menu.Tag.ToString().Split(new char[]{','})[0]);
            selectedLeft = 0;
            selectedTop = 0;
            selectedWidth = 0;
            selectedHeight = 0;
            
            extractScoreSettings[regionIndex].Rects.Clear();
            extractScoreSettings[regionIndex].StrikeScoreUnits.Clear();
            panelFrameTool.Tag = null;
            panelFrameTool.Visible = false;
            pictureBoxImage.Refresh();
        }
        /// <summary>
        /// 贴边
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void menuClingFrame_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            int regionIndex = int.Parse(menu.Tag.ToString().Split(new char[]{','})[0]);
            Cling(regionIndex);
        }
        /// <summary>
        /// 贴边
        /// </summary>
        /// <param name="regionIndex"></param>
        void Cling(int regionIndex)
        {
            // The image is cut at the box, parseSurroundRegion returns bounds relative to that
            // cut, and the box moves by their offset and takes their size. Example: box
            // (100,200,80,40) with bounds (3,2,70,35) becomes (103,202,70,35).
            RectangleF rect = extractScoreSettings[regionIndex].Rects[0];
            byte[] part = OMRUtils.cutImage(imageContent,rect);
            Rectangle bounds = OMRUtils.parseSurroundRegion(part);
            rect.Offset(bounds.Location);
            rect.Width = bounds.Width;
            rect.Height = bounds.Height;
            this.extractScoreSettings[regionIndex].Rects[0] = rect;
            pictureBoxImage.Refresh();
        }
        /// <summary>
        /// 上一个框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnPrevious_Click(object sender, EventArgs e)
        {
            // Nothing is stored while the panel is not bound to a cell.
            if(panelFrameTool.Tag == null) return;
            string[] splits = panelFrameTool.Tag.ToString().Split(new char[]{','});
            int scoreRegionIndex = int.Parse(splits[0]);
            int frameRegionIndex = int.Parse(splits[1]);
            
            float score = 0.0f;
            int type = -1;
            // Read the type from the checked radio button's Tag (0 blank, 1 entered score, 2 half
            // point, 3 full mark); tbScore sits in the same group box with no Tag and is skipped.
            foreach (Control control in this.gbFrameType.Controls)
            {
                if(control.Tag == null) continue;
                RadioButton rb = control as RadioButton;
                if(rb.Checked)
                {
                    type = int.Parse(rb.Tag.ToString());
                    break;
                }
            }
            // Map the type to the stored score; the local score shadows the field, so the
            // full-mark case reads this.score. Entered text that does not parse aborts before
            // anything is stored.
            if(type == 0)
            {
                score = 0.0f;
            }
            else if(type == 1)
            {
                bool scu = float.TryParse(tbScore.Text.Trim(),out score);
                if(!scu)
                {
                    Utils.ShowMessage("分数输入错误，请重新输入！");
                    return;
                }
            }
            else if(type == 2)
            {
                score = 0.5f;
            }
            else if(type == 3)
            {
                score = this.score;
            }
            this.extractScoreSettings[scoreRegionIndex].StrikeScoreUnits[frameRegionIndex].Type = type;
            this.extractScoreSettings[scoreRegionIndex].StrikeScoreUnits[frameRegionIndex].Score = score;
            // Step back one cell; stepping before the first cell closes the panel and removes the
            // red highlight.
            frameRegionIndex--;
            if(frameRegionIndex<0)
            {
                panelFrameTool.Visible = false;
                panelFrameTool.Tag = null;
                pictureBoxImage.Refresh();
            }
            else
            {
                LocateFrameTool(scoreRegionIndex,frameRegionIndex);
                // Put the pointer back on the Previous button at the panel's new spot: the button
                // centre is shifted by the panel and panelImage locations into form coordinates,
                // then converted to screen coordinates, so repeated clicks keep landing on it.
                Point p = btnPrevious.Location;
                p.Offset(btnPrevious.Width/2,btnPrevious.Height/2);
                p.Offset(this.panelFrameTool.Location);
                p.Offset(this.panelImage.Location);
                Cursor.Position = this.PointToScreen(p);
            }
        }
        /// <summary>
        /// 下一个框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnNext_Click(object sender, EventArgs e)
        {
            if(panelFrameTool.Tag == null) return;
            string[] splits = panelFrameTool.Tag.ToString().Split(new char[]{','});
            int scoreRegionIndex = int.Parse(splits[0]);
            int frameRegionIndex = int.Parse(splits[1]);
            
            float score = 0.0f;
            int type = -1;
            foreach (Control control in this.gbFrameType.Controls)
            {
                if(control.Tag == null) continue;
                RadioButton rb = control as RadioButton;
                if(rb.Checked)
                {
                    type = int.Parse(rb.Tag.ToString());
                    break;
                }
            }
            // Type and score are read and checked exactly as in btnPrevious_Click.
            if(type == 0)
            {
                score = 0.0f;
            }
            else if(type == 1)
            {
                bool scu = float.TryParse(tbScore.Text.Trim(),out score);
                if(!scu)
                {
                    Utils.ShowMessage("分数输入错误，请重新输入！");
                    return;
                }
            }
            else if(type == 2)
            {
                score = 0.5f;
            }
            else if(type == 3)
            {
                score = this.score;
            }
            this.extractScoreSettings[scoreRegionIndex].StrikeScoreUnits[frameRegionIndex].Type = type;
            this.extractScoreSettings[scoreRegionIndex].StrikeScoreUnits[frameRegionIndex].Score = score;
            // Step forward; stepping past the setting's last cell closes the panel instead of
            // relocating it.
            frameRegionIndex++;
            if(frameRegionIndex<this.extractScoreSettings[scoreRegionIndex].StrikeScoreUnits.Count)
            {
                LocateFrameTool(scoreRegionIndex,frameRegionIndex);
                // Keep the pointer on the Next button after the panel moves, computed as in
                // btnPrevious_Click.
                Point p = btnNext.Location;
                p.Offset(btnNext.Width/2,btnNext.Height/2);
                p.Offset(this.panelFrameTool.Location);
                p.Offset(this.panelImage.Location);
                Cursor.Position = this.PointToScreen(p);
            }
            else
            {
                panelFrameTool.Visible = false;
                panelFrameTool.Tag = null;
                pictureBoxImage.Refresh();
            }
        }
        /// <summary>
        /// 关闭面板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnHideFrameTool_Click(object sender, EventArgs e)
        {
            // Clearing the Tag stops Paint from drawing the red highlight and makes Previous and
            // Next return at once.
            panelFrameTool.Tag = null;
            panelFrameTool.Visible = false;
            pictureBoxImage.Refresh();
        }
        /// <summary>
        /// 定位
        /// </summary>
        /// <param name="rcindex"></param>
        /// <param name="frindex"></param>
        void LocateFrameTool(int rcindex,int frindex)
        {
            // Bind the floating panel to one cell: check the radio button whose Tag equals the
            // unit's Type, show its score, and place the panel under the cell.
            ExtractScoreSettingF extractScoreSettingF = extractScoreSettings[rcindex];
            List<RectangleF> frameRegions = extractScoreSettingF.StrikeScoreRegions;
            StrikeScoreUnit unit = extractScoreSettingF.StrikeScoreUnits[frindex];
            // If no radio button matches the Type, the previously checked one stays checked.
            foreach (Control control in this.gbFrameType.Controls)
            {
                if(control.Tag == null) continue;
                RadioButton rb = control as RadioButton;
                int value = int.Parse(rb.Tag.ToString());
                if(value == unit.Type)
                {
                    rb.Checked = true;
                    break;
                }
            }
            this.tbScore.Text = unit.Score.ToString();
                    
            // Image coordinates minus the scroll offsets give the position inside panelImage's
            // visible area. Example: cell left 300 and bottom 420 with vertical scroll 200 puts
            // the panel at (300,220), just below the cell.
            int x = (int)frameRegions[frindex].X - this.panelImage.HorizontalScroll.Value;
            int y = (int)frameRegions[frindex].Bottom - this.panelImage.VerticalScroll.Value;
            this.panelFrameTool.Visible = true;
            this.panelFrameTool.Location = new Point(x,y);
            // The tag is the index pair that Paint, Previous and Next read back.
            this.panelFrameTool.Tag = string.Format("{0},{1}",rcindex,frindex);
            pictureBoxImage.Refresh();
            tbScore.Focus();
        }
        /// <summary>
        /// 单击菜单：设置参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void menuSetFrameType_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            string tag = menu.Tag.ToString();
            string[] tags = tag.Split(new char[]{','});
            int rcindex = int.Parse(tags[0]);
            int frindex = int.Parse(tags[1]);
            // The cell index is -1 when the right-click was inside a box but outside every cell,
            // and then no panel opens.
            if (frindex < 0) return;
            LocateFrameTool(rcindex,frindex);
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the components created with this container, which include the context menu
            // and the tool tip.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbTH = new System.Windows.Forms.TextBox();
            this.panelTop = new System.Windows.Forms.Panel();
            this.cbCling = new System.Windows.Forms.CheckBox();
            this.tbImageSize = new System.Windows.Forms.TextBox();
            this.tbMousePosition = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuClingFrame = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSetParam = new System.Windows.Forms.ToolStripMenuItem();
            this.menuClearRegion = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSetFrameType = new System.Windows.Forms.ToolStripMenuItem();
            this.panelRight = new System.Windows.Forms.Panel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btn_Width_Down = new System.Windows.Forms.Button();
            this.btn_Y_Down = new System.Windows.Forms.Button();
            this.btn_Height_Up = new System.Windows.Forms.Button();
            this.btn_Width_Up = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_X_Up = new System.Windows.Forms.Button();
            this.btn_Y_Up = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_Height_Down = new System.Windows.Forms.Button();
            this.btn_X_Down = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelImage = new KeepScrollPanel();
            this.panelFrameTool = new System.Windows.Forms.Panel();
            this.gbFrameType = new System.Windows.Forms.GroupBox();
            this.tbScore = new System.Windows.Forms.TextBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.btnHideFrameTool = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.label10 = new System.Windows.Forms.Label();
            this.panelBottom.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelImage.SuspendLayout();
            this.panelFrameTool.SuspendLayout();
            this.gbFrameType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.SuspendLayout();
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(70, 111);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(407, 12);
            this.label9.TabIndex = 6;
            this.label9.Text = "4、在划线方框内点击鼠标右键，在弹出的菜单中选择设置参数或清除参数。";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(70, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(419, 12);
            this.label7.TabIndex = 5;
            this.label7.Text = "3、也可以在划线小方框内双击鼠标左键，一个一个设置小方框的类型和分值。";
            // 
            // panelBottom
            // 
            this.panelBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelBottom.Controls.Add(this.label10);
            this.panelBottom.Controls.Add(this.label9);
            this.panelBottom.Controls.Add(this.label7);
            this.panelBottom.Controls.Add(this.label5);
            this.panelBottom.Controls.Add(this.label8);
            this.panelBottom.Controls.Add(this.label6);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 504);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(743, 157);
            this.panelBottom.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(563, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "操作提示：1、拖拽鼠标左键选择划线分数识别区域。在拖拽时，鼠标不必紧贴方框线，程序会自动贴紧。";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(70, 65);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(557, 12);
            this.label8.TabIndex = 4;
            this.label8.Text = "2、松开鼠标，在弹出的对话框中选择相关的参数。如选定区域的方框数量，是否勾选0.5分或对勾√等。";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 19);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(203, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "程序功能：设置划线分数识别参数。 ";
            // 
            // tbTH
            // 
            this.tbTH.Location = new System.Drawing.Point(352, 12);
            this.tbTH.Name = "tbTH";
            this.tbTH.ReadOnly = true;
            this.tbTH.Size = new System.Drawing.Size(200, 21);
            this.tbTH.TabIndex = 2;
            // 
            // panelTop
            // 
            this.panelTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelTop.Controls.Add(this.cbCling);
            this.panelTop.Controls.Add(this.tbTH);
            this.panelTop.Controls.Add(this.tbImageSize);
            this.panelTop.Controls.Add(this.tbMousePosition);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(743, 45);
            this.panelTop.TabIndex = 6;
            // 
            // cbCling
            // 
            this.cbCling.AutoSize = true;
            this.cbCling.Checked = true;
            this.cbCling.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCling.Location = new System.Drawing.Point(598, 14);
            this.cbCling.Name = "cbCling";
            this.cbCling.Size = new System.Drawing.Size(72, 16);
            this.cbCling.TabIndex = 0;
            this.cbCling.Text = "自动贴紧";
            this.toolTip.SetToolTip(this.cbCling, "拖拽鼠标左键选择分数识别区域时，选定的区域会自动贴紧选定区域内的外围黑色框线" +
        "");
            this.cbCling.UseVisualStyleBackColor = true;
            // 
            // tbImageSize
            // 
            this.tbImageSize.Location = new System.Drawing.Point(12, 12);
            this.tbImageSize.Name = "tbImageSize";
            this.tbImageSize.ReadOnly = true;
            this.tbImageSize.Size = new System.Drawing.Size(150, 21);
            this.tbImageSize.TabIndex = 0;
            // 
            // tbMousePosition
            // 
            this.tbMousePosition.Location = new System.Drawing.Point(182, 12);
            this.tbMousePosition.Name = "tbMousePosition";
            this.tbMousePosition.ReadOnly = true;
            this.tbMousePosition.Size = new System.Drawing.Size(150, 21);
            this.tbMousePosition.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(119, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(10, 10);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(100, 30);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuClingFrame,
            this.menuSetParam,
            this.menuClearRegion,
            this.menuSetFrameType});
            this.contextMenu.Name = "contextMenuStrip1";
            this.contextMenu.Size = new System.Drawing.Size(161, 92);
            // 
            // menuClingFrame
            // 
            this.menuClingFrame.Name = "menuClingFrame";
            this.menuClingFrame.Size = new System.Drawing.Size(160, 22);
            this.menuClingFrame.Text = "贴紧边框";
            this.menuClingFrame.Visible = false;
            this.menuClingFrame.Click += new System.EventHandler(this.menuClingFrame_Click);
            // 
            // menuSetParam
            // 
            this.menuSetParam.Name = "menuSetParam";
            this.menuSetParam.Size = new System.Drawing.Size(160, 22);
            this.menuSetParam.Text = "设置参数";
            this.menuSetParam.Click += new System.EventHandler(this.menuSetParam_Click);
            // 
            // menuClearRegion
            // 
            this.menuClearRegion.Name = "menuClearRegion";
            this.menuClearRegion.Size = new System.Drawing.Size(160, 22);
            this.menuClearRegion.Text = "清除参数";
            this.menuClearRegion.Click += new System.EventHandler(this.menuClearRegion_Click);
            // 
            // menuSetFrameType
            // 
            this.menuSetFrameType.Name = "menuSetFrameType";
            this.menuSetFrameType.Size = new System.Drawing.Size(160, 22);
            this.menuSetFrameType.Text = "设置单元格类型";
            this.menuSetFrameType.Click += new System.EventHandler(this.menuSetFrameType_Click);
            // 
            // panelRight
            // 
            this.panelRight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelRight.Controls.Add(this.groupBox4);
            this.panelRight.Controls.Add(this.panel1);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(743, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(241, 661);
            this.panelRight.TabIndex = 4;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btnClear);
            this.groupBox4.Controls.Add(this.btn_Width_Down);
            this.groupBox4.Controls.Add(this.btn_Y_Down);
            this.groupBox4.Controls.Add(this.btn_Height_Up);
            this.groupBox4.Controls.Add(this.btn_Width_Up);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.btn_X_Up);
            this.groupBox4.Controls.Add(this.btn_Y_Up);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.btn_Height_Down);
            this.groupBox4.Controls.Add(this.btn_X_Down);
            this.groupBox4.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.groupBox4.Location = new System.Drawing.Point(0, 10);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(237, 184);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "步骤1：调整手写给分框的位置和大小";
            this.groupBox4.Visible = false;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(98, 148);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(126, 25);
            this.btnClear.TabIndex = 24;
            this.btnClear.Text = "清除";
            this.btnClear.UseVisualStyleBackColor = true;
            // 
            // btn_Width_Down
            // 
            this.btn_Width_Down.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btn_Width_Down.Location = new System.Drawing.Point(98, 87);
            this.btn_Width_Down.Name = "btn_Width_Down";
            this.btn_Width_Down.Size = new System.Drawing.Size(60, 23);
            this.btn_Width_Down.TabIndex = 25;
            this.btn_Width_Down.Text = "-";
            this.btn_Width_Down.UseVisualStyleBackColor = true;
            // 
            // btn_Y_Down
            // 
            this.btn_Y_Down.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btn_Y_Down.Location = new System.Drawing.Point(98, 56);
            this.btn_Y_Down.Name = "btn_Y_Down";
            this.btn_Y_Down.Size = new System.Drawing.Size(60, 23);
            this.btn_Y_Down.TabIndex = 23;
            this.btn_Y_Down.Text = "-";
            this.btn_Y_Down.UseVisualStyleBackColor = true;
            // 
            // btn_Height_Up
            // 
            this.btn_Height_Up.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btn_Height_Up.Location = new System.Drawing.Point(164, 118);
            this.btn_Height_Up.Name = "btn_Height_Up";
            this.btn_Height_Up.Size = new System.Drawing.Size(60, 23);
            this.btn_Height_Up.TabIndex = 30;
            this.btn_Height_Up.Text = "+";
            this.btn_Height_Up.UseVisualStyleBackColor = true;
            // 
            // btn_Width_Up
            // 
            this.btn_Width_Up.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btn_Width_Up.Location = new System.Drawing.Point(164, 87);
            this.btn_Width_Up.Name = "btn_Width_Up";
            this.btn_Width_Up.Size = new System.Drawing.Size(60, 23);
            this.btn_Width_Up.TabIndex = 26;
            this.btn_Width_Up.Text = "+";
            this.btn_Width_Up.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 18;
            this.label4.Text = "给分方框宽度";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 17;
            this.label3.Text = "左上角纵坐标";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 122);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 21;
            this.label1.Text = "给分方框高度";
            // 
            // btn_X_Up
            // 
            this.btn_X_Up.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btn_X_Up.Location = new System.Drawing.Point(164, 25);
            this.btn_X_Up.Name = "btn_X_Up";
            this.btn_X_Up.Size = new System.Drawing.Size(60, 23);
            this.btn_X_Up.TabIndex = 20;
            this.btn_X_Up.Text = "+";
            this.btn_X_Up.UseVisualStyleBackColor = true;
            // 
            // btn_Y_Up
            // 
            this.btn_Y_Up.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btn_Y_Up.Location = new System.Drawing.Point(164, 56);
            this.btn_Y_Up.Name = "btn_Y_Up";
            this.btn_Y_Up.Size = new System.Drawing.Size(60, 23);
            this.btn_Y_Up.TabIndex = 24;
            this.btn_Y_Up.Text = "+";
            this.btn_Y_Up.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 16;
            this.label2.Text = "左上角横坐标";
            // 
            // btn_Height_Down
            // 
            this.btn_Height_Down.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btn_Height_Down.Location = new System.Drawing.Point(98, 118);
            this.btn_Height_Down.Name = "btn_Height_Down";
            this.btn_Height_Down.Size = new System.Drawing.Size(60, 23);
            this.btn_Height_Down.TabIndex = 29;
            this.btn_Height_Down.Text = "-";
            this.btn_Height_Down.UseVisualStyleBackColor = true;
            // 
            // btn_X_Down
            // 
            this.btn_X_Down.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btn_X_Down.Location = new System.Drawing.Point(98, 25);
            this.btn_X_Down.Name = "btn_X_Down";
            this.btn_X_Down.Size = new System.Drawing.Size(60, 23);
            this.btn_X_Down.TabIndex = 19;
            this.btn_X_Down.Text = "-";
            this.btn_X_Down.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 606);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(237, 51);
            this.panel1.TabIndex = 0;
            // 
            // panelImage
            // 
            this.panelImage.AutoScroll = true;
            this.panelImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelImage.Controls.Add(this.panelFrameTool);
            this.panelImage.Controls.Add(this.pictureBoxImage);
            this.panelImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelImage.Location = new System.Drawing.Point(0, 45);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new System.Drawing.Size(743, 459);
            this.panelImage.TabIndex = 4;
            // 
            // panelFrameTool
            // 
            this.panelFrameTool.BackColor = System.Drawing.SystemColors.Desktop;
            this.panelFrameTool.Controls.Add(this.gbFrameType);
            this.panelFrameTool.Controls.Add(this.btnHideFrameTool);
            this.panelFrameTool.Controls.Add(this.btnNext);
            this.panelFrameTool.Controls.Add(this.btnPrevious);
            this.panelFrameTool.Location = new System.Drawing.Point(446, 52);
            this.panelFrameTool.Name = "panelFrameTool";
            this.panelFrameTool.Size = new System.Drawing.Size(235, 172);
            this.panelFrameTool.TabIndex = 3;
            this.panelFrameTool.Visible = false;
            // 
            // gbFrameType
            // 
            this.gbFrameType.BackColor = System.Drawing.SystemColors.Desktop;
            this.gbFrameType.Controls.Add(this.tbScore);
            this.gbFrameType.Controls.Add(this.radioButton2);
            this.gbFrameType.Controls.Add(this.radioButton4);
            this.gbFrameType.Controls.Add(this.radioButton3);
            this.gbFrameType.Controls.Add(this.radioButton1);
            this.gbFrameType.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.gbFrameType.Location = new System.Drawing.Point(8, 7);
            this.gbFrameType.Name = "gbFrameType";
            this.gbFrameType.Size = new System.Drawing.Size(218, 121);
            this.gbFrameType.TabIndex = 24;
            this.gbFrameType.TabStop = false;
            this.gbFrameType.Text = "单元格类型：";
            // 
            // tbScore
            // 
            this.tbScore.Location = new System.Drawing.Point(96, 45);
            this.tbScore.Name = "tbScore";
            this.tbScore.Size = new System.Drawing.Size(113, 21);
            this.tbScore.TabIndex = 0;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.radioButton2.Location = new System.Drawing.Point(12, 47);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(71, 16);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Tag = "1";
            this.radioButton2.Text = "整数分数";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.radioButton4.Location = new System.Drawing.Point(12, 95);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(59, 16);
            this.radioButton4.TabIndex = 3;
            this.radioButton4.Tag = "3";
            this.radioButton4.Text = "满分√";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.radioButton3.Location = new System.Drawing.Point(12, 71);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(53, 16);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.Tag = "2";
            this.radioButton3.Text = "0.5分";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.radioButton1.Location = new System.Drawing.Point(12, 23);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(47, 16);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Tag = "0";
            this.radioButton1.Text = "空白";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // btnHideFrameTool
            // 
            this.btnHideFrameTool.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnHideFrameTool.Location = new System.Drawing.Point(174, 136);
            this.btnHideFrameTool.Name = "btnHideFrameTool";
            this.btnHideFrameTool.Size = new System.Drawing.Size(50, 25);
            this.btnHideFrameTool.TabIndex = 22;
            this.btnHideFrameTool.Text = "关闭";
            this.btnHideFrameTool.UseVisualStyleBackColor = true;
            this.btnHideFrameTool.Click += new System.EventHandler(this.btnHideFrameTool_Click);
            // 
            // btnNext
            // 
            this.btnNext.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnNext.Location = new System.Drawing.Point(92, 135);
            this.btnNext.Margin = new System.Windows.Forms.Padding(4);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 25);
            this.btnNext.TabIndex = 20;
            this.btnNext.Text = "下一个 >>";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPrevious.Location = new System.Drawing.Point(11, 135);
            this.btnPrevious.Margin = new System.Windows.Forms.Padding(4);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(75, 25);
            this.btnPrevious.TabIndex = 19;
            this.btnPrevious.Text = "<< 上一个";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.Cursor = System.Windows.Forms.Cursors.Cross;
            this.pictureBoxImage.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(100, 50);
            this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxImage.TabIndex = 0;
            this.pictureBoxImage.TabStop = false;
            this.pictureBoxImage.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxImage_Paint);
            this.pictureBoxImage.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseDoubleClick);
            this.pictureBoxImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseDown);
            this.pictureBoxImage.MouseEnter += new System.EventHandler(this.pictureBoxImage_MouseEnter);
            this.pictureBoxImage.MouseLeave += new System.EventHandler(this.pictureBoxImage_MouseLeave);
            this.pictureBoxImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseMove);
            this.pictureBoxImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseUp);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(70, 134);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(419, 12);
            this.label10.TabIndex = 7;
            this.label10.Text = "5、在选定的分数识别区域外框边缘拖拽鼠标左键改变识别方框的位置和大小。";
            // 
            // StrikeScoreImageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.panelImage);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelRight);
            this.Name = "StrikeScoreImageForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置划线分数识别参数";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.StrikeScoreImageForm_Load);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.contextMenu.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panelImage.ResumeLayout(false);
            this.panelImage.PerformLayout();
            this.panelFrameTool.ResumeLayout(false);
            this.gbFrameType.ResumeLayout(false);
            this.gbFrameType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
