/*
 * Describes one marked region of a sheet and turns it into a float form with absolute score-box
 * coordinates. Region keeps its parent rectangles in Rects and, as JSON in Args, an
 * AutoRegionSetting whose score boxes are stored relative to those parents. ToRegionF parses that
 * setting, adds each parent's offset and returns a RegionF, and RegionF.ToRegion reverses the
 * offset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using MyOA.URIResource;

namespace selreTia
{
    public class Region
    {
        public int Type { get; set; }
        public string TH { get; set; }
        public List<Rectangle> Rects { get; set; }
        public string Args { get; set; }
        public int YJMode { get; set; }
        public int SelfMode { get; set; }
        public double SelfPercent { get; set; }
        public double Percent { get; set; }
        public int ScoreType { get; set; }
        public string Difference { get; set; }
        public List<string> YJTeacher { get; set; }
        public List<string> CPTeacher { get; set; }
        public string YJGroup { get; set; }
        public List<string> YJLeader { get; set; }
        public string RangeExtend { get; set; }
        public int DispatchMode { get; set; }
        public int MoreMode { get; set; }
        public int ZcMode { get; set; }
        public int TeacherPercentMode { get; set; }
        public Region()
        {
            Type = -1;
            TH = String.Empty;
            Rects = new List<Rectangle>();
            Args = String.Empty;
            MoreMode = 0;
            YJMode = 0;
            Percent = 100;
            ScoreType = 0;
            Difference = String.Empty;
            YJTeacher = new List<string>();
            YJGroup = String.Empty;
            YJLeader = new List<string>();
            RangeExtend = String.Empty;
            SelfMode = 0;
            SelfPercent = 0;
            CPTeacher = new List<string>();
            DispatchMode = 0;
            ZcMode = 0;
            TeacherPercentMode = 0;
        }

        public RegionF ToRegionF()
        {
            // Empty Args gives the default setting, with Index -1 and no boxes, so the steps below
            // leave the score-box list empty.
            var settingsInRegion = Args.Length == 0 ? new AutoRegionSetting() : JsonMapper.ParseFromJsonData<AutoRegionSetting>(Args);
            // A non-negative Index ties every score box to one parent: Indice is rebuilt with one
            // copy of Index per box, replacing whatever was stored.
            if (settingsInRegion.Index >= 0)
            {
                settingsInRegion.Indice.Clear();
                foreach (var temp in settingsInRegion.Rects)
                {
                    settingsInRegion.Indice.Add(settingsInRegion.Index);
                }
            }
            var localRects = new List<Rectangle>();
            // Each box is shifted by its parent's position, so a box at (10, 5) inside a parent at
            // (100, 200) becomes (110, 205). Every Indice entry must be a valid index into Rects.
            for (int i = 0; i < settingsInRegion.Rects.Count; i++)
            {
                var rect = settingsInRegion.Rects[i];
                localRects.Add(new Rectangle { X = rect.X + Rects[settingsInRegion.Indice[i]].X, Y = rect.Y + Rects[settingsInRegion.Indice[i]].Y, Width = rect.Width, Height = rect.Height });
            }
            // The parsed box list is replaced with the absolute boxes before being converted to
            // floats.
            settingsInRegion.Rects.Clear();
            settingsInRegion.Rects.AddRange(localRects);
            RegionF regionFloat = new RegionF()
            {
                Engine = settingsInRegion.Engine,
                Index = settingsInRegion.Index,
                Indice = settingsInRegion.Indice,
                ScoreRects = settingsInRegion.Rects.ConvertAll<RectangleF>(rect => new RectangleF(rect.X, rect.Y, rect.Width, rect.Height)),
                Type = Type,
                TH = TH,
                ParenRects = Rects.ConvertAll<RectangleF>(rect => new RectangleF(rect.X, rect.Y, rect.Width, rect.Height))
            };
            return regionFloat;
        }
    }
}
