/*
 * Splits a scanned answer-sheet image into rectangular cutting regions from lists of detected
 * horizontal and vertical lines, checks the settings attached to those regions, and posts
 * everything as JSON to the server. It also handles the toolbar buttons for saving, clearing,
 * previewing, automatic cutting and classification settings. LinesToRectangles builds the
 * top-level grid and CalculateNestedRegions recursively subdivides each cell inside the shared
 * splittedRegions list. RepairLines snaps line ends onto the image edges. Lines, region rectangles
 * and classification settings are held at the displayed zoom, scalerValues[currentScalerIndex], so
 * Save first rescales them to the pixels of backupImage, and the save handler restores the
 * displayed zoom if saving stops.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MyOA.URIResource;
using telteTra;

namespace selreTia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Recursively replaces a region with the grid of cells cut by the lines inside it. Columns
        /// come from vertical lines that run from top to bottom (within 2 px) and lie strictly
        /// inside the left and right edges. Within each column, rows come from horizontal lines
        /// whose ends lie within 2 px of that column's edges. Example: for (0,0,100,50), with a
        /// vertical line at x=40 and a horizontal line from x=0 to 40 at y=20, the cells are
        /// (0,0,40,20), (0,20,40,30) and (40,0,60,50).
        /// </summary>
        private void CalculateNestedRegions(RectangleF surroundedRectangle)
        {
            // 如果最简单的情况
            if (!HasHorizontalLines(surroundedRectangle) && !HasVerticalLines(surroundedRectangle))
            {
                // 如果当前区域不在集合中，则将其添加，以防止重复添加
                if (!splittedRegions.Contains(surroundedRectangle))
                {
                    // A leaf region is added only once, even when several recursive paths reach
                    // it.
                    splittedRegions.Add(surroundedRectangle);
                }
            }
            // 如果当前区域包含横向线或者竖向线，说明需要进一步细分，要先将这个区域划出来，
            // 然后在这个区域里面进行搜索，将其细分成若干区域
            else
            {
                // 存储当前区域以及下属区域的列表
                List<RectangleF> lsNested = new List<RectangleF>();
                // 遍历竖向线，找出在当前区域上下边沿之间的线条
                int i = 0, j = 0;
                // fsv keeps the order of verticalLines, so the columns run left to right only if
                // that list is ordered by X.
                List<float> fsv = new List<float>();    // 存储下属区域X轴坐标
                // 纵向
                List<List<float>> fsh = new List<List<float>>();  // 存储下属区域Y轴坐标
                for (i = 0; i < verticalLines.Count; i++)
                {
                    LineF line = verticalLines[i];
                    // 取出属于当前区域范围中的竖线
                    if (Math.Abs(line.Y1 - surroundedRectangle.Top) <= 2f &&
                        Math.Abs(line.Y2 - surroundedRectangle.Bottom) <= 2f &&
                        line.X1 > surroundedRectangle.Left && line.X2 < surroundedRectangle.Right)
                    {
                        // 存储下属区域X轴坐标
                        fsv.Add(line.X1);
                    }
                }
                // Adding the rectangle's own left and right edges turns n interior cuts into n+1
                // columns.
                fsv.Insert(0, surroundedRectangle.Left);
                fsv.Add(surroundedRectangle.Right);
                // 遍历每个下属区域的横坐标
                for (i = 0; i < fsv.Count - 1; i++)
                {
                    float left = fsv[i];
                    float right = fsv[i + 1];
                    List<float> fs = new List<float>();
                    // The loop starts at 1 and stops before the last entry, so the first and last
                    // horizontal lines never become row cuts here.
                    for (j = 1; j < horizontalLines.Count - 1; j++)
                    {
                        LineF line = horizontalLines[j];
                        // 如果横线的坐标信息符合下属区域的范围则将此横线视为当前下属区域的横线
                        // 拍照进来的图像存在误差，因此允许一定的偏差
                        if (Math.Abs(line.X1 - left) <= 2f && Math.Abs(line.X2 - right) <= 2f &&
                            line.Y1 > surroundedRectangle.Top && line.Y2 < surroundedRectangle.Bottom)
                        {
                            // 存储下属区域Y轴坐标
                            fs.Add(line.Y1);
                        }
                    }
                    // The column's top and bottom are the outer row bounds, so a column with no
                    // matching lines yields one full-height cell.
                    fs.Insert(0, surroundedRectangle.Top);
                    fs.Add(surroundedRectangle.Bottom);
                    fsh.Add(fs);
                }

                // 遍历fsh，生成相应的RectangeF，从左到右存储之
                for (i = 0; i < fsv.Count - 1; i++)
                {
                    float left = fsv[i];
                    float right = fsv[i + 1];
                    List<float> fh = fsh[i];
                    for (j = 0; j < fh.Count - 1; j++)
                    {
                        float top = fh[j];
                        float bottom = fh[j + 1];
                        // Cells are appended column by column and top to bottom within a column,
                        // matching the order of fsv and fs.
                        lsNested.Add(new RectangleF(left, top, right - left, bottom - top));
                    }
                }

                if (lsNested.Count > 0)
                {
                    // 移除已经找到下属区域的区域，将内部区域添加到集合中
                    int index = splittedRegions.FindIndex(r => r.Equals(surroundedRectangle));
                    // Precondition: surroundedRectangle must already be in splittedRegions.
                    // Otherwise FindIndex returns -1 and InsertRange throws
                    // ArgumentOutOfRangeException. The children take the parent's position, so the
                    // list order stays left to right.
                    splittedRegions.Remove(surroundedRectangle);
                    splittedRegions.InsertRange(index, lsNested);

                    // 递归筛选下属区域，以便进一步识别细分区域
                    foreach (RectangleF rect in lsNested)
                    {
                        // Each child is processed again, so lines nested deeper inside it
                        // subdivide it further.
                        CalculateNestedRegions(rect);
                    }
                }
            }
        }
        
        /// <summary>
        /// Rebuilds splittedRegions from the lines. The paper bounds run from the origin to one
        /// past the largest line end. Top-level columns are the gaps between consecutive vertical
        /// lines that span the whole paper height. No edges are added here, so the outer border
        /// lines themselves must be in verticalLines. With fewer than two spanning lines, no cells
        /// are produced and splittedRegions ends up empty.
        /// </summary>
        private void LinesToRectangles()
        {
            // 找到1横线的最右侧的x坐标
            float lastHorizontalColumnX = horizontalLines.Count == 0 ? 0 :
                horizontalLines.ConvertAll<float>(l => l.X2).Max() + 1;
            // 找到1竖线的最下侧的y坐标
            float lastVerticalRowY = verticalLines.Count == 0 ? 0 :
                verticalLines.ConvertAll<float>(l => l.Y2).Max() + 1;
            // 得到整个答卷的范围
            RectangleF regionPaper = new RectangleF(0, 0, lastHorizontalColumnX, lastVerticalRowY);

            // 存储当前区域以及下属区域的列表
            List<RectangleF> lsNested = new List<RectangleF>();
            // 遍历竖向线，找出在当前区域上下边沿之间的线条
            int i = 0, j = 0;
            List<float> fsv = new List<float>();    // 存储下属区域X轴坐标
            // 纵向
            List<List<float>> fsh = new List<List<float>>();  // 存储下属区域Y轴坐标
            for (i = 0; i < verticalLines.Count; i++)
            {
                // A line ending at the largest Y2 is 1 short of regionPaper.Bottom, which is still
                // inside the 2 px tolerance.
                LineF line = verticalLines[i];
                // 取出贯穿整个答卷上下边沿的竖线
                if (Math.Abs(line.Y1 - regionPaper.Top) <= 2f &&
                    Math.Abs(line.Y2 - regionPaper.Bottom) <= 2f)
                {
                    // 存储下属区域X轴坐标
                    fsv.Add(line.X1);
                }
            }
            // 遍历每个下属区域的横坐标
            for (i = 0; i < fsv.Count - 1; i++)
            {
                float left = fsv[i];
                float right = fsv[i + 1];
                List<float> fs = new List<float>();
                for (j = 1; j < horizontalLines.Count - 1; j++)
                {
                    LineF line = horizontalLines[j];
                    // 如果横线的坐标信息符合下属区域的范围则将此横线视为当前下属区域的横线
                    // 拍照进来的图像存在误差，因此允许一定的偏差
                    if (Math.Abs(line.X1 - left) <= 2f && Math.Abs(line.X2 - right) <= 2f &&
                        line.Y1 > regionPaper.Top && line.Y2 < regionPaper.Bottom)
                    {
                        // 存储下属区域Y轴坐标
                        fs.Add(line.Y1);
                    }
                }
                // Rows run from 0 to Height-1, which is the largest Y2 among the vertical lines,
                // rather than to the rectangle's Bottom as in CalculateNestedRegions.
                fs.Insert(0, 0);
                fs.Add(regionPaper.Height - 1);
                fsh.Add(fs);
            }

            // 遍历fsh，生成相应的RectangeF，从左到右存储之
            for (i = 0; i < fsv.Count - 1; i++)
            {
                float left = fsv[i];
                float right = fsv[i + 1];
                List<float> fh = fsh[i];
                for (j = 0; j < fh.Count - 1; j++)
                {
                    float top = fh[j];
                    float bottom = fh[j + 1];
                    lsNested.Add(new RectangleF(left, top, right - left, bottom - top));
                }
            }

            // The top-level cells must be in splittedRegions before the recursion, because
            // CalculateNestedRegions locates each cell in the list to replace it.
            splittedRegions.Clear();
            splittedRegions.AddRange(lsNested);

            foreach (RectangleF rect in lsNested)
            {
                CalculateNestedRegions(rect);
            }
        }
        
        /// <summary>
        /// Snaps line coordinates onto the last pixel column and row of a width × height image. Any
        /// X equal to the largest horizontal X2, or at or past width-1, becomes width-1. The same
        /// rule applies to Y with the largest vertical Y2 and height-1. Example: with width 800 and
        /// a largest X2 of 790, ends at 790 and at 805 both become 799. Both maxima are taken
        /// before any change, so the vertical pass compares against the values from before the
        /// repair.
        /// </summary>
        private void RepairLines(int width, int height)
        {
            // 找到1横线的最右侧的x坐标
            float lastHorizontalColumnX = horizontalLines.Count == 0 ? 0 :
                horizontalLines.ConvertAll<float>(l => l.X2).Max();
            // 找到1竖线的最下侧的y坐标
            float lastVerticalRowY = verticalLines.Count == 0 ? 0 :
                verticalLines.ConvertAll<float>(l => l.Y2).Max();

            // 假设要修正的区域宽度为Width，则将1横线的x坐标等于Width-1的x修正为Width-1
            foreach (LineF l in horizontalLines)
            {
                // The assignments change the LineF objects inside the lists, so the repair is seen
                // by every later use of horizontalLines and verticalLines.
                if (l.X1 == lastHorizontalColumnX || l.X1 >= width - 1)
                {
                    l.X1 = width - 1;
                }
                if (l.X2 == lastHorizontalColumnX || l.X2 >= width - 1)
                {
                    l.X2 = width - 1;
                }
                if (l.Y1 == lastVerticalRowY || l.Y1 >= height - 1)
                {
                    l.Y1 = height - 1;
                }
                if (l.Y2 == lastVerticalRowY || l.Y2 >= height - 1)
                {
                    l.Y2 = height - 1;
                }
            }
            // Vertical lines get the same four checks with the same pre-repair maxima, so both
            // kinds of line end on the same edge.
            foreach (LineF l in verticalLines)
            {
                if (l.X1 == lastHorizontalColumnX || l.X1 >= width - 1)
                {
                    l.X1 = width - 1;
                }
                if (l.X2 == lastHorizontalColumnX || l.X2 >= width - 1)
                {
                    l.X2 = width - 1;
                }
                if (l.Y1 == lastVerticalRowY || l.Y1 >= height - 1)
                {
                    l.Y1 = height - 1;
                }
                if (l.Y2 == lastVerticalRowY || l.Y2 >= height - 1)
                {
                    l.Y2 = height - 1;
                }
            }
        }

        /// <summary>
        /// Closes the image-type popup, asks for confirmation and calls Save. An empty result
        /// closes the form.
        /// </summary>
        private void pictureBoxSave_Click(object sender, EventArgs e)
        {
            if (imageTypeForm != null)
            {
                imageTypeForm.Close();
                imageTypeForm = null;
            }

            DialogResult r = Utils.ShowQuestion("确定保存吗？");
            if (r == DialogResult.Cancel)
                return;

            // "Cancel" means the user declined one of Save's follow-up questions, so no message is
            // shown for it. Any other non-empty text is an error message.
            String msg = Save();
            if (msg.Length > 0)
            {
                if (!msg.Equals("Cancel"))
                    Utils.ShowMessage(msg);

                // Save has rescaled everything to the original image pixels, so the displayed zoom
                // is applied again and the lines are snapped to the picture box size.
                Scaling(scalerValues[currentScalerIndex]);
                RepairLines(pictureBoxImage.Width, pictureBoxImage.Height);
                UpdateRectangleSettings();
            }
            else
                this.Close();
        }
        /// <summary>
        /// Returns an empty string on success, "Cancel" when the user declines a question, or an
        /// error message. Every early return closes the progress window first. Checks run in this
        /// order: question numbers present, one type per question number in settings and in
        /// regions, single-cut objective groups, unique question numbers, removed regions that have
        /// teachers, full coverage of paperItems, objective bubble parameters, score boxes,
        /// strike-line parameters. Only then is the data serialized and posted.
        /// </summary>
        private string Save()
        {
            // Scaling by the reciprocal undoes the displayed zoom: a zoom of 0.5 gives a ratio of
            // 2, so the coordinates return to backupImage pixels.
            float ratio = 1 / scalerValues[currentScalerIndex];
            Scaling(ratio);

            byte[] content = backupImage;
            
            Image image = OMRUtils.BufferToImage(content);

            // The lines are snapped against the full-size image, not the picture box, because the
            // rescaling may leave them a pixel short of the edges.
            RepairLines(image.Width, image.Height);
            UpdateRectangleSettings();

            FormMessage frmMsg = new FormMessage();
            frmMsg.showMessage("正在保存切割参数 ...");

            if(true)
            {
                foreach (var setting in rectangleSettings)
                {
                    // Region types 1, 2 and 6 cannot be saved without a question number. The first
                    // such setting found stops the save.
                    if (setting.Type == 1 && setting.TH.Length == 0)
                    {
                        frmMsg.Close();
                        return "请设置客观题题号";
                    }
                    else if (setting.Type == 2 && setting.TH.Length == 0)
                    {
                        frmMsg.Close();
                        return "请设置主观题(在线评阅)题号";
                    }
                    else if (setting.Type == 6 && setting.TH.Length == 0)
                    {
                        frmMsg.Close();
                        return "请设置主观题(评分识别)题号";
                    }
                }
                foreach (var setting in rectangleSettings)
                {
                    // Slice_Answer is turned into Slice_QG before the grouping checks, so regions
                    // using either type count as one type.
                    if (setting.Type == (int)PaperCutType.Slice_Answer)
                        setting.Type = (int)PaperCutType.Slice_QG;
                }

                // 检查试题号的题目
                Dictionary<string, List<int>> thtype = new Dictionary<string, List<int>>();
                // Maps each non-empty question number to its distinct region types. Entries with a
                // blank question number are skipped.
                foreach (var setting in rectangleSettings)
                {
                    if (setting.TH.Length == 0)
                        continue;

                    if (!thtype.ContainsKey(setting.TH))
                    {
                        thtype.Add(setting.TH, new List<int>());
                    }
                    if (!thtype[setting.TH].Contains(setting.Type))
                    {
                        thtype[setting.TH].Add(setting.Type);
                    }
                }
                // 不允许出现同一试题号对应多种类型的区域
                foreach(var item in thtype)
                {
                    // One question number may belong to only one region type. For example, a "5"
                    // used by both type 1 and type 2 is rejected.
                    if (item.Value.Count > 1)
                    {
                        frmMsg.Close();
                        return string.Format("您设置的{0}题图像类型不只一个，请重新设置", item.Key);
                    }
                }

                List<Region> regions = CalculateRegions();
                // regions是要保存的数据，会传递给服务端
                // 检查每一个题的是否有不同类型的区域
                Dictionary<string, List<int>> regionthtype = new Dictionary<string, List<int>>();
                foreach (Region track in regions)
                {
                    if (track.TH.Length == 0)
                        continue;

                    if (!regionthtype.ContainsKey(track.TH))
                    {
                        regionthtype.Add(track.TH, new List<int>());
                    }
                    if (!regionthtype[track.TH].Contains(track.Type))
                    {
                        regionthtype[track.TH].Add(track.Type);
                    }

                    // A type 1 (objective) group must be a single cut. A region with two or more
                    // rectangles stops the save with its type name, question number and count.
                    if (track.Type == 1 && track.Rects.Count > 1)   // 题组
                    {
                        List<ImageTypeInfo> lst = ImageTypeInfo.GetList();
                        ImageTypeInfo info = lst.Find(t => t.Type == track.Type);

                        frmMsg.Close();
                        return string.Format("您设置的图像类型为 {0}，题组为 {1}，切块数量为{2}，单个题组的切块数量不能超过1个，请重新设置",
                            info.Name, track.TH, track.Rects.Count);
                    }
                }
                // 不允许出现同一试题号对应多种类型的区域
                foreach (var item in regionthtype)
                {
                    if (item.Value.Count > 1)
                    {
                        frmMsg.Close();
                        return string.Format("您设置的{0}题图像类型不只一个，请重新设置", item.Key);
                    }
                }

                // 按试题号排序
                regions.Sort((r1, r2) => {
                    // Sorting uses the first question number of a ';' list: "3;4;5" sorts as "3".
                    // The key is its position in paperItems, so an unmatched number gets -1 and
                    // sorts first.
                    string th1 = r1.TH.IndexOf(';') > 0 ? r1.TH.Split(new char[] { ';' })[0] : r1.TH;
                    string th2 = r2.TH.IndexOf(';') > 0 ? r2.TH.Split(new char[] { ';' })[0] : r2.TH;

                    // 排序要根据题号的排序进行
                    int i1 = paperItems.FindIndex(i => i.TH == th1);
                    int i2 = paperItems.FindIndex(i => i.TH == th2);

                    return i1.CompareTo(i2);
                });
                string thstring = string.Empty;
                // On failure, VerifyTH reports through thstring the question number that appears
                // in two cutting regions.
                bool ret = VerifyTH(regions, ref thstring);
                if (!ret)
                {
                    frmMsg.Close();
                    return string.Format("题号设置有错误，两个切割区域都存在题号 {0}", thstring);
                }

                // 如果存在已经拖放的小题，替换regions的Rects
                foreach (var region in regions)
                {
                    // modifiedRegions maps a question number to a new order of rectangle indices.
                    // It is applied only when its length equals the number of rectangles. Example:
                    // [2,0,1] turns rectangles r0,r1,r2 into r2,r0,r1.
                    if (modifiedRegions.ContainsKey(region.TH) &&
                        modifiedRegions[region.TH].Count == region.Rects.Count)
                    {
                        // 替换
                        List<Rectangle> rs = new List<Rectangle>();
                        foreach (var rectIndex in modifiedRegions[region.TH])
                        {
                            rs.Add(region.Rects[rectIndex]);
                        }
                        region.Rects = rs;
                    }
                }

                // 检查已移除的切割区域中是否已放置了阅卷教师
                List<Region> removedRegions = regionSettings.FindAll(rg =>
                {
                    // A previously saved region counts as removed when no new region has the same
                    // question number and type.
                    Region found = regions.Find(
                        r => r.TH == rg.TH &&
                        r.Type == rg.Type
                        );
                    return found == null;
                });
                // Only removed regions that already have marking teachers assigned are kept. The
                // same list later supplies lostTH.
                removedRegions = removedRegions.FindAll(rg => rg.YJTeacher.Count > 0);
                if (removedRegions.Count > 0)
                {
                    frmMsg.Close();
                    removedRegions.Sort((r1, r2) =>
                    {
                        string th1 = r1.TH.IndexOf(';') > 0 ? r1.TH.Split(new char[] { ';' })[0] : r1.TH;
                        string th2 = r2.TH.IndexOf(';') > 0 ? r2.TH.Split(new char[] { ';' })[0] : r2.TH;

                        // 排序要根据题号的排序进行
                        int i1 = paperItems.FindIndex(i => i.TH == th1);
                        int i2 = paperItems.FindIndex(i => i.TH == th2);

                        return i1.CompareTo(i2);
                    });
                    List<string> removedTH = removedRegions.ConvertAll<string>(rg => rg.TH);
                    // One removed question number is shown as it is. Several are shown as a JSON
                    // array, sorted by paperItems order.
                    string th = removedTH.Count == 1 ? removedTH[0] :
                        removedTH.ConvertToJsonData().ToJson();
                    string tip = "题号为 " + th + " 的阅卷区域已添加了阅卷教师，现已移除，是否继续保存？";
                    DialogResult dr = Utils.ShowQuestion(tip);
                    if (dr == DialogResult.Cancel)
                    {
                        return "Cancel";
                    }
                }

                //---检查paperItems的客观题和主观题是否都已在切割区域中设置---//
                List<string> ths1 = paperItems.FindAll(it => it.IsObjective == 1).ConvertAll<string>(o => o.TH);
                // ths1 and ths2 are the objective and subjective question numbers from paperItems.
                // ths3 and ths4 collect the numbers that the regions actually cover.
                List<string> ths2 = paperItems.FindAll(it => it.IsObjective == 0).ConvertAll<string>(o => o.TH);
                List<string> ths3 = new List<string>();
                List<string> ths4 = new List<string>();
                foreach (var item in regions)
                {
                    // A region's question number may list several numbers separated by ';'. Empty
                    // pieces are dropped.
                    string[] someTH = item.TH.Split(new char[] { ';' },
                        StringSplitOptions.RemoveEmptyEntries);
                    // Only Objective_Choice regions count toward objective coverage.
                    if (item.Type == (int)PaperCutType.Objective_Choice && item.TH.Length > 0)
                    {
                        foreach (var s in someTH)
                        {
                            if (!ths3.Contains(s))
                            {
                                ths3.Add(s);
                            }
                        }  
                    }
                    // Every region that is not type 1 counts toward subjective coverage.
                    if(item.Type != 1 && item.TH.Length > 0)
                    {
                        foreach (var s in someTH)
                        {
                            if (!ths4.Contains(s))
                            {
                                ths4.Add(s);
                            }
                        }
                    }
                }
                // Except also removes duplicates, so each missing question number is listed once.
                List<string> diff1 = ths1.Except(ths3).ToList();
                if (diff1.Count > 0)
                {
                    frmMsg.Close();
                    return string.Format("客观题题号 {0} 未完成设置", string.Join(",", diff1.ToArray()));
                }
                List<string> diff2 = ths2.Except(ths4).ToList();
                if (diff2.Count > 0)
                {
                    frmMsg.Close();
                    return string.Format("主观题题号 {0} 未完成设置", string.Join(",", diff2.ToArray()));
                }
                //---------------重新生成客观题区域及其涂点参数----------------//
                bool objectiveTip = false;
                // idx is the position of an objective rectangle in newRects. It becomes the IDX of
                // that rectangle's bubble settings.
                int idx = 0;
                List<RectangleF> newRects = new List<RectangleF>();
                List<ObjectiveItemSettingF> newSettings = new List<ObjectiveItemSettingF>();
                // splittedRegions and rectangleSettings are read by the same index, so they must
                // stay parallel and rectangleSettings must be at least as long.
                for(int i = 0; i < splittedRegions.Count; i++)
                {
                    RectangleF rectangle = splittedRegions[i];
                    RectangleSetting s_ = rectangleSettings[i];
                    // Only type 1 (objective) rectangles are rebuilt here. The others were already
                    // serialized through regions.
                    if (s_.Type != 1)
                        continue;
                    // 这个区域是否存在客观题涂点参数
                    List<ObjectiveItemSettingF> singleSettings = objectiveSettings.FindAll(
                        setting => SortObjectiveThstring(setting.TH) == s_.TH);
                    // Bubble settings are matched to the rectangle by question number after
                    // SortObjectiveThstring normalizes the setting's value.
                    if (singleSettings.Count > 0)
                    {
                        //客观题试题数如果与涂点识别参数中的设置不一致则需要提醒
                        int countInRect = s_.TH.Split(';').Length;
                        // The counts must agree. For "1;2;3;4;5" the rectangle count is 5, so
                        // settings with ItemCount 3 and 2 pass. Split(';') keeps empty pieces, so
                        // a trailing ';' adds one to the rectangle count.
                        int countInParams = singleSettings.Sum(item => item.ItemCount);
                        if (countInRect != countInParams)
                        {
                            frmMsg.Close();
                            string tip = string.Format(
                                "题号为 {0} 的客观题区域的试题数为 {1}，但是客观题涂点识别参数中设置的试题数为 {2}，二者不一致",
                                s_.TH, countInRect, countInParams);
                            return tip;
                        }
                    }
                    else
                    {
                        // The question about missing bubble settings is asked once per save. After
                        // the user agrees, later rectangles without settings are accepted
                        // silently.
                        if (!objectiveTip)
                        {
                            frmMsg.Close();

                            string tip = "题号为 " + s_.TH + " 的客观题区域的客观题涂点识别参数未设置，是否继续保存？";
                            DialogResult dr = Utils.ShowQuestion(tip);
                            if (dr == DialogResult.Cancel)
                            {
                                return "Cancel";
                            }
                            objectiveTip = true;
                        }
                    }
                    // The rectangle is kept even when it has no bubble settings, so idx still
                    // counts every objective rectangle.
                    newRects.Add(rectangle);

                    int singleIdx = 0;
                    foreach (ObjectiveItemSettingF setting in singleSettings)
                    {
                        ObjectiveItemSettingF setting_ = new ObjectiveItemSettingF(setting);
                        // Each copy gets the rectangle's index, and the original setting is left
                        // unchanged.
                        setting_.IDX = idx;
                        // Line positions become relative to the rectangle's top-left corner, but
                        // only along axes where a line width or height is set.
                        if (setting_.Line_Width > 0)
                        {
                            setting_.Line_Left = setting_.Line_Left - rectangle.X;
                        }
                        if (setting_.Line_Height > 0)
                        {
                            setting_.Line_Top = setting_.Line_Top - rectangle.Y;
                        }
                        // Only the first setting of a rectangle keeps the question number. The
                        // following ones are sent with an empty one.
                        if (singleIdx > 0)
                            setting_.TH = string.Empty;

                        // 客观题涂点数在设置界面中已经限制，这里是对以前保存的图像设置进行升级
                        if (setting_.Type == (int)ObjectiveItemType.Choice)
                            setting_.ChoiceCount = 4;
                        // Every Choice setting is sent with a ChoiceCount of 4.
                        singleIdx += 1;

                        newSettings.Add(setting_);
                    }
                    idx += 1;
                }

                // 去除客观题的设置项
                regions = regions.FindAll(r => r.Type != 1);

                // The line lists are sorted with CompareHLine and CompareVLine before they are
                // serialized.
                horizontalLines.Sort(CompareHLine);
                verticalLines.Sort(CompareVLine);

                // The warning about missing score parameters is shown once per save. If the user
                // continues, the other score regions are not asked about.
                bool showMarkTip = false;
                List<Region> scoreRegion = regions.FindAll(r => r.Type == 6);   // 分数识别
                foreach (Region track in scoreRegion)
                {
                    // ToRegionF supplies the score boxes, the cut rectangles they belong to, and
                    // Indice, which maps each box to its cut rectangle.
                    RegionF rf = track.ToRegionF();

                    // 这个区域是否存在分数识别参数
                    if (!showMarkTip && rf.ScoreRects.Count == 0)
                    {
                        frmMsg.Close();
                        string tip = "题号为 " + track.TH + " 分数识别区域的分数识别参数未设置，是否继续保存？";
                        DialogResult dr = Utils.ShowQuestion(tip);
                        if (dr == DialogResult.Cancel)
                        {
                            return "Cancel";
                        }
                        showMarkTip = true;
                    }

                    // 检查给分框是否出界
                    for (int i = 0; i < rf.ScoreRects.Count; i++)
                    {
                        RectangleF r1 = rf.ScoreRects[i];
                        // rf.Indice[i] selects the cut rectangle that the i-th score box belongs
                        // to.
                        RectangleF r2 = rf.ParenRects[rf.Indice[i]];

                        // Intersect works on a copy, so r1 stays unchanged for the comparison.
                        RectangleF r = new RectangleF(r1.X, r1.Y, r1.Width, r1.Height);
                        r.Intersect(r2);
                        // A box lies inside its cut rectangle only if the intersection equals the
                        // box. Example: box (10,10,20,10) in cut (0,0,25,50) gives (10,10,15,10),
                        // which is rejected as box 1.
                        if (!r1.Equals(r))
                        {
                            frmMsg.Close();
                            return string.Format("题号为 {0} 分数识别区域的第{1}个给分框与其所属的切割区域有交叉", track.TH, i + 1);
                        }
                    }
                }


                // 检查划线评分的参数是否设置
                RectangleSetting setting2 = rectangleSettings.Find(rs =>
                    rs.extractScoreSetting.Engine == (int)ScoreEngine.StrikeLine &&
                    rs.extractScoreSetting.StrikeScoreUnits.Count == 0);
                // Any rectangle setting using the StrikeLine engine without score units stops the
                // save. Only the first one found is reported.
                if (setting2 != null)
                {
                    frmMsg.Close();
                    return "题号为 " + setting2.TH + " 的评分识别区域的划线分数识别参数未设置！";
                }


                // 分类设置
                SplitClassfySettings(classfySettings);


                // Each collection is sent as a JSON string field of a form post.
                string row = ToLines(horizontalLines).ConvertToJsonData().ToJson();
                string col = ToLines(verticalLines).ConvertToJsonData().ToJson();
                string rectSetting = ToRectangleSettings(rectangleSettings).ConvertToJsonData().ToJson();
                string regionSetting = regions.ConvertToJsonData().ToJson();
                string objectiveRegion = Utils.TransferRegions(newRects).ConvertToJsonData().ToJson();
                string stting = newSettings.ConvertAll(setting => setting.Transfer()).ConvertToJsonData().ToJson();
                string classfySetting = classfySettings.ConvertAll<ClassfyRegionSetting>(classfy => classfy.Transfer()).ConvertToJsonData().ToJson();
                // lostTH lists only the removed regions that had teachers, because of the filter
                // applied earlier.
                string lostTH = removedRegions.ConvertAll<string>(rg => rg.TH).ConvertToJsonData().ToJson();
                // With no more than two lines in each direction, the line data and rectangle
                // settings are sent as empty arrays.
                if (horizontalLines.Count <= 2 && verticalLines.Count <= 2)
                {
                    rectSetting = row = col = "[]";
                }
                // The finally block closes the progress window on every path out of the request,
                // including exceptions from the request or the JSON parsing. Those exceptions
                // still reach the caller.
                try
                {
                    string url = string.Format("{0}/api/PaperCut/PaperCutSave", host);
                    NameValueCollection datas = new NameValueCollection();
                    datas.Add("examguid", examplanGuid);
                    datas.Add("km", km);
                    datas.Add("ru", ru);
                    datas.Add("col", col);
                    datas.Add("row", row);
                    datas.Add("rectSetting", rectSetting);
                    datas.Add("regionSetting", regionSetting);
                    datas.Add("objectiveRegion", objectiveRegion);
                    datas.Add("objectiveSetting", stting);
                    datas.Add("classfySetting", classfySetting);
                    datas.Add("lostTH", lostTH);

                    string result = Utils.SendRequest(url, ticket, datas, "post");
                    JsonData obj = JsonMapper.ToObject(result);
                    // Any status other than "200" ends the save with the server's message. The
                    // in-memory data stays at original scale for the caller to restore.
                    if (obj["status"].ToString() != "200")
                    {
                        return "设置答题卷切割参数发生错误：" + obj["message"].ToString();
                    }
                }
                finally
                {
                    frmMsg.Close();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// After confirmation, discards all cutting work. The lines are recreated and the rectangle
        /// settings updated, and the objective and classification settings are emptied. isModified
        /// is then set.
        /// </summary>
        private void pictureBoxClear_Click(object sender, EventArgs e)
        {
            if (imageTypeForm != null)
            {
                imageTypeForm.Close();
                imageTypeForm = null;
            }

            DialogResult r = Utils.ShowQuestion("确定清除所有切割参数吗？");
            if (r == DialogResult.Cancel)
                return;
            // -1 leaves no region selected, since the old indices no longer refer to the new
            // lines.
            focusedIndex = -1;

            CreateInitialLines();

            UpdateRectangleSettings();

            objectiveRegions.Clear();
            objectiveSettings.Clear();
            classfySettings.Clear();

            pictureBoxImage.Refresh();

            ShowRegionTip();

            isModified = true;
        }

        private void pictureBoxPreview_Click(object sender, EventArgs e)
        {
            if (imageTypeForm != null)
            {
                imageTypeForm.Close();
                imageTypeForm = null;
            }

            // The preview is drawn into an image buffer and shown full screen in a modal window.
            byte[] content = DrawPreviewImage();

            PreviewForm frmPreview = new PreviewForm();
            frmPreview.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            frmPreview.InitialImage = OMRUtils.BufferToImage(content);
            frmPreview.ShowDialog();
        }

        private void pictureBoxAutoCutting_Click(object sender, EventArgs e)
        {
            // Confirmation comes before the popup is closed, so cancelling leaves the popup open.
            DialogResult r = Utils.ShowQuestion("启用智能切割将清除现有的切割参数及其相关的设置，确定执行智能切割吗？");
            if (r == DialogResult.Cancel)
                return;

            if (imageTypeForm != null)
            {
                imageTypeForm.Close();
                imageTypeForm = null;
            }


            // AutoCuttingPaper runs off the UI thread. The callback receives its result on this
            // form.
            AsyncTask.InvokeAsync(() =>
            {
                int res = AutoCuttingPaper();
                return res;
            }, this, (state) =>
            {
                // A negative result means automatic cutting failed, so nothing is reset or
                // redrawn. Classification settings survive, unlike with the clear button.
                if (state >= 0)
                {
                    // 清除客观题的设置
                    focusedIndex = -1;
                    // 不能重新创建线，需要保留水平线

                    objectiveRegions.Clear();
                    objectiveSettings.Clear();
                    ShowRegionTip();

                    pictureBoxImage.Image = OMRUtils.BufferToImage(backupImage);  // the lines are in the sheet's pixels: scale them against it
                    var classfyShown = classfySettings;  // the classification regions are already at the shown scale
                    Scaling(scalerValues[currentScalerIndex]);
                    classfySettings = classfyShown;
                    ShowImage();
                }
            });
        }

        /// <summary>
        /// Opens the classification menu just below the clicked button.
        /// </summary>
        private void pictureBoxClassfy_Click(object sender, EventArgs e)
        {
            if (imageTypeForm != null)
            {
                imageTypeForm.Close();
                imageTypeForm = null;
            }

            PictureBox pb = sender as PictureBox;
            classfyMenu.Show(pb, 0, pb.Height);
            foreach (ToolStripMenuItem item in classfyMenu.Items)
            {
                // Tag -1 tells the menu handlers to act on all classification settings rather than
                // on one index.
                item.Tag = -1;
            }
        }

        /// <summary>
        /// 智能分类设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuSetClassfyParams_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // The Tag is parsed as text. -1 opens the editor for all classification regions, and a
            // non-negative value is an index into classfySettings.
            int idx = int.Parse(item.Tag.ToString());
            if (idx >= 0)
            {
                SetClassfyParams(idx);
            }
            else
            {
                SetClassfyRegion();
            }
        }

        /// <summary>
        /// The dialog works on backupImage, so the settings are converted to original pixels and
        /// back. At a zoom of 0.5, a region at x=100 is sent as 200 and comes back as 100.
        /// </summary>
        private void SetClassfyRegion()
        {
            float ratio = 1 / scalerValues[currentScalerIndex];
            // The conversion builds new objects, and the shown settings are replaced only after
            // OK.
            List<ClassfyRegionSettingF> tmp = classfySettings.ConvertAll<ClassfyRegionSettingF>(setting => setting.Scaling(ratio));

            ClassfyRegionForm frm = new ClassfyRegionForm();
            frm.ClassfySettingString = tmp.ConvertToJsonData().ToJson();
            frm.LSTH = paperItems.ConvertAll<string>(it => it.TH);
            frm.LSTX = paperItems.ConvertAll<string>(it => it.Lx);
            frm.ImageContent = backupImage;
            // Cancelling leaves classfySettings, the display and isModified unchanged.
            if (frm.ShowDialog() == DialogResult.Cancel)
                return;

            tmp = frm.ClassfySettingString.ParseFromJsonData<List<ClassfyRegionSettingF>>();
            // The returned settings are scaled back to the displayed zoom before being stored.
            classfySettings = tmp.ConvertAll<ClassfyRegionSettingF>(setting => setting.Scaling(scalerValues[currentScalerIndex]));
            pictureBoxImage.Refresh();

            ShowRegionTip();

            isModified = true;
        }

        /// <summary>
        /// Edits the parameters of one classification region. The dialog gets the region cropped
        /// out of the full-size image, with the region given in original pixels.
        /// </summary>
        private void SetClassfyParams(int idx)
        {
            float ratio = 1 / scalerValues[currentScalerIndex];
            // Scaling returns a converted setting, and classfySettings[idx] is replaced only after
            // OK.
            ClassfyRegionSettingF setting = classfySettings[idx].Scaling(ratio);
            RectangleF region = setting.Region;

            ClassfyImageForm frm = new ClassfyImageForm();

            frm.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            frm.ParentRegion = region;
            frm.ImageContent = OMRUtils.cutImage(backupImage, region);
            frm.SettingString = setting.ConvertToJsonData().ToJson();
            frm.THS = paperItems.ConvertAll<string>(it => it.TH);
            frm.TXS = paperItems.ConvertAll<string>(it => it.Lx);
            frm.AllowComboTH = false;
            // OK stores the edited setting at the displayed zoom.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                setting = frm.SettingString.ParseFromJsonData<ClassfyRegionSettingF>();
                classfySettings[idx] = setting.Scaling(scalerValues[currentScalerIndex]);
            }
            else
            {
                // Otherwise every classification setting with a FillCount of 0 is removed, not
                // just the one at idx. isModified is set in both cases.
                classfySettings.RemoveAll(s => s.FillCount == 0);
            }
            pictureBoxImage.Refresh();

            ShowRegionTip();

            isModified = true;
        }

        /// <summary>
        /// Does nothing when there are no classification settings. Otherwise it asks first, then
        /// removes the entry at the menu item's Tag index, or all entries when the Tag is -1.
        /// </summary>
        private void menuClearClassfyParams_Click(object sender, EventArgs e)
        {
            if (classfySettings.Count == 0)
                return;

            DialogResult r = Utils.ShowQuestion("确定清除分类设置参数吗？");
            if (r == DialogResult.Cancel)
                return;

            ToolStripMenuItem item = sender as ToolStripMenuItem;
            int idx = int.Parse(item.Tag.ToString());

            if (idx >= 0)
            {
                classfySettings.RemoveAt(idx);
            }
            else
            {
                classfySettings.Clear();
            }

            pictureBoxImage.Refresh();

            ShowRegionTip();

            isModified = true;
        }
    }

}
