/*
 * Holds the automatic score-box setting and the float form of a region. RegionF carries absolute
 * score boxes, the parent rectangles, and the Indice list that links each box to its parent.
 * Scaling produces a new scaled copy. ToRegion turns the boxes back into parent-relative offsets
 * and rebuilds a Region, taking the grading fields from a given source region.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using MyOA.URIResource;

namespace selreTia
{
    public class AutoRegionSetting
    {
        /// <summary>
        /// Index -1 means each box's parent comes from Indice; a non-negative value makes all boxes
        /// share that one parent.
        /// </summary>
        public int Index { get; set; }
        public int Engine { get; set; }
        public List<Rectangle> Rects { get; set; }
        public List<int> Indice { get; set; }

        public AutoRegionSetting()
        {
            Index = -1;
            Engine = (int)RecognitionEngine.Secondgeneration;
            Rects = new List<Rectangle>();
            Indice = new List<int>();
        }
    }

    public  class RegionF
    {
        #region

        public int Engine { get; set; } = (int)RecognitionEngine.Secondgeneration;
        public int Index { get; set; } = -1;
        public List<RectangleF> ScoreRects { get; set; } = new List<RectangleF>();
        public List<int> Indice { get; set; } = new List<int>();
        public int Type { get; set; } = (int)RegionType.JustifyLocation;
        public string TH { get; set; } = String.Empty;
        public List<RectangleF> ParenRects { get; set; } = new List<RectangleF>();

        /// <summary>
        /// Both rectangle lists go to Utils.ScalingRegions with the same ratio. Indice is the same
        /// list instance, not a copy, so a change to it shows in both objects.
        /// </summary>
        public RegionF Scaling(float ratio)
        {
            return new RegionF()
            {
                Index = Index,
                Engine = Engine,
                Indice = Indice,
                ScoreRects = Utils.ScalingRegions(ScoreRects, ratio),
                TH = TH,
                Type = Type,
                ParenRects = Utils.ScalingRegions(ParenRects, ratio)
            };
        }

        public Region ToRegion(Region sourceRegion)
        {
            // Subtracts each parent's X and Y and writes the result back into ScoreRects itself.
            // After this call the object holds relative boxes, so calling ToRegion again would
            // subtract the offsets twice.
            for (int i = 0; i < ScoreRects.Count; i++)
            {
                var rectF = new System.Drawing.RectangleF { X = ScoreRects[i].X - ParenRects[Indice[i]].X, Y = ScoreRects[i].Y - ParenRects[Indice[i]].Y, Width = ScoreRects[i].Width, Height = ScoreRects[i].Height };
                ScoreRects[i] = rectF;
            }
            var settings = new AutoRegionSetting { Engine = Engine, Index = Index, Indice = Indice, Rects = Utils.TransferRegions(ScoreRects) };
            // With no score boxes, Args is left empty, which ToRegionF reads back as the default
            // setting. The teacher and leader lists are shared with sourceRegion, not copied.
            Region region = new Region()
            {
                Type = Type,
                TH = TH,
                Rects = Utils.TransferRegions(ParenRects),
                Args = settings.Rects.Count == 0 ? string.Empty : JsonMapper.ConvertToJsonData(settings).ToJson(),
                CPTeacher = sourceRegion.CPTeacher,
                Difference = sourceRegion.Difference,
                DispatchMode = sourceRegion.DispatchMode,
                MoreMode = sourceRegion.MoreMode,
                Percent = sourceRegion.Percent,
                RangeExtend = sourceRegion.RangeExtend,
                SelfMode = sourceRegion.SelfMode,
                SelfPercent = sourceRegion.SelfPercent,
                YJGroup = sourceRegion.YJGroup,
                YJMode = sourceRegion.YJMode,
                YJLeader = sourceRegion.YJLeader,
                YJTeacher = sourceRegion.YJTeacher,
                ZcMode = sourceRegion.ZcMode,
                ScoreType = sourceRegion.ScoreType,
                TeacherPercentMode = sourceRegion.TeacherPercentMode
            };
            return region;
        }
        #endregion
    }
}
