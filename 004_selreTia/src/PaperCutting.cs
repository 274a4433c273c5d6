/*
 * Turns a layout of columns of answer-sheet boxes into a grid of cut rectangles over the page
 * image, tags each cell with a question type, and renders JPEG overlays for checking the result.
 * Convert does the core work. It builds full-height vertical cuts from each column's horizontal
 * extent, then adds horizontal cuts around and between the boxes each vertical strip fully
 * contains, passes both line sets to LinesToRectangles to form cells, and classifies each cell by
 * the boxes whose centres fall inside it. The three draw methods each copy the image, paint on the
 * copy and return it as JPEG bytes. debug shows the expected order, calling Convert between the
 * box overlay and the cell and line overlays.
 */
using MyOA.URIResource;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using Param = System.Collections.Generic.Dictionary<string, string>;
using RectangleF = System.Drawing.RectangleF;

namespace selreTia
{
    public class PaperCutting
    {
        /// <summary>
        /// Loads a page image and its JSON box layout from a fixed folder and returns silently if
        /// either file is missing. It then writes three overlays beside them with the suffixes _a
        /// (boxes), _b (labelled cut cells) and _c (boxes plus cut lines).
        /// </summary>
        public static void debug()
        {
            string path = @"D:\jaldedorOMR\模板自动切割";
            string name = "sn_语文_10000000000_00000000000_0001";
            string jpgfile = Path.Combine(path, name + ".jpg");
            string jsonfile = Path.Combine(path, name + ".json");
            if (!File.Exists(jpgfile) || !File.Exists(jsonfile)) return;
            byte[] jpgdata = File.ReadAllBytes(jpgfile);
            string jsondata = File.ReadAllText(jsonfile);
            Image image = OMRUtils.BufferToImage(jpgdata);
            List<RectangleColumn> rectCols = JsonMapper.ParseFromJsonData<List<RectangleColumn>>(jsondata);
            var data = drawRegionImage(image, rectCols);
            string jpg = Path.Combine(path, name + "_a.jpg");
            File.WriteAllBytes(jpg, data);
            //定义推测的切线，用于识别和切割
            List<LineF> speHorizontalLines = new List<LineF>();
            List<LineF> speVerticalLines = new List<LineF>();
            List<RectangleF> speCutRegions = new List<RectangleF>();
            List<RectangleSetting> rectangleSettings = new List<RectangleSetting>();
            // The four lists start empty and Convert fills them; speCutRegions and
            // rectangleSettings come back parallel, which drawLineImage relies on.
            Convert(image.Width, image.Height, rectCols, speHorizontalLines,
                speVerticalLines, speCutRegions, rectangleSettings);
            data = drawLineImage(image, speCutRegions, rectangleSettings);
            jpg = Path.Combine(path, name + "_b.jpg");
            File.WriteAllBytes(jpg, data);
            data = drawRegionLineImage(image, rectCols, speHorizontalLines, speVerticalLines);
            jpg = Path.Combine(path, name + "_c.jpg");
            File.WriteAllBytes(jpg, data);

        }

        /// <summary>
        /// Paints every box of every region onto a copy of the image, coloured by regionType: 0
        /// red, 1 blue, any other value cyan; the input image itself is not drawn on.
        /// </summary>
        public static byte[] drawRegionImage(Image image, List<RectangleColumn> rectangleColumns)
        {
            Pen pen = new Pen(Color.Black, 2);
            Bitmap bitmap = new Bitmap(image);
            Graphics graphics = Graphics.FromImage(bitmap);
            foreach (RectangleColumn rectangleColumn in rectangleColumns)
            {
                foreach (RectangleType rect in rectangleColumn.regions)
                {
                    Color color;
                    switch (rect.regionType)
                    {
                        case 0:
                            color = Color.Red;
                            break;
                        case 1:
                            color = Color.Blue;
                            break;
                        default:
                            color = Color.Cyan;
                            break;
                    }
                    pen.Color = color;
                    foreach (var item in rect.rectList)
                        graphics.DrawRectangle(pen, item.region);
                }
            }
            // Encoding happens before the pen, graphics and bitmap are disposed, because saving
            // needs the live bitmap.
            byte[] data = null;
            using (MemoryStream outputStream = new MemoryStream())
            {
                bitmap.Save(outputStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                data = outputStream.ToArray();
            }
            pen.Dispose();
            graphics.Dispose();
            bitmap.Dispose();
            return data;
        }

        /// <summary>
        /// Outlines each cut region in magenta and writes its type label at the top-left corner;
        /// settings[i] describes regions[i], so settings must hold at least as many entries as
        /// regions.
        /// </summary>
        public static byte[] drawLineImage(Image image, List<RectangleF> regions, List<RectangleSetting> settings)
        {
            Pen pen = new Pen(Color.Magenta, 3);
            Font bigfont = new Font("Times New Roman", 16, FontStyle.Bold, GraphicsUnit.Point);
            Bitmap bitmap = new Bitmap(image);
            Graphics graphics = Graphics.FromImage(bitmap);
            for (int i = 0; i < regions.Count; i++)
            {
                var rect = regions[i];
                RectangleSetting setting = settings[i];
                graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);

                string desc = "未设置";
                Brush br = Brushes.Gray;
                // 1 is labelled an objective question in blue, 2 a subjective question in red, -1
                // and 0 both the exam-number area in magenta; any other value keeps the grey "not
                // set" label.
                switch (setting.Type)
                {
                    case 1:
                        desc = "客观题";
                        br = Brushes.Blue;
                        break;
                    case 2:
                        desc = "主观题";
                        br = Brushes.Red;
                        break;
                    case -1:
                        desc = "考号";
                        br = Brushes.Magenta;
                        break;
                    case 0:
                        desc = "考号";
                        br = Brushes.Magenta;
                        break;
                }
                graphics.DrawString(desc, bigfont, br, rect.X, rect.Y);
            }

            byte[] data = null;
            using (MemoryStream outputStream = new MemoryStream())
            {
                bitmap.Save(outputStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                data = outputStream.ToArray();
            }
            bigfont.Dispose();
            pen.Dispose();
            graphics.Dispose();
            bitmap.Dispose();
            return data;
        }

        /// <summary>
        /// Same box drawing as drawRegionImage, then the cut lines in 3-pixel magenta, vertical
        /// lines first and horizontal lines over them.
        /// </summary>
        public static byte[] drawRegionLineImage(Image image, List<RectangleColumn> rectangleColumns, List<LineF> hlines, List<LineF> vlines)

        {
            Pen pen = new Pen(Color.Black, 2);
            Bitmap bitmap = new Bitmap(image);
            Graphics graphics = Graphics.FromImage(bitmap);
            foreach (RectangleColumn rectangleColumn in rectangleColumns)
            {
                foreach (RectangleType rect in rectangleColumn.regions)
                {
                    Color color;
                    switch (rect.regionType)
                    {
                        case 0:
                            color = Color.Red;
                            break;
                        case 1:
                            color = Color.Blue;
                            break;
                        default:
                            color = Color.Cyan;
                            break;
                    }
                    pen.Color = color;
                    foreach (var item in rect.rectList)
                        graphics.DrawRectangle(pen, item.region);
                }
            }
            pen.Color = Color.Magenta;
            pen.Width = 3;
            foreach (var item in vlines)
            {
                graphics.DrawLine(pen, item.X1, item.Y1, item.X2, item.Y2);
            }
            foreach (var item in hlines)
            {
                graphics.DrawLine(pen, item.X1, item.Y1, item.X2, item.Y2);
            }

            byte[] data = null;
            using (MemoryStream outputStream = new MemoryStream())
            {
                bitmap.Save(outputStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                data = outputStream.ToArray();
            }
            pen.Dispose();
            graphics.Dispose();
            bitmap.Dispose();
            return data;
        }

        /// <summary>
        /// Fills the four output lists from the box layout of an image of the given size. Vertical
        /// cuts come from each column's box extents, horizontal cuts from the gaps between boxes
        /// inside each vertical strip, and each resulting cell gets one RectangleSetting in the
        /// same order as cutRegions. Columns are paired in list order, so they are expected to run
        /// left to right.
        /// </summary>
        public static void Convert(int width, int height,
            List<RectangleColumn> rectangleColumns,
            List<LineF> horizontalLines, List<LineF> verticalLines,
            List<RectangleF> cutRegions, List<RectangleSetting> rectangleSettings)
        {
            // With no columns the method returns before clearing, so the output lists keep
            // whatever they already held.
            if (rectangleColumns.Count == 0)
                return;
            horizontalLines.Clear();
            verticalLines.Clear();
            cutRegions.Clear();
            rectangleSettings.Clear();
            // offpix is the margin kept around boxes, minspace the smallest gap that still gets
            // two separate cuts, and space the distance from a page edge within which a cut gives
            // way to the edge itself.
            int offpix = 10;
            int minspace = 40;
            int space = 10;
            List<LineF> lines = new List<LineF>();

            foreach (RectangleColumn rectangleColumn in rectangleColumns)
            {
                // Min and Max throw on an empty sequence, so every column needs at least one
                // region and every region at least one box. lines ends up as pairs per column:
                // [xmin0, xmax0, xmin1, xmax1, ...].
                int xmin = rectangleColumn.regions.Min(o => o.rectList.Min(b => b.x)) - offpix;
                int xmax = rectangleColumn.regions.Max(o => o.rectList.Max(b => b.region.Right)) + offpix;
                lines.Add(new LineF() { X1 = xmin, Y1 = 0, X2 = xmin, Y2 = height - 1 });
                lines.Add(new LineF() { X1 = xmax, Y1 = 0, X2 = xmax, Y2 = height - 1 });
            }
            LineF first = lines.First();
            LineF last = lines.Last();
            // The outer left cut of the first column is kept only when more than 40 pixels of
            // margin lie to its left.
            if (first.X1 > minspace)
            {
                verticalLines.Add(first);
            }
            // Starting at index 1 with step 2 pairs each column's right cut with the next column's
            // left cut. Example: xmax 910 and next xmin 920 leave a gap of 10, below 40, so one
            // line at 915 replaces both; at 910 and 950 the gap is exactly 40 and both stay.
            for (int i = 1; i < lines.Count - 1; i += 2)
            {
                LineF left = lines[i];
                LineF right = lines[i + 1];
                if (right.X2 - left.X1 < minspace)
                {
                    verticalLines.Add(new LineF()
                    {
                        X1 = (left.X1 + right.X2) / 2,
                        Y1 = (left.Y1 + right.Y1) / 2,
                        X2 = (left.X1 + right.X2) / 2,
                        Y2 = (left.Y2 + right.Y2) / 2
                    });
                }
                else
                {
                    verticalLines.Add(left);
                    verticalLines.Add(right);
                }
            }
            // Mirror of the left-margin test: for width 2000 a last right cut at 1910 stays,
            // because 1999 - 1910 = 89 > 40.
            if (width - 1 -last.X1 > minspace)
            {
                verticalLines.Add(last);
            }

            // Cuts within 10 pixels of either edge are dropped and replaced by exact edge lines at
            // 0 and width - 1, so the list always starts and ends with the page borders and holds
            // at least two lines.
            verticalLines.RemoveAll(ln => ln.X1 <= space);
            verticalLines.RemoveAll(ln => Math.Abs(ln.X1 - width + 1) <= space);
            verticalLines.Insert(0, new LineF() { X1 = 0, Y1 = 0, X2 = 0, Y2 = height - 1 });
            verticalLines.Add(new LineF() { X1 = width - 1, Y1 = 0, X2 = width - 1, Y2 = height - 1 });

            //第二步
            List<int> cols = rectangleColumns.ConvertAll<int>(r => r.col);
            // Each adjacent pair of vertical cuts bounds one strip, and only boxes lying wholly
            // inside that strip give it horizontal cuts.
            for (int i = 0; i < verticalLines.Count - 1; i++)
            {
                float left = verticalLines[i].X1;
                float right = verticalLines[i + 1].X2;
                foreach (int col in cols.Distinct())
                {
                    // A col value shared by several entries is visited only once here, so the same
                    // boxes are not processed again and no horizontal line is emitted more than
                    // once.
                    List<RectangleColumn> currentColumns = rectangleColumns.FindAll(r => r.col == col);
                    foreach (var currentColumn in currentColumns)
                    {
                        // Only regionType 0 and 1 boxes produce horizontal cuts; boxes of other
                        // types still count later when cells are classified.
                        List<RectangleType> currentRegions = currentColumn.regions.FindAll(r => r.regionType == 0 || r.regionType == 1);
                        List<Rectangle> rects = new List<Rectangle>();
                        foreach (RectangleType rectType in currentRegions)
                        {
                            rects.AddRange(rectType.rectList.ConvertAll<Rectangle>(r => r.region));
                        }
                        // A box that straddles a vertical cut fits in no strip and yields no
                        // horizontal line.
                        List<Rectangle> columnRegions = rects.FindAll(d => d.X >= left && d.Right <= right);
                        if (columnRegions.Count == 0)
                            continue;
                        //将区块按照Y轴方向排序，依次切割每一行
                        columnRegions.Sort((r1, r2) => r1.Top.CompareTo(r2.Top));
                        //考虑添加一道横线在第一个区域的上方
                        Rectangle firstRegion = columnRegions.First();
                        // Lines span exactly left to right so that LinesToRectangles can match
                        // them to this strip. The top line sits 10 pixels above the first box, or
                        // at 0 when that box is within 10 pixels of the top.
                        horizontalLines.Add(new LineF()
                        {
                            X1 = left,
                            Y1 = firstRegion.Top > offpix ? firstRegion.Top - offpix : 0,
                            X2 = right,
                            Y2 = firstRegion.Top > offpix ? firstRegion.Top - offpix : 0
                        });
                        //考虑在第一个区域和最后一个区域之间添加横线
                        for (int j = 0; j < columnRegions.Count - 1; j++)
                        {
                            Rectangle up = columnRegions[j];
                            Rectangle down = columnRegions[j + 1];
                            // Rectangle coordinates are integers, so the midpoint rounds down:
                            // Bottom 301 and next Top 340 give a cut at 320.
                            horizontalLines.Add(new LineF()
                            {
                                X1 = left,
                                Y1 = (up.Bottom + down.Top) / 2,
                                X2 = right,
                                Y2 = (up.Bottom + down.Top) / 2
                            });
                        }
                        //考虑添加一道横线在最后一个区域的下方
                        Rectangle lastRegion = columnRegions.Last();
                        // The bottom line sits 10 pixels below the last box, clamped to height - 1
                        // near the bottom edge.
                        horizontalLines.Add(new LineF()
                        {
                            X1 = left,
                            Y1 = lastRegion.Bottom > height - 1 - offpix ? height - 1 : lastRegion.Bottom + offpix,
                            X2 = right,
                            Y2 = lastRegion.Bottom > height - 1 - offpix ? height - 1 : lastRegion.Bottom + offpix
                        });
                    }
                }
            }
            // As with the vertical cuts, lines within 10 pixels of the top or bottom are removed
            // and full-width border lines at 0 and height - 1 go at the ends; LinesToRectangles
            // skips these first and last entries when matching strips.
            horizontalLines.RemoveAll(ln => ln.Y1 <= space);
            horizontalLines.RemoveAll(ln => Math.Abs(ln.Y1 - height + 1) <= space);
            horizontalLines.Insert(0, new LineF() { X1 = 0, Y1 = 0, X2 = width - 1, Y2 = 0 });
            horizontalLines.Add(new LineF() { X1 = 0, Y1 = height - 1, X2 = width - 1, Y2 = height - 1 });

            //使用horizontalLines和verticalLines生成切割矩形RectangleF
            //主要是从集合中获取最大的X和Y
            LinesToRectangles(verticalLines, horizontalLines, cutRegions);
            //将切割矩形内容添加到rectangleSettings
            foreach (var region in cutRegions)
            {
                // Each cut region gets exactly one setting; if no box centre falls inside the
                // region, the setting keeps its default values.
                RectangleSetting setting = new RectangleSetting();
                foreach (var rectangles in rectangleColumns)
                {
                    // A box counts for a region when its centre lies inside it.
                    // RectangleF.Contains includes the left and top edges but not the right and
                    // bottom, so a centre exactly on a shared cut belongs to the region below or
                    // to the right.
                    List<RectangleType> regionType = rectangles.regions.FindAll(rt =>
                    {
                        RectangleDto dto = rt.rectList.Find(r =>
                        region.Contains(
                        (float)(r.x + r.width / 2),
                        (float)(r.y + r.height / 2)));
                        return dto != null;
                    });
                    if (regionType.Count > 0)
                    {
                        foreach (var item in regionType)
                        {
                            // Maps regionType to the codes drawLineImage labels: 0 becomes 2, 1
                            // becomes 1, anything else -1. When several region types in one column
                            // match, the last one in the list wins.
                            switch (item.regionType)
                            {
                                case 0:
                                    setting.Type = 2;
                                    break;
                                case 1:
                                    setting.Type = 1;
                                    break;
                                default:
                                    setting.Type = -1;
                                    break;
                            }
                        }
                        // Only the first column in list order with a matching box decides the
                        // setting; later columns are not checked.
                        break;
                    }
                }
                rectangleSettings.Add(setting);
            }
        }
        /// <summary>
        /// Builds cells from a grid of cut lines. The bounds come from the largest horizontal X2
        /// and vertical Y2, which for Convert's input are width - 1 and height - 1.
        /// </summary>
        private static void LinesToRectangles(List<LineF> verticalLines,
            List<LineF> horizontalLines, List<RectangleF> rects)
        {
            RectangleF region = new RectangleF(0, 0,
                horizontalLines.Max(l => l.X2),
                verticalLines.Max(l => l.Y2));
            int i = 0; int j = 0;
            List<float> vpos = new List<float>();
            //定义每两条垂直线之间的水平线Y坐标
            List<List<float>> hpositions = new List<List<float>>();
            //第一次遍历所有的垂直线，寻找大部分等于region高度的线
            for (i = 0; i < verticalLines.Count; i++)
            {
                LineF line = verticalLines[i];
                // A vertical line serves as a strip boundary only if it runs, within 2 pixels,
                // from the top to the bottom of the bounds; every vertical line Convert produces
                // does.
                if (Math.Abs(line.Y1 - region.Top) <= 2 &&
                    Math.Abs(line.Y2 - region.Bottom) <= 2)
                {
                    vpos.Add(line.X1);
                }
            }
            //第二次遍历推测的垂直线，查找横跨单个垂直线之间的横线段
            for (i = 0; i < vpos.Count - 1; i++)
            {
                // For each pair of neighbouring boundaries, the Y of every horizontal line whose
                // ends match that pair within 2 pixels is collected; running j from 1 to Count - 2
                // leaves out the border lines at the list ends.
                float left = vpos[i];
                float right = vpos[i + 1];
                List<float> hpsubposition = new List<float>();
                //遍历推测的水平线，取得横跨left和right中间的线段
                for (j = 1; j < horizontalLines.Count - 1; j++)
                {
                    LineF line = horizontalLines[j];
                    if (Math.Abs(line.X1 - left) <= 2 &&
                        Math.Abs(line.X2 - right) <= 2 &&
                        line.Y1 > region.Top &&
                        line.Y2 < region.Bottom)
                    {
                        // The Y values keep the order of horizontalLines with no sorting or
                        // de-duplication, so bands run top to bottom when the lines were added
                        // that way, as Convert does for one column per strip.
                        hpsubposition.Add(line.Y1);
                    }
                }
                // The bands are closed with 0 and region.Height - 1; for height 1000,
                // region.Height is 999, so the last band ends at 998.
                hpsubposition.Insert(0, 0);
                hpsubposition.Add(region.Height - 1);
                hpositions.Add(hpsubposition);
            }
            //根据vpositions和hpositions生成切割矩形
            for (i = 0; i < vpos.Count - 1; i++)
            {
                float left = vpos[i];
                float right = vpos[i + 1];
                List<float> hposition = hpositions[i];
                // Cells come out strip by strip from left to right, and top to bottom within a
                // strip; a strip with no matching lines gives one full-height cell. Example: vpos
                // 0, 915, 1999 with [0, 320, 998] in the first strip gives (0, 0, 915, 320) and
                // (0, 320, 915, 678).
                for (j = 0; j < hposition.Count - 1; j++)
                {
                    float top = hposition[j];
                    float bottom = hposition[j + 1];
                    rects.Add(new RectangleF(left, top, right - left, bottom - top));
                }
            }
        }
    }
}
