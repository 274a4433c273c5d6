/*
 * Provides the interactive image view of an answer-sheet cutting tool. Dividing lines are added or
 * removed by double-clicking and dragged with the mouse. Zooming rescales the displayed image and
 * every overlay together. Clicks on painted region labels, score boxes or classification regions
 * open the matching editors. The paint handler draws lines, labels, objective and score cells and
 * classification regions, and rebuilds imageTypeRegions and imageTypeLinkRegions on every paint;
 * the click and move handlers hit-test against those lists, so they always reflect the last paint.
 * Drags run MouseDown (select the line and its attached neighbours), then MouseMove (move them),
 * then MouseUp (clear the selection). Every geometry change is followed by
 * UpdateRectangleSettings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using MyOA.URIResource;
using System.Drawing.Imaging;

namespace selreTia
{
    /// <summary>
    /// 阅卷机图像切割工具
    /// </summary>
    public partial class Form1 : Form
    {
        #region "加载参数"
        /// <summary>
        /// 验证条码是否有重复
        /// </summary>
        /// <param name="regions"></param>
        /// <param name="exsitTH"></param>
        /// <returns></returns>
        bool VerifyTH(List<Region> regions, ref string exsitTH)
        {
            // Gathers every TH value across all regions, splitting each on ';' and skipping
            // regions whose TH is empty. On the first value seen twice it writes that value to
            // exsitTH and returns false. For example, regions "1;2" and "2" stop at the second
            // "2". Returns true when no value repeats.
            List<string> existedTH = new List<string>();
            foreach (Region region in regions)
            {
                if (region.TH.Length == 0) continue;
                string[] ths = region.TH.Split(';');
                foreach (string th in ths)
                {
                    if (existedTH.Contains(th))
                    {
                        exsitTH = th;
                        return false;
                    }
                    existedTH.Add(th);
                }
            }
            return true;
        }

        /// <summary>
        /// 缩放指定的水平与垂直分界线
        /// </summary>
        /// <param name="ratio">缩放比</param>
        void Scaling(float ratio)
        {
            // orgR and orgB are the last pixel column and row of the current image. An endpoint
            // within 2 px of them counts as lying on the right or bottom border and is snapped to
            // the scaled size, so border lines stay on the border despite rounding. Example: width
            // 1000 at ratio 1.25 gives orgR 999 and newR 1250, so X 998.5 becomes 1250, while X
            // 400 becomes 500.0. This must run before ShowImage replaces the image, because it
            // reads the current size.
            float orgR = pictureBoxImage.Image.Width - 1;
            float orgB = pictureBoxImage.Image.Height - 1;
            float newR = (float)Math.Round(pictureBoxImage.Image.Width * ratio);
            float newB = (float)Math.Round(pictureBoxImage.Image.Height * ratio);
            // Any endpoint not on a border is multiplied by the ratio and rounded to one decimal
            // place. Vertical lines below are treated the same way.
            horizontalLines = horizontalLines.ConvertAll(line =>
                {
                    float x1 = Math.Abs(line.X1 - orgR) <= 2.0f ? newR : (float)Math.Round(line.X1 * ratio, 1);
                    float y1 = Math.Abs(line.Y1 - orgB) <= 2.0f ? newB : (float)Math.Round(line.Y1 * ratio, 1);
                    float x2 = Math.Abs(line.X2 - orgR) <= 2.0f ? newR : (float)Math.Round(line.X2 * ratio, 1);
                    float y2 = Math.Abs(line.Y2 - orgB) <= 2.0f ? newB : (float)Math.Round(line.Y2 * ratio, 1);
                    return new LineF(x1, y1, x2, y2);
                });
            verticalLines = verticalLines.ConvertAll(line =>
                {
                    float x1 = Math.Abs(line.X1 - orgR) <= 2.0f ? newR : (float)Math.Round(line.X1 * ratio, 1);
                    float y1 = Math.Abs(line.Y1 - orgB) <= 2.0f ? newB : (float)Math.Round(line.Y1 * ratio, 1);
                    float x2 = Math.Abs(line.X2 - orgR) <= 2.0f ? newR : (float)Math.Round(line.X2 * ratio, 1);
                    float y2 = Math.Abs(line.Y2 - orgB) <= 2.0f ? newB : (float)Math.Round(line.Y2 * ratio, 1);
                    return new LineF(x1, y1, x2, y2);
                });
            // Every overlay collection is scaled by the same ratio, so the overlays stay aligned
            // with the rescaled image.
            rectangleSettings = rectangleSettings.ConvertAll(setting => setting.Scaling(ratio));
            objectiveRegions = Utils.ScalingRegions(objectiveRegions, ratio);
            objectiveSettings = objectiveSettings.ConvertAll(setting => setting.Scaling(ratio));
            classfySettings = classfySettings.ConvertAll(classfy => classfy.Scaling(ratio));
            if (imageTypeForm != null) imageTypeForm.RectangleSettings = rectangleSettings;  // the open form edits the scaled list
        }

        /// <summary>
        /// 浮点数线条转化成整数的线条信息
        /// </summary>
        /// <param name="flines"></param>
        /// <returns></returns>
        List<Line> ToLines(List<LineF> flines)
        {
            // Builds a new integer line list and leaves the input unchanged. The casts truncate
            // toward zero, so 12.9 becomes 12.
            List<Line> lines = new List<Line>();
            foreach (LineF flines1 in flines)
            {
                Line line = new Line();
                line.X1 = (int)flines1.X1;
                line.X2 = (int)flines1.X2;
                line.Y1 = (int)flines1.Y1;
                line.Y2 = (int)flines1.Y2;
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// 把浮点数的区域设置信息转化成以整数为存储单位的区域设置信息
        /// </summary>
        /// <param name="frs">浮点数的区域设置信息</param>
        /// <returns></returns>
        List<RectangleSetting> ToRectangleSettings(List<RectangleSetting> frs)
        {
            // Only settings of Type 6 that have non-empty Args are changed. Their JSON is parsed
            // as the float score setting, converted with Transfer and written back as JSON. All
            // other settings are added as they are.
            List<RectangleSetting> list = new List<RectangleSetting>();
            foreach (RectangleSetting rs in frs)
            {
                RectangleSetting setting = rs;
                if (setting.Type == 6 && setting.Args.Length > 0)
                {
                    ExtractScoreSettingF sets = JsonMapper.ParseFromJsonData<ExtractScoreSettingF>(setting.Args);
                    ExtractScoreSetting newsets = sets.Transfer();
                    setting.Args = JsonMapper.ConvertToJsonData(newsets).ToJson();
                }
                list.Add(setting);
            }
            return list;
        }
        #endregion

        #region "系统事件处理"
        void btnZoom_Click(object sender, EventArgs e)
        {
            // The overlays are stored at the current zoom factor, so they are scaled by the ratio
            // of the new factor to the old one. Going from 1.0 to 1.25 scales them by 1.25.
            float orgScaler = scalerValues[currentScalerIndex];
            Button btn = sender as Button;
            string type = btn.Tag.ToString();
            switch (type)
            {
                case "zoomin":
                    currentScalerIndex++;
                    // Zooming in stops at the last factor. At either limit the ratio is 1, so
                    // Scaling only re-rounds the geometry.
                    if (currentScalerIndex >= scalerValues.Length) currentScalerIndex = scalerValues.Length - 1;
                    break;
                case "zoomout":
                    currentScalerIndex--;
                    // Zooming out stops at index 0. A Tag that matches no case leaves the index,
                    // and so the ratio, unchanged.
                    if (currentScalerIndex <= 0) currentScalerIndex = 0;
                    break;
                case "zoom100":
                    currentScalerIndex = 5;
                    break;
            }
            float scaler = scalerValues[currentScalerIndex];
            float ratio = scaler / orgScaler;
            // Scaling runs before ShowImage, because it reads the size of the image that ShowImage
            // is about to replace.
            Scaling(ratio);
            ShowImage();
            btnRatio.Text = string.Format("{0}%", scaler * 100);
        }

        /// <summary>
        /// 按比率显示图示
        /// </summary>
        void ShowImage()
        {
            // The previous bitmap is disposed before it is replaced.
            if (pictureBoxImage.Image != null)
            {
                pictureBoxImage.Image.Dispose();
            }
            float ratio = scalerValues[currentScalerIndex];
            // The displayed image is always rebuilt from backupImage at the absolute zoom factor,
            // not from the bitmap currently shown, so resampling losses do not pile up over
            // repeated zooms.
            byte[] imgBuffer = OMRUtils.ScaleImage(backupImage, ratio);
            using (MemoryStream ms = new MemoryStream(imgBuffer))
            {
                pictureBoxImage.Image = new Bitmap(Image.FromStream(ms));  // a 32bpp copy: Mono's PictureBox does not draw the JPEG's 24bpp image
            }
            // RepairLines and UpdateRectangleSettings run only after the new image is in place, so
            // they see the new box size.
            RepairLines(pictureBoxImage.Width,pictureBoxImage.Height);
            UpdateRectangleSettings();
            // Resets the scroll position to the top-left after every zoom.
            panelImage.HorizontalScroll.Value = 0;
            panelImage.VerticalScroll.Value = 0;
            panelImage.ScrollControlIntoView(pictureBoxImage);
            // Divides by the zoom factor to show the unscaled pixel size. A 1250-pixel-wide view
            // at 1.25 shows 1000.
            labelImageSize.Text = string.Format("图像大小：{0}×{1}", Utils.ftoi((float)pictureBoxImage.Image.Width / ratio), Utils.ftoi((float)pictureBoxImage.Image.Height / ratio));
        }

        void pictureBoxImage_MouseClick(object sender, MouseEventArgs e)
        {
            pictureBoxImage.Focus();
            // imageTypeRegions is filled by the paint handler in region order, so its index lines
            // up with splittedRegions and rectangleSettings. A click outside every label sets
            // focusedIndex to -1, which makes the next paint draw every region in colour again.
            focusedIndex = imageTypeRegions.FindIndex(v => v.Contains(e.Location));
            if (focusedIndex >= 0)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // A left click on one of the label's link rows focuses that row's region and
                    // opens the objective or score editor, depending on the row text. A left click
                    // elsewhere on the label opens the image-type setting.
                    var link = imageTypeLinkRegions.Find(item => item.Location.Contains(e.Location));
                    if (link == null)
                    {
                        menuSetImageType_Click(null, null);
                    }
                    else
                    {
                        focusedIndex = link.Index;
                        if (link.Text.IndexOf("客观题") > 0)
                        {
                            menuSetObjectiveParam_Click(null,null);
                        }
                        else if (link.Text.IndexOf("评分") > 0)
                        {
                            menuSetScoreRegion_Click(null, null);
                        }
                    }
                }
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    RectangleSetting setting = rectangleSettings[focusedIndex];
                    int type = setting.Type;
                    string th = setting.TH;
                    // count is the number of regions that share both the type and the TH of the
                    // clicked one. Sorting is offered only for Type 6 or Type 2 regions when there
                    // is more than one such region.
                    int count = rectangleSettings.Count(rs => rs.Type == type && rs.TH == th);
                    contextMenu.Show(sender as PictureBox, e.Location);
                    foreach (ToolStripMenuItem mu in contextMenu.Items)
                    {
                        switch (mu.Name)
                        {
                            case "menuSetImageType":
                            case "menuPreviewImage":
                                mu.Visible = true;
                                break;
                            case "menuSortRegion":
                                mu.Visible = (type == 6 || type == 2) && count > 1;
                                break;
                            case "menuSetScoreRegion":
                            case "menuClearScoreRegion":
                                mu.Visible = type == 6;
                                break;
                            case "menuSetObjectiveParam":
                            case "menuAutoRecognizeParam":
                            case "menuClearObjectiveParam":
                                mu.Visible = type == 1;
                                break;
                        }
                        // Every menu item gets the click position as "x,y", so the menu handlers
                        // know where the menu was opened.
                        mu.Tag = string.Format("{0},{1}", e.Location.X, e.Location.Y);
                    }
                }
            }
            else
            {
                // A click inside a classification region opens its menu for that region alone.
                int classfyIndex = classfySettings.FindIndex(c => c.Region.Contains(e.Location));
                // Classification regions are checked before the split regions, so a click where
                // the two overlap opens the classification menu. Each of its items gets the index
                // of the clicked classification.
                if (classfyIndex >= 0)
                {
                    classfyMenu.Show(sender as PictureBox, e.Location);
                    foreach (ToolStripMenuItem item in classfyMenu.Items)
                        item.Tag = classfyIndex;
                    return;
                }
                // splittedRegions and rectangleSettings share indexes, so the index found here
                // selects the setting.
                int index = splittedRegions.FindIndex(r => r.Contains(e.Location));
                if (index >= 0)
                {
                    RectangleSetting rect = rectangleSettings[index];
                    // For a score region, the editor opens only when the click falls inside one of
                    // its score rectangles and no image-type form is already open.
                    if (rect.Type == 6 && rect.Args.Length > 0)
                    {
                        bool exists = false;
                        ExtractScoreSettingF sets = JsonMapper.ParseFromJsonData<ExtractScoreSettingF>(rect.Args);
                        foreach (RectangleF r in sets.Rects)
                        {
                            if (r.Contains(e.Location))
                            {
                                exists = true;
                                break;
                            }
                        }
                        if (exists)
                        {
                            focusedIndex = index;
                            if (imageTypeForm == null) menuSetScoreRegion_Click(null, null);
                        }
                    }
                }
            }
        }

        void pictureBoxImage_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A left double-click toggles a vertical line at the click X. A right double-click
            // toggles a horizontal line at the click Y.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                //尝试添加一个垂线
                LineF line = new LineF();
                line.X1 = e.X;
                line.Y1 = 0;
                line.X2 = e.X;
                line.Y2 = pictureBoxImage.Image.Height - 1;
                // Clips the new vertical line between the nearest horizontal lines above and below
                // the click that span its X. Example: with lines at Y 0, 300, 600 and 999 and a
                // click at Y 450, the new line runs from 300 to 600.
                foreach (LineF hline in horizontalLines)
                {
                    if (hline.X1 <= e.X && hline.X2 >= e.X)
                    {
                        if (hline.Y1 >= e.Y)
                        {
                            line.Y2 = Math.Min(line.Y2, hline.Y2);
                        }
                        if (hline.Y1 <= e.Y)
                        {
                            line.Y1 = Math.Max(line.Y1, hline.Y1);
                        }
                    }
                }
                // Clicks on the first or last column add and remove nothing, but the updates at
                // the end of the handler still run.
                if (e.X > 0 && e.X < pictureBoxImage.Image.Width - 1)
                {
                    LineF existedLine = null;
                    foreach (LineF vline in verticalLines)
                    {
                        // Looks for an existing vertical line within 5 px of the click X whose
                        // vertical span covers the click Y. If one is found, that line is removed
                        // instead of a new one being added.
                        if (Math.Abs(vline.X1 - e.X) <= 5.0f && Math.Abs(vline.X2 - e.X) <= 5.0f && vline.Y1 <= e.Y && vline.Y2 >= e.Y)
                        {
                            existedLine = vline;
                            break;
                        }
                    }
                    if (existedLine == null)
                    {
                        verticalLines.Add(line);
                    }
                    else
                    {
                        // Collects the horizontal lines that end or start at the removed line's X.
                        // These are not filtered by Y, so lines touching that X anywhere are
                        // included.
                        var result = horizontalLines.FindAll(v => v.X2 == existedLine.X2 || v.X1 == existedLine.X1);
                        //如果该垂线已经断裂
                        if (result.Count > 1)
                        {
                            //先删除垂线周边的水平线
                            foreach (var line1 in result)
                            {
                                horizontalLines.Remove(line1);
                            }
                            //再添加替代水平线
                            result.Sort(CompareHLine);
                            List<LineF> newResults = new List<LineF>();
                            // After sorting, an adjacent pair whose ends meet is merged into one
                            // line from the left piece's start to the right piece's end. Example:
                            // (0,300)-(400,300) and (400,300)-(999,300) become (0,300)-(999,300).
                            // Pieces that do not pair up are left out.
                            for (int i = 0; i < result.Count - 1; i++)
                            {
                                if (result[i].Y1 == result[i + 1].Y2 && result[i].X2 == result[i + 1].X1)
                                {
                                    LineF newLine = new LineF();
                                    newLine.X1 = result[i].X1;
                                    newLine.Y1 = result[i].Y1;
                                    newLine.X2 = result[i + 1].X2;
                                    newLine.Y2 = result[i + 1].Y2;
                                    newResults.Add(newLine);
                                }
                            }
                            foreach (var item in newResults)
                            {
                                horizontalLines.Add(item);
                            }
                            horizontalLines.Sort(CompareHLine);
                        }
                        else if (result.Count == 1)
                        {
                            // A single touching horizontal line is removed outright, because it
                            // has no neighbour to merge with.
                            horizontalLines.Remove(result[0]);
                        }
                        //最后删除该垂线
                        verticalLines.Remove(existedLine);

                    }
                    // Keeps the list sorted, because the drag handlers skip the first and last
                    // entries.
                    verticalLines.Sort(CompareVLine);
                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                //尝试添加一个水平线
                LineF line = new LineF();
                line.X1 = 0;
                line.Y1 = e.Y;
                line.X2 = pictureBoxImage.Image.Width - 1;
                line.Y2 = e.Y;
                // Mirrors the vertical case: the new horizontal line is clipped between the
                // nearest vertical lines to the left and right of the click that span its Y.
                foreach (LineF vline in verticalLines)
                {
                    if (vline.Y1 <= e.Y && vline.Y2 >= e.Y)
                    {
                        if (vline.X1 >= e.X)
                        {
                            line.X2 = Math.Min(line.X2, vline.X2);
                        }
                        if (vline.X1 <= e.X)
                        {
                            line.X1 = Math.Max(line.X1, vline.X1);
                        }
                    }
                }
                if (e.Y > 0 && e.Y < pictureBoxImage.Image.Height - 1)
                {
                    LineF existedLine = null;
                    foreach (LineF hline in horizontalLines)
                    {
                        if (Math.Abs(hline.Y1 - e.Y) <= 5.0f && Math.Abs(hline.Y2 - e.Y) <= 5.0f && hline.X1 <= e.X && hline.X2 >= e.X)
                        {
                            existedLine = hline;
                            break;
                        }
                    }
                    if (existedLine == null)
                    {
                        horizontalLines.Add(line);
                    }
                    else
                    {
                        // Collects the vertical lines that end or start at the removed horizontal
                        // line's Y. Pieces above and below that meet are merged, the same way
                        // horizontal pieces are merged above.
                        var result = verticalLines.FindAll(v => v.Y2 == existedLine.Y2 || v.Y1 == existedLine.Y1);
                        //如果该水平线已经断裂
                        if (result.Count > 1)
                        {
                            //先删除水平周边的垂线
                            foreach (var line1 in result)
                            {
                                verticalLines.Remove(line1);
                            }
                            //再添加替代垂线
                            result.Sort(CompareVLine);
                            List<LineF> newResults = new List<LineF>();
                            for (int i = 0; i < result.Count - 1; i++)
                            {
                                if (result[i].X1 == result[i + 1].X2 && result[i].Y2 == result[i + 1].Y1)
                                {
                                    LineF newLine = new LineF();
                                    newLine.X1 = result[i].X1;
                                    newLine.Y1 = result[i].Y1;
                                    newLine.X2 = result[i + 1].X2;
                                    newLine.Y2 = result[i + 1].Y2;
                                    newResults.Add(newLine);
                                }
                            }
                            foreach (var item in newResults)
                            {
                                verticalLines.Add(item);
                            }
                            verticalLines.Sort(CompareVLine);
                        }
                        else if (result.Count == 1)
                        {
                            verticalLines.Remove(result[0]);
                        }
                        //最后删除该水平线
                        horizontalLines.Remove(existedLine);

                    }
                    horizontalLines.Sort(CompareHLine);
                }
            }
            // Whatever the branch, the region settings, the tip and the display are refreshed and
            // the form is marked modified.
            UpdateRectangleSettings();
            ShowRegionTip();
            pictureBoxImage.Refresh();
            isModified = true;
        }

        void pictureBoxImage_MouseDown(object sender, MouseEventArgs e)
        {
            // Dragging needs at least two lines in each list, because the loops below skip the
            // first and last entries.
            if (verticalLines.Count == 0 || horizontalLines.Count == 0) return;
            // Pressing on a painted label only shows the hand cursor. No line is selected.
            int index = imageTypeRegions.FindIndex(v => v.Contains(e.Location));
            if (index >= 0)
            {
                pictureBoxImage.Cursor = Cursors.Hand;
                return;
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Excludes the first and last vertical lines of the sorted list, so those lines
                // cannot be dragged.
                foreach (LineF line in verticalLines.GetRange(1,verticalLines.Count-2))
                {
                    if (Math.Abs(line.X1 - e.X) <= 5.0f && Math.Abs(line.X2 - e.X) <= 5.0f && line.Y1 <= e.Y && line.Y2 >= e.Y)
                    {
                        selectedVLine = line;
                        // limitRectangle bounds the drag: MouseMove moves the line only while the
                        // pointer stays inside it.
                        limitRectangle = CalculateLimitRectangle(e.Location);
                        // LineF is a reference type, so these lists hold the same objects that are
                        // in horizontalLines. Moving them in MouseMove moves the stored lines. The
                        // left list holds lines that end at this X and the right list holds lines
                        // that start at it.
                        foreach (LineF hline in horizontalLines)
                        {
                            if (hline.X2 == line.X2)
                            {
                                selectedLeftHLines.Add(hline);
                            }

                            if (hline.X1 == line.X1)
                            {
                                selectedRightHLines.Add(hline);
                            }
                        }
                        break;
                    }
                }
                // This loop also runs when a vertical line has already been selected. A press near
                // a crossing selects both lines, and the drag then moves the crossing.
                foreach (LineF line in horizontalLines.GetRange(1, horizontalLines.Count - 2))
                {
                    if (Math.Abs(line.Y1 - e.Y) <= 5.0f && Math.Abs(line.Y2 - e.Y) <= 5.0f && line.X1 <= e.X && line.X2 >= e.X)
                    {
                        selectedHLine = line;
                        limitRectangle = CalculateLimitRectangle(e.Location);
                        foreach (LineF vline in verticalLines)
                        {
                            if (vline.Y2 == line.Y2)
                            {
                                selectedTopVLines.Add(vline);
                            }

                            if (vline.Y1 == line.Y1)
                            {
                                selectedBottomVLines.Add(vline);
                            }
                        }
                        break;
                    }
                }
            }
        }

        void pictureBoxImage_MouseMove(object sender, MouseEventArgs e)
        {
            // Reports the pointer in unscaled image coordinates. X 500 at factor 1.25 is shown as
            // 400.
            labelMouseLocation.Text = string.Format("鼠标位置：{0}, {1}", Utils.ftoi(e.X / scalerValues[currentScalerIndex]), Utils.ftoi(e.Y / scalerValues[currentScalerIndex]));
            if (verticalLines.Count == 0 || horizontalLines.Count == 0) return;
            int index = imageTypeRegions.FindIndex(v => v.Contains(e.Location));
            if (index >= 0)
            {
                pictureBoxImage.Cursor = Cursors.Hand;
                return;
            }
            bool moved1 = false;
            bool moved2 = false;
            // Uses the same 5 px tolerance as MouseDown. When the pointer is near both a vertical
            // and a horizontal line, the horizontal cursor is set last and wins.
            foreach (LineF line in verticalLines.GetRange(1,verticalLines.Count-2))
            {
                if (Math.Abs(line.X1 - e.X) <= 5.0f && Math.Abs(line.X2 - e.X) <= 5.0f && line.Y1 <= e.Y && line.Y2 >= e.Y)
                {
                    moved1 = true;
                    pictureBoxImage.Cursor = Cursors.SizeWE;
                    break;
                }
            }
            foreach (LineF line in horizontalLines.GetRange(1, horizontalLines.Count - 2))
            {
                if (Math.Abs(line.Y1 - e.Y) <= 5.0f && Math.Abs(line.Y2 - e.Y) <= 5.0f && line.X1 <= e.X && line.X2 >= e.X)
                {
                    moved2 = true;
                    pictureBoxImage.Cursor = Cursors.SizeNS;
                    break;
                }
            }
            if (!moved2 && !moved1)
            {
                pictureBoxImage.Cursor = Cursors.Cross;
            }
            // Moves the selected vertical line to the pointer X and drags the attached horizontal
            // ends with it. Once the pointer leaves limitRectangle, the line stays at its last
            // position.
            if (selectedVLine != null && limitRectangle.Contains(e.Location))
            {
                selectedVLine.X1 = e.X;
                selectedVLine.X2 = e.X;
                foreach (LineF hline in selectedLeftHLines)
                {
                    hline.X2 = e.X;
                }
                foreach (LineF hline in selectedRightHLines)
                {
                    hline.X1 = e.X;
                }
                UpdateRectangleSettings();
                pictureBoxImage.Refresh();
                isModified = true;
            }
            if (selectedHLine != null && limitRectangle.Contains(e.Location))
            {
                selectedHLine.Y1 = e.Y;
                selectedHLine.Y2 = e.Y;
                foreach (LineF vline in selectedTopVLines)
                {
                    vline.Y2 = e.Y;
                }
                foreach (LineF vline in selectedBottomVLines)
                {
                    vline.Y1 = e.Y;
                }
                UpdateRectangleSettings();
                pictureBoxImage.Refresh();
                isModified = true;
            }
        }

        void pictureBoxImage_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends the drag by dropping the selection and its neighbour lists, then recomputes the
            // regions from the final line positions.
            selectedHLine = null;
            selectedVLine = null;
            selectedBottomVLines.Clear();
            selectedLeftHLines.Clear();
            selectedRightHLines.Clear();
            selectedTopVLines.Clear();
            UpdateRectangleSettings();
        }

        void pictureBoxImage_Paint(object sender, PaintEventArgs e)
        {
            if (pictureBoxImage.Image == null) return;
            Font ft = new Font("宋体", 12.0f,FontStyle.Bold);
            SolidBrush b1 = new SolidBrush(Color.FromArgb(180, 255, 255, 255));
            SolidBrush b2 = new SolidBrush(Color.Red);
            SolidBrush b3 = new SolidBrush(Color.Blue);
            SolidBrush b4 = new SolidBrush(Color.Magenta);
            Pen pen0 = new Pen(Color.Orange, 4.0f);
            Pen pen1 = new Pen(Color.Blue, 1.0f);
            Pen pen2 = new Pen(Color.Red, 3.0f);
            Pen pen3 = new Pen(Color.Blue, 2.0f);
            Pen pen5 = new Pen(Color.Magenta, 2.0f);
            Pen pen6 = new Pen(Color.Magenta, 1.0f);
            // The hit lists are rebuilt on every paint, so the mouse handlers always test against
            // the labels as last drawn.
            imageTypeRegions.Clear();
            imageTypeLinkRegions.Clear();
            Graphics g = e.Graphics;
            // When a region is focused, the lines, classification regions and their text are drawn
            // in gray. Only the focused region's overlays keep their colours.
            if (focusedIndex >= 0)
            {
                //聚焦一个区域时只显示该区域的填涂设置
                pen2.Color = Color.Gray;
                pen5.Color = Color.Gray;
                pen6.Color = Color.Gray;
                b4.Color = Color.Gray;
            }
            foreach (LineF line in horizontalLines)
            {
                g.DrawLine(pen2, line.X1, line.Y1, line.X2, line.Y2);
            }
            foreach (LineF line in verticalLines)
            {
                g.DrawLine(pen2, line.X1, line.Y1, line.X2, line.Y2);
            }
            if (focusedIndex >= 0)
            {
                RectangleF rect = splittedRegions[focusedIndex];
                g.DrawRectangle(pen0, rect.X, rect.Y, rect.Width, rect.Height);
            }
            // Index i is used for splittedRegions and rectangleSettings alike, so the two lists
            // must stay the same length and order.
            for (int i = 0; i < splittedRegions.Count; i++)
            {
                if (i == focusedIndex || focusedIndex < 0)
                {
                    b2.Color = Color.Red;
                    b3.Color = Color.Blue;
                    pen1.Color = Color.Blue;
                    pen3.Color = Color.Blue;
                }
                else
                {
                    b2.Color = Color.Gray;
                    b3.Color = Color.Gray;
                    pen1.Color = Color.Gray;
                    pen3.Color = Color.Gray;
                }
                RectangleSetting rs = rectangleSettings[i];
                if (rs.Type == 6 && rs.Args.Length > 0)
                {
                    ExtractScoreSettingF sets = rs.extractScoreSetting;
                    foreach (RectangleF rect in sets.Rects)
                    {
                        g.DrawRectangle(pen3, rect.X, rect.Y, rect.Width, rect.Height);
                    }
                    // Each strike-score unit is drawn as a box with a caption centred over it. The
                    // caption colour and text come from the matching attachment's Tip, split on
                    // ','. Number-type units show their score instead of the text. The font grows
                    // with the zoom factor.
                    if (sets.StrikeScoreUnits.Count > 0)
                    {
                        SolidBrush sb = new SolidBrush(Color.Red);
                        Font font = new Font(this.Font.Name, this.Font.Size * scalerValues[currentScalerIndex]);
                        List<RectangleF> rs1 = sets.StrikeScoreRegions;
                        for (int n = 0; n < sets.StrikeScoreUnits.Count; n++)
                        {
                            StrikeScoreUnit unit = sets.StrikeScoreUnits[n];
                            RectangleF r1 = rs1[n];
                            EnumAttachment attachment = enumAttachments.Find(a => a.Code == unit.Type);
                            string[] tips1 =attachment.Tip.Split(',');
                            sb.Color = focusedIndex >= 0 && i != focusedIndex ? Color.Gray : Color.FromName(tips1[1]);
                            string txt = unit.Type == enumStrikeUnitType.Number.GetHashCode() ? unit.Score.ToString() : tips1[0];
                            g.DrawRectangle(pen1, r1.X, r1.Y, r1.Width, r1.Height);
                            SizeF textSize = g.MeasureString(txt, font);
                            float x = r1.X + (r1.Width - textSize.Width) / 2.0f;
                            float y = r1.Y - textSize.Height - 2;
                            // When a caption would go above the top edge, it is drawn below the
                            // box. Example: a box at Y 10 with 16-px-high text gives y = -8, so
                            // the caption moves to Bottom + 2.
                            if (y <= 0) y = r1.Bottom + 2;
                            g.DrawString(txt, font, sb, x, y);
                        }
                        font.Dispose();
                        sb.Dispose();
                    }
                }
                if (rs.Type == 1)
                {
                    // Objective settings are matched to this region by comparing their TH, after
                    // SortObjectiveThstring, with the region's TH.
                    List<ObjectiveItemSettingF> objectiveSettings1 = objectiveSettings.FindAll(setting => SortObjectiveThstring(setting.TH) == rs.TH);
                    foreach (ObjectiveItemSettingF setting in objectiveSettings1)
                    {
                        // Explicit cell rectangles take priority. Otherwise a Type 0 setting is
                        // drawn as a computed grid, and any other type draws its HWABCDBlocks.
                        if (setting.ItemCellMatrix.Count > 0)
                        {
                            foreach (ObjectiveItemCellsF cells in setting.ItemCellMatrix)
                            {
                                foreach (RectangleF rect in cells.Regions)
                                {
                                    g.DrawRectangle(pen1, rect.X, rect.Y, rect.Width, rect.Height);
                                }
                            }
                        }
                        else if (setting.Type == 0)
                        {
                            // With RepeatDirection 0, items step across columns and choices step
                            // down rows. Otherwise the two are swapped. Example: Left 100,
                            // CellWidth 20 and CellHSpace 5 put item 2 at x 150.
                            if (setting.RepeatDirection == 0)
                            {
                                for (int x = 0; x < setting.ItemCount; x++)
                                {
                                    for (int y = 0; y < setting.ChoiceCount; y++)
                                    {
                                        float x1 = setting.Left + x * setting.CellWidth + x * setting.CellHSpace;
                                        float y1 = setting.Top + y * setting.CellHeight + y * setting.CellVSpace;
                                        g.DrawRectangle(pen1, x1, y1, setting.CellWidth, setting.CellHeight);
                                    }
                                }
                            }
                            else
                            {
                                for (int y = 0; y < setting.ChoiceCount; y++)
                                {
                                    for (int x = 0; x < setting.ItemCount; x++)
                                    {
                                        float x1 = setting.Left + y * setting.CellWidth + y * setting.CellHSpace;
                                        float y1 = setting.Top + x * setting.CellHeight + x * setting.CellVSpace;
                                        g.DrawRectangle(pen1, x1, y1, setting.CellWidth, setting.CellHeight);
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (RectangleF rect in setting.HWABCDBlocks)
                            {
                                g.DrawRectangle(pen1, rect.X, rect.Y, rect.Width, rect.Height);
                            }
                        }
                    }
                }
                //绘制图像类型
                string tip = CreateImageTypeTip(i);
                // The label holds the image-type tip followed by one row per link text.
                // CreateImageTypeRegion sizes the box and picks the font size to fit that text.
                List<string> linkTexts = CreateLinkText(i);
                string txt1 = linkTexts.Count == 0 ? tip : tip + "\r\n" + string.Join("\r\n", linkTexts.ToArray());
                float textSize1;
                RectangleF rect0;
                CreateImageTypeRegion(i, ft, out textSize1, out rect0, txt1);
                g.FillRectangle(b1, rect0.X, rect0.Y, rect0.Width, rect0.Height);
                Font ft1 = new Font(ft.Name, textSize1, ft.Style);
                g.DrawString(tip, ft1, b2, rect0.X + 2, rect0.Y + 2);
                Size tsize = Utils.CalculateTextSize(tip, ft1);
                float dy = rect0.Y + tsize.Height;
                if (linkTexts.Count > 0)
                {
                    g.DrawLine(pen1, rect0.X, dy, rect0.Right, dy);
                    foreach (string item in linkTexts)
                    {
                        tsize = Utils.CalculateTextSize(item, ft1);
                        // Each link row is saved with its region index, inset 2 px, so a later
                        // click on the row can focus that region.
                        ImageTypeLinkRegion linkRegion = new ImageTypeLinkRegion { 
                            Text = item, 
                            Index = i, 
                            X = rect0.X + 2.0f, 
                            Y = dy + 2.0f, 
                            Width = rect0.Width - 4.0f, 
                            Height = tsize.Height - 4 
                        };
                        imageTypeLinkRegions.Add(linkRegion);
                        g.DrawString(item, ft1, b3, linkRegion.X, linkRegion.Y);
                        dy += tsize.Height;
                        g.DrawLine(pen1, rect0.X, dy, rect0.Right, dy);
                    }
                }
                ft1.Dispose();
                g.DrawRectangle(pen1, rect0.X, rect0.Y, rect0.Width, rect0.Height);
                // Added in the same order as the regions, which keeps imageTypeRegions indexes
                // equal to region indexes.
                imageTypeRegions.Add(rect0);
            }
            //绘制分类区域
            int idx = 1;
            // Classification regions are numbered from 1 in list order, and each caption is drawn
            // just above its rectangle.
            foreach (ClassfyRegionSettingF classfy in classfySettings)
            {
                string tip1 = Utils.HandleTH(classfy.TH);
                Size tsize = Utils.CalculateTextSize(tip1, ft);
                g.DrawRectangle(pen5, classfy.X, classfy.Y, classfy.Width, classfy.Height);
                g.DrawString(string.Format("分类区域{0}:{1}", idx++, tip1), ft, b4, classfy.X, classfy.Y - tsize.Height);
                // FillDirection 1 lays the fill cells out left to right. Any other value lays them
                // out top to bottom, with FillSpace between cells. Example: FillX 50, FillWidth 10
                // and FillSpace 4 give cells at x 50, 64 and 78.
                if (classfy.FillDirection == 1)
                {
                    float x = classfy.FillX;
                    for (int i = 0; i < classfy.FillCount; i++)
                    {
                        g.DrawRectangle(pen6, x, classfy.FillY, classfy.FillWidth, classfy.FillHeight);
                        x += classfy.FillWidth + classfy.FillSpace;
                    }
                }
                else
                {
                    float y = classfy.FillY;
                    for (int i = 0; i < classfy.FillCount; i++)
                    {
                        g.DrawRectangle(pen6, classfy.FillX, y, classfy.FillWidth, classfy.FillHeight);
                        y += classfy.FillHeight + classfy.FillSpace;
                    }
                }
            }
            b1.Dispose();
            b2.Dispose();
            b4.Dispose();
            pen0.Dispose();
            pen1.Dispose();
            pen2.Dispose();
            pen6.Dispose();
            pen5.Dispose();
            pen3.Dispose();
            ft.Dispose();
        }

        void pictureBoxImage_MouseEnter(object sender, EventArgs e)
        {
            // The cross cursor is shown over the image and the arrow cursor outside it. The move
            // handler switches to the resize or hand cursors as needed.
            pictureBoxImage.Cursor = Cursors.Cross;
        }

        void pictureBoxImage_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxImage.Cursor = Cursors.Arrow;
        }

        void panelStatus_Paint(object sender, PaintEventArgs e)
        {
            Color b = Color.FromArgb(0, 168, 252);
            Panel p = sender as Panel;
            int w = p.Width - 1;
            int h = p.Height - 1;
            // The handler can serve several panels, and only the panel named panelStatus gets its
            // 1-px top border line.
            switch (p.Name)
            {
                case "panelStatus":
                    e.Graphics.DrawLine(new Pen(b, 1.0f), 0, 0, w, 0);
                    break;
            }
        }

        #endregion
    }
}
