using System;

using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace telteTra
{
    public class MergingImageInfo
    {
        public string FileName { get; set; } = string.Empty;
        public int Width { get; set; } = 0;
        public int Height { get; set; } = 0;
        public int CropLeft { get; set; } = 0;
        public int CropTop { get; set; } = 0;
        public int CropWidth { get; set; } = 0;
        public int CropHeight { get; set; } = 0;
        public int Scale { get; set; } = 0;
        public int Page { get; set; } = 0;
        /// <summary>
        /// Quality and WatermarkQuality default to 80, and the other numbers default to 0.
        /// </summary>
        public int Quality { get; set; } = 80;
        public double Angle { get; set; } = 0;
        public int Brightness { get; set; } = 0;
        public int WatermarkPosition { get; set; } = 0;
        public int WatermarkQuality { get; set; } = 80;
        public int WatermarkBrightness { get; set; } = 0;
        /// <summary>
        /// This is local time at construction, not when the image is processed.
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.Now;
    }
}
