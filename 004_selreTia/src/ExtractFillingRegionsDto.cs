/*
 * Holds a top-level count and a list of per-question detail records, each with a count, a list of
 * integer IDs and lists of rectangle regions. Each rectangle is stored as four integer fields and
 * also exposed as a System.Drawing.Rectangle.
 */
using System.Collections.Generic;
using System.Drawing;

namespace selreTia
{
    public class ExtractFillingRegionsDto
    {
        public int queQty { get; set; }

        public List<QDetail> queDetails { get; set; }

        public class QDetail
        {
            public int queIDQty {  get; set; }

            public List<int> queIDs {  get; set; }

            public List<RectangleModel> queIDRegions {  get; set; }

            public int choiceQty {  get; set; }

            public List<RectangleModel> choiceRegions {  get; set; }
        }

        public class RectangleModel
        {
            public int x { get; set; }
            public int y { get; set; }
            public int width { get; set; }
            public int height { get; set; }

            /// <summary>
            /// The getter builds a new Rectangle struct on each read, so changing the returned
            /// value leaves x, y, width and height unchanged; assign a whole Rectangle to update
            /// them.
            /// </summary>
            public Rectangle region {
                get=> new Rectangle
                {
                    X = x,
                    Y = y,
                    Width = width,
                    Height = height
                };
                set
                {
                    x = value.X;
                    y = value.Y;
                    width = value.Width;
                    height = value.Height;
                }
            }
        }
    }
}
