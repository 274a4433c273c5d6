using System.Collections.Generic;

namespace selreTia
{
    /// <summary>
    /// One exam of /api/PaperScan/GetLatestExam's data; text is what FormSwitchKM lists and searches.
    /// </summary>
    public class ExamInfo
    {
        public string examGuid { get; set; }
        public string examName { get; set; }
        public string gradeName { get; set; }
        public string text { get; set; }
    }

    /// <summary>
    /// config.txt "thflscore": per question number (th) the categories (fl) with their lists.
    /// </summary>
    public class THFLScore
    {
        public string th { get; set; }
        public List<FLScore> fl { get; set; } = new List<FLScore>();
    }

    public class FLScore
    {
        public string fl { get; set; }
        public List<object> list { get; set; } = new List<object>();
    }

    /// <summary>
    /// What Form1 keeps of THFLScore: per question number the number of entries of each category.
    /// </summary>
    public class THFLCount
    {
        public string th { get; set; }
        public List<FLCount> cc { get; set; } = new List<FLCount>();
    }

    public class FLCount
    {
        public string fl { get; set; }
        public int count { get; set; }
    }

    /// <summary>
    /// A ComboBox item: shows Text, carries Value.
    /// </summary>
    public class ComboxItem
    {
        public string Text { get; set; }
        public string Value { get; set; }

        public ComboxItem(string text, string value)
        {
            Text = text;
            Value = value;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
