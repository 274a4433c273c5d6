/*
 * A mutable set of values: a string F, integer fields and a double A that start at zero, plus Q
 * and WQ starting at 80.
 */
using System;

using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace telteTra
{
    public class MergingImageInfo
    {
        public string F { get; set; } = string.Empty;
        public int W { get; set; } = 0;
        public int H { get; set; } = 0;
        public int CL { get; set; } = 0;
        public int CT { get; set; } = 0;
        public int CW { get; set; } = 0;
        public int CH { get; set; } = 0;
        public int S { get; set; } = 0;
        public int P { get; set; } = 0;
        /// <summary>
        /// Q (quality) and WQ (watermark quality) default to 80, and the other numbers default to 0.
        /// </summary>
        public int Q { get; set; } = 80;
        public double A { get; set; } = 0;
        public int B { get; set; } = 0;
        public int WP { get; set; } = 0;
        public int WQ { get; set; } = 80;
        public int WB { get; set; } = 0;
        /// <summary>
        /// DateTime.Now is read as each instance is constructed, so T holds the local creation time
        /// unless set later.
        /// </summary>
        public DateTime T { get; set; } = DateTime.Now;
    }
}
