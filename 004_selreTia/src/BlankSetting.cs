/*
 * Holds layout data as plain mutable objects: a BlankSetting carries its own X, Y, Width, Height,
 * a list of rectangles in NonRecogRegions and a list of Blank entries. Each Blank holds three
 * rectangles stored as separate integers, plus a TH string and a float Score. TZ and THList
 * compute their results again on every read by scanning Blanks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace selreTia
{
    /// <summary>
    /// Each rectangle is kept as four separate integers: the X/Y/Width/Height group, the TH group
    /// and the Score group. The constructor zeroes all of them.
    /// </summary>
    public class Blank
    {
        public string TH { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int THX { get; set; }

        public int THY { get; set; }

        public int THWidth { get; set; }

        public int THHeight { get; set; }

        public int ScoreX { get; set; }

        public int ScoreY { get; set; }

        public int ScoreWidth { get; set; }

        public int ScoreHeight { get; set; }

        public float Score { get; set; }

        public Blank()
        {
            TH = string.Empty;
            X = 0;
            Y = 0;
            Width = 0;
            Height = 0;
            THX = 0;
            THY = 0;
            THWidth = 0;
            THHeight = 0;
            ScoreX = 0;
            ScoreY = 0;
            ScoreWidth = 0;
            ScoreHeight = 0;
            Score = 0;
        }
    }

    public class BlankSetting
    {
        /// <summary>
        /// Joins the distinct TH values with semicolons in first-seen order. For TH values a, b, a
        /// it yields "a;b", and with no blanks it returns string.Empty.
        /// </summary>
        public string TZ
        {
            get
            {
                var list = new List<string>();
                foreach (var b in Blanks)
                {
                    if (!list.Contains(b.TH))
                    {
                        list.Add(b.TH);
                    }
                }
                return list.Count > 0 ? string.Join(";", list.ToArray()) : string.Empty;
            }
        }

        /// <summary>
        /// Uses the same first-seen distinct scan as TZ and returns a new list on each read, so
        /// changing the result does not change Blanks.
        /// </summary>
        public List<string> THList
        {
            get
            {
                var ret = new List<string>();
                foreach (var b in Blanks)
                {
                    if (!ret.Contains(b.TH))
                    {
                        ret.Add(b.TH);
                    }
                }
                return ret;
            }
        }

        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public List<Rectangle> NonRecogRegions { get; set; }

        public List<Blank> Blanks { get; set; }

        public BlankSetting()
        {
            X = 0;
            Y = 0;
            Width = 0;
            Height = 0;
            // Both lists start empty rather than null, so TZ and THList can iterate Blanks on a
            // new instance. Assigning null to Blanks through its setter would make both of them
            // throw.
            NonRecogRegions = new List<Rectangle>();
            Blanks = new List<Blank>();
        }
    }
}
