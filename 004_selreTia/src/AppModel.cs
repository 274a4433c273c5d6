/*
 * Converts marked-up regions of a page image between two shapes: one QuestionItem per rectangle,
 * and one Question per question that holds its rectangles as "x-y-w-h" strings. Merge groups items
 * into questions and Split rebuilds items from them. GenerateQuestionInfos then attaches each
 * question's answer, score and style by matching its number, and the subjective and objective
 * filters read those attached styles, so they return nothing useful before it runs. The
 * per-question helpers turn the stored strings back into absolute rectangles or region-relative
 * useless areas. Two small types list the region kinds with display colours and describe the
 * strike-unit enum values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using MyOA.URIResource;
using System.Reflection;

namespace selreTia
{
    public class Question
    {
        public string Id { get; set; }
        /// <summary>
        /// 本次更新后，没有使用到。
        /// </summary>
        public Int64 Order { get; set; }
        /// <summary>
        /// 本次更新后，用作"不对应"考审工作。原值是：题目顺序号（同一试卷中唯一，标识一道试题）
        /// </summary>
        public string Number { get; set; }
        public string Subject { get; set; }//本题目对应的科目名称
        /// <summary>
        /// Each entry is one rectangle encoded as "x-y-w-h" in whole pixels, e.g. "10-20-100-50".
        /// AnswerImgs and IdeaImgs use the same encoding, and the useless-region helpers below
        /// parse it back.
        /// </summary>
        public List<string> ContentImgs { get; set; }
        public List<string> AnswerImgs { get; set; }
        public List<string> IdeaImgs { get; set; }
        public List<string> UselessRegions { get; set; }//无用区域，该值是基于整个切图文件的绝对坐标
        public string Category { get; set; }//类别
        /// <summary>
        /// 解析得到该题目对应的考题信息
        /// </summary>
        public List<QuestionInfo> QuestionInfos { get; set; }
        /// <summary>
        /// 试题图在QuestionItem中的ID
        /// </summary>
        public List<int> ContentOrders { get; set; }
        /// <summary>
        /// 答题图在QuestionItem中的ID
        /// </summary>
        public List<int> AnswerOrders { get; set; }
        /// <summary>
        /// 理想答案图在QuestionItem中的ID
        /// </summary>
        public List<int> IdealOrders { get; set; }

        /// <summary>
        /// Every new instance gets a fresh GUID Id, so questions rebuilt by Merge never keep the Id
        /// of an earlier Question. Every list starts empty and every string starts as an empty
        /// string, never null.
        /// </summary>
        public Question()
        {
            Guid g = Guid.NewGuid();
            Id = g.ToString();
            Order = 0;
            Number = string.Empty;
            Subject = string.Empty;
            ContentImgs = new List<string>();
            AnswerImgs = new List<string>();
            IdeaImgs = new List<string>();
            UselessRegions = new List<string>();
            Category = string.Empty;
            QuestionInfos = new List<QuestionInfo>();
            ContentOrders = new List<int>();
            AnswerOrders = new List<int>();
            IdealOrders = new List<int>();
        }

        /// <summary>
        /// 将Items转换成以考题为单位存储的Questions
        /// 当类别为空白时，会将不同类别题目（若有）合并在一起
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static List<Question> Merge(List<QuestionItem> items)
        {
            // Items are grouped by Key. The key is expected to hold Number, Subject and Category
            // joined by '&', and the second loop splits it back. A key with fewer than three parts
            // makes keys[1] or keys[2] throw.
            List<Question> questions = new List<Question>();
            Dictionary<string, List<string>> map = new Dictionary<string, List<string>>();
            foreach (QuestionItem item in items)
            {
                string key = item.Key;
                if (!map.ContainsKey(key))
                    map.Add(key, new List<string>());
                string uri = string.Empty;
                // Useless rectangles are rounded to whole pixels and joined with ',', e.g.
                // "12-30-40-8,50-60-5-5". An item with none gives an empty string.
                foreach (RectangleF rf in item.UselessRegions)
                {
                    if (uri.Length > 0) uri += ",";
                    uri += string.Format("{0}-{1}-{2}-{3}"
                        , Convert.ToInt32(Math.Round(rf.X, 0)), Convert.ToInt32(Math.Round(rf.Y, 0))
                        , Convert.ToInt32(Math.Round(rf.Width, 0)), Convert.ToInt32(Math.Round(rf.Height, 0)));
                }
                // Each item becomes "type:x-y-w-h:useless". X and Y are floored while width and
                // height are rounded. So Region (10.7, 20.2, 99.6, 50.4) of type 1 with no useless
                // areas becomes "1:10-20-100-50:".
                string val = string.Format("{0}:{1}-{2}-{3}-{4}:{5}"
                    , item.Type
                    , Convert.ToInt32(Math.Floor(item.Region.X)), Convert.ToInt32(Math.Floor(item.Region.Y))
                    , Convert.ToInt32(Math.Round(item.Region.Width, 0)), Convert.ToInt32(Math.Round(item.Region.Height, 0)), uri);
                map[key].Add(val);
            }
            foreach (KeyValuePair<string, List<string>> kvp in map)
            {
                Question question = new Question();
                string[] keys = kvp.Key.Split('&');
                question.Number = keys[0];
                question.Subject = keys[1];
                question.Category = keys[2];
                foreach (string region in kvp.Value)//存储试题、答案、解析区域及其内部的无用区域
                {
                    // contents[0] is the type, contents[1] the rectangle and contents[2] the comma
                    // list. A type other than 0, 1 or 2 stores no rectangle, but its useless
                    // regions are still added.
                    string[] contents = region.Split(':');
                    int type = int.Parse(contents[0]);
                    if (type == 0)
                        question.ContentImgs.Add(contents[1]);
                    else if (type == 1)
                        question.AnswerImgs.Add(contents[1]);
                    else if (type == 2)
                        question.IdeaImgs.Add(contents[1]);
                    // All useless regions of all items with this key go into one flat list in
                    // absolute coordinates. Which region each belonged to is lost here, and Split
                    // and the Get*UselessRegions methods recover it by position.
                    if(contents[2].Length>0)
                    {
                        string[] uris = contents[2].Split(',');
                        question.UselessRegions.AddRange(uris);
                    }
                }
                questions.Add(question);
            }
            return questions;
        }
        /// <summary>
        /// 将Questions拆分为Items
        /// </summary>
        /// <param name="questions"></param>
        /// <returns></returns>
        public static List<QuestionItem> Split(List<Question> questions)
        {
            // Creates one item per stored rectangle, in the order content (type 0), answer (type
            // 1), then ideal (type 2). Parsing expects four non-negative integers, because a minus
            // sign would add extra '-' splits.
            List<QuestionItem> items = new List<QuestionItem>();
            foreach (Question question in questions)
            {
                foreach (string uri in question.ContentImgs)
                {
                    QuestionItem item = new QuestionItem();
                    item.Category = question.Category;
                    item.Number = question.Number;
                    item.Subject = question.Subject;
                    item.Type = 0;
                    string[] kvps = uri.Split('-');
                    int x = Convert.ToInt32(kvps[0]), y = Convert.ToInt32(kvps[1])
                        , w = Convert.ToInt32(kvps[2]), h = Convert.ToInt32(kvps[3]);
                    item.Region = new RectangleF(x, y, w, h);
                    // A useless rectangle goes to this item only if its centre, found with integer
                    // halving, lies inside the item's region. For example, "12-30-40-8" has centre
                    // (32,34). The region contains x up to but not including x+width. A useless
                    // area whose centre falls in several regions is copied to each of them, and
                    // one whose centre falls in none is dropped.
                    foreach (string s in question.UselessRegions)
                    {
                        kvps = s.Split('-');
                        x = Convert.ToInt32(kvps[0]); y = Convert.ToInt32(kvps[1]); w = Convert.ToInt32(kvps[2]); h = Convert.ToInt32(kvps[3]);
                        RectangleF rf = new RectangleF(x, y, w, h);
                        if (item.Region.Contains(new PointF(x + w / 2, y + h / 2)))
                            item.UselessRegions.Add(rf);
                    }
                    items.Add(item);
                }
                foreach (string uri in question.AnswerImgs)
                {
                    QuestionItem item = new QuestionItem();
                    item.Category = question.Category;
                    item.Number = question.Number;
                    item.Subject = question.Subject;
                    item.Type = 1;
                    string[] kvps = uri.Split('-');
                    int x = Convert.ToInt32(kvps[0]), y = Convert.ToInt32(kvps[1])
                        , w = Convert.ToInt32(kvps[2]), h = Convert.ToInt32(kvps[3]);
                    item.Region = new RectangleF(x, y, w, h);
                    // Same centre test as for content rectangles, applied to the answer region.
                    foreach (string s in question.UselessRegions)
                    {
                        kvps = s.Split('-');
                        x = Convert.ToInt32(kvps[0]); y = Convert.ToInt32(kvps[1]); w = Convert.ToInt32(kvps[2]); h = Convert.ToInt32(kvps[3]);
                        RectangleF rf = new RectangleF(x, y, w, h);
                        if (item.Region.Contains(new PointF(x + w / 2, y + h / 2)))
                            item.UselessRegions.Add(rf);
                    }
                    items.Add(item);
                }
                foreach (string uri in question.IdeaImgs)
                {
                    QuestionItem item = new QuestionItem();
                    item.Category = question.Category;
                    item.Number = question.Number;
                    item.Subject = question.Subject;
                    item.Type = 2;
                    string[] kvps = uri.Split('-');
                    int x = Convert.ToInt32(kvps[0]), y = Convert.ToInt32(kvps[1])
                        , w = Convert.ToInt32(kvps[2]), h = Convert.ToInt32(kvps[3]);
                    item.Region = new RectangleF(x, y, w, h);
                    // Same centre test as for content rectangles, applied to the ideal-answer
                    // region.
                    foreach (string s in question.UselessRegions)
                    {
                        kvps = s.Split('-');
                        x = Convert.ToInt32(kvps[0]); y = Convert.ToInt32(kvps[1]); w = Convert.ToInt32(kvps[2]); h = Convert.ToInt32(kvps[3]);
                        RectangleF rf = new RectangleF(x, y, w, h);
                        if (item.Region.Contains(new PointF(x + w / 2, y + h / 2)))
                            item.UselessRegions.Add(rf);
                    }
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// 处理好题目以后，将对应的考题信息附加到该Question上
        /// </summary>
        /// <param name="questions"></param>
        public static void GenerateQuestionInfos(ref List<Question> questions, List<QuestionTHInfo> thinfos)
        {
            // The list is edited in place. Each question's QuestionInfos are rebuilt from scratch,
            // so the method can be run again after edits.
            List<Question> missed = new List<Question>();
            foreach (Question question in questions)
            {
                question.QuestionInfos.Clear();
                //不对应组类型题目可能具有多个“题目标识”
                string[] ths = question.Number.Split(';');
                foreach (string th in ths)
                {
                    // TH is matched exactly, with case and spaces counting. A missing number marks
                    // the whole question for removal, yet the question's other numbers are still
                    // looked up.
                    QuestionTHInfo ti = thinfos.Find(t => t.TH.Equals(th));
                    if (ti == null)
                    {
                        missed.Add(question);
                        continue;
                    }
                    string answer = ti.DA;
                    // An answer containing '{' is read as JSON only when the question has a
                    // category. The value keyed by that category is used, and a category not
                    // present gives an empty answer. Otherwise DA is used as is. Malformed JSON
                    // throws here.
                    if (ti.DA.IndexOf('{') >= 0 && question.Category.Length > 0)
                    {
                        //考题类别与考题answer相匹配
                        JsonData answers = JsonMapper.ToObject(ti.DA);
                        answer = answers.inst_object.ContainsKey(question.Category)
                            ? answers[question.Category].ToString()
                            : string.Empty;
                    }
                    QuestionInfo qi = new QuestionInfo();
                    qi.Number = ti.TH;
                    qi.Answer = answer;
                    qi.Score = ti.DF;
                    qi.Style = ti.TX;
                    qi.Subject = question.Subject;
                    question.QuestionInfos.Add(qi);
                }
            }
            // Removal waits until the loop ends because the list cannot change while it is being
            // enumerated. A question missed for several numbers is listed more than once, and the
            // extra Remove calls find nothing and do nothing.
            if (missed.Count > 0)
            {
                foreach (Question question in missed)
                {
                    questions.Remove(question);
                }
            }
        }

        /// <summary>
        /// 主观题
        /// </summary>
        /// <param name="questions"></param>
        /// <returns></returns>
        public static List<Question> GetSubjectiveQuestions(List<Question> questions)
        {
            // A question counts as subjective if any one attached info has style 2 or 3. A
            // question with mixed styles therefore appears in both this list and the objective
            // one, and a question with no infos appears in neither.
            List<Question> subjectives = questions.FindAll(q =>
            {
                bool found = false;
                foreach (QuestionInfo qi in q.QuestionInfos)
                {
                    if (qi.Style == 2 || qi.Style == 3)
                    {
                        found = true;
                        break;
                    }
                }
                return found;
            });
            return subjectives;
        }
        /// <summary>
        /// 客观题
        /// </summary>
        /// <param name="questions"></param>
        /// <returns></returns>
        public static List<Question> GetObjectiveQuestions(List<Question> questions)
        {
            // Styles 0 and 1 mark objective parts, using the same any-match rule as the subjective
            // filter.
            List<Question> objectives = questions.FindAll(q =>
            {
                bool found = false;
                foreach (QuestionInfo qi in q.QuestionInfos)
                {
                    if (qi.Style == 0 || qi.Style == 1)
                    {
                        found = true;
                        break;
                    }
                }
                return found;
            });
            return objectives;
        }

        /// <summary>
        /// Parses each "x-y-w-h" string back into an absolute Rectangle in the same order as
        /// ContentImgs. int.Parse throws on a malformed entry.
        /// </summary>
        public List<Rectangle> GetContentRegions()
        {
            List<Rectangle> regions = new List<Rectangle>();
            foreach (string str in ContentImgs)
            {
                string[] parts = str.Split('-');
                int x = int.Parse(parts[0]);
                int y = int.Parse(parts[1]);
                int w = int.Parse(parts[2]);
                int h = int.Parse(parts[3]);
                regions.Add(new Rectangle(x, y, w, h));
            }
            return regions;
        }
        /// <summary>
        /// Same parsing as GetContentRegions, applied to AnswerImgs.
        /// </summary>
        public List<Rectangle> GetAnswerRegions()
        {
            List<Rectangle> regions = new List<Rectangle>();
            foreach (string str in AnswerImgs)
            {
                string[] parts = str.Split('-');
                int x = int.Parse(parts[0]);
                int y = int.Parse(parts[1]);
                int w = int.Parse(parts[2]);
                int h = int.Parse(parts[3]);
                regions.Add(new Rectangle(x, y, w, h));
            }
            return regions;
        }
        /// <summary>
        /// Same parsing as GetContentRegions, applied to IdeaImgs.
        /// </summary>
        public List<Rectangle> GetIdealRegions()
        {
            List<Rectangle> regions = new List<Rectangle>();
            foreach (string str in IdeaImgs)
            {
                string[] parts = str.Split('-');
                int x = int.Parse(parts[0]);
                int y = int.Parse(parts[1]);
                int w = int.Parse(parts[2]);
                int h = int.Parse(parts[3]);
                regions.Add(new Rectangle(x, y, w, h));
            }
            return regions;
        }

        /// <summary>
        /// 将试图区内的无用区域，转换为区域内的相对坐标区域
        /// </summary>
        /// <returns></returns>
        public List<string> GetContentUselessRegions()
        {
            // Returns one string per content rectangle, in the same order, so index i describes
            // ContentImgs[i].
            List<string> relativeRegions = new List<string>();
            foreach (string str in ContentImgs)
            {
                string[] parts = str.Split('-');
                int x = int.Parse(parts[0]);
                int y = int.Parse(parts[1]);
                int w = int.Parse(parts[2]);
                int h = int.Parse(parts[3]);
                Rectangle content = new Rectangle(x, y, w, h);
                // Uses the same centre-in-region test as Split. The lambda reuses x, y, w and h,
                // but content has already been built, so this does not change it.
                List<string> urs = UselessRegions.FindAll(u =>
                {
                    string[] parts1 = u.Split('-');
                    x = int.Parse(parts1[0]);
                    y = int.Parse(parts1[1]);
                    w = int.Parse(parts1[2]);
                    h = int.Parse(parts1[3]);
                    return content.Contains(x + w / 2, y + h / 2);
                });
                // "0-0-0-0" stands for "nothing to mask", which keeps the result the same length
                // as ContentImgs.
                if (urs.Count == 0)
                {
                    relativeRegions.Add("0-0-0-0");
                    continue;
                }
                string region = string.Empty;
                foreach (string r in urs)
                {
                    parts = r.Split('-');
                    // Shifts each useless rectangle by the region's origin. For example, content
                    // "100-200-300-400" with useless "150-250-20-10" (centre 160,255) gives
                    // "50-50-20-10". Width and height stay the same.
                    x = int.Parse(parts[0]) - content.X;
                    y = int.Parse(parts[1]) - content.Y;
                    w = int.Parse(parts[2]);
                    h = int.Parse(parts[3]);
                    if (region.Length > 0) region += ",";
                    region += string.Format("{0}-{1}-{2}-{3}", x, y, w, h);
                }
                relativeRegions.Add(region);
            }
            return relativeRegions;
        }
        /// <summary>
        /// 将答案题区内的无用区域，转换为区域内的相对坐标区域
        /// </summary>
        /// <returns></returns>
        public List<string> GetAnswerUselessRegions()
        {
            // Same per-region conversion as GetContentUselessRegions, aligned index by index with
            // AnswerImgs.
            List<string> relativeRegions = new List<string>();
            foreach (string str in AnswerImgs)
            {
                string[] parts = str.Split('-');
                int x = int.Parse(parts[0]);
                int y = int.Parse(parts[1]);
                int w = int.Parse(parts[2]);
                int h = int.Parse(parts[3]);
                Rectangle content = new Rectangle(x, y, w, h);
                List<string> urs = UselessRegions.FindAll(u =>
                {
                    string[] parts1 = u.Split('-');
                    x = int.Parse(parts1[0]);
                    y = int.Parse(parts1[1]);
                    w = int.Parse(parts1[2]);
                    h = int.Parse(parts1[3]);
                    return content.Contains(x + w / 2, y + h / 2);
                });
                // Placeholder that keeps the output aligned when an answer region has no useless
                // areas.
                if (urs.Count == 0)
                {
                    relativeRegions.Add("0-0-0-0");
                    continue;
                }
                string region = string.Empty;
                foreach (string r in urs)
                {
                    parts = r.Split('-');
                    x = int.Parse(parts[0]) - content.X;
                    y = int.Parse(parts[1]) - content.Y;
                    w = int.Parse(parts[2]);
                    h = int.Parse(parts[3]);
                    if (region.Length > 0) region += ",";
                    region += string.Format("{0}-{1}-{2}-{3}", x, y, w, h);
                }
                relativeRegions.Add(region);
            }
            return relativeRegions;
        }
        /// <summary>
        /// 将理想解题区内的无用区域，转换为区域内的相对坐标区域
        /// </summary>
        /// <returns></returns>
        public List<string> GetIdealUselessRegions()
        {
            // Same per-region conversion as GetContentUselessRegions, aligned index by index with
            // IdeaImgs.
            List<string> relativeRegions = new List<string>();
            foreach (string str in IdeaImgs)
            {
                string[] parts = str.Split('-');
                int x = int.Parse(parts[0]);
                int y = int.Parse(parts[1]);
                int w = int.Parse(parts[2]);
                int h = int.Parse(parts[3]);
                Rectangle content = new Rectangle(x, y, w, h);
                List<string> urs = UselessRegions.FindAll(u =>
                {
                    string[] parts1 = u.Split('-');
                    x = int.Parse(parts1[0]);
                    y = int.Parse(parts1[1]);
                    w = int.Parse(parts1[2]);
                    h = int.Parse(parts1[3]);
                    return content.Contains(x + w / 2, y + h / 2);
                });
                // Placeholder that keeps the output aligned when an ideal region has no useless
                // areas.
                if (urs.Count == 0)
                {
                    relativeRegions.Add("0-0-0-0");
                    continue;
                }
                string region = string.Empty;
                foreach (string r in urs)
                {
                    parts = r.Split('-');
                    x = int.Parse(parts[0]) - content.X;
                    y = int.Parse(parts[1]) - content.Y;
                    w = int.Parse(parts[2]);
                    h = int.Parse(parts[3]);
                    if (region.Length > 0) region += ",";
                    region += string.Format("{0}-{1}-{2}-{3}", x, y, w, h);
                }
                relativeRegions.Add(region);
            }
            return relativeRegions;
        }
    }

    /// <summary>
    /// One parsed record per question number. GenerateQuestionInfos matches TH against
    /// Question.Number parts, and copies DA, DF and TX into QuestionInfo as Answer, Score and
    /// Style.
    /// </summary>
    public class QuestionTHInfo
    {
        /// <summary>
        /// 解析得到的题号
        /// </summary>
        public string TH { get; set; }
        /// <summary>
        /// 解析得到的考题的答案信息
        /// </summary>
        public string DA { get; set; }
        /// <summary>
        /// 解析得到的考题分数 (iDataBase -> DF)
        /// </summary>
        public float DF { get; set; }
        /// <summary>
        /// 解析得到的考题类型
        /// </summary>
        public int TX { get; set; }
        /// <summary>
        /// 科目信息(iDataBase -> KM)
        /// </summary>
        public string KM { get; set; }
        /// <summary>
        /// 分类信息 iDataBase -> FL
        /// </summary>
        public string FL { get; set; }

        public QuestionTHInfo()
        {
            TH = string.Empty;
            DA = string.Empty;
            DF = 0;
            TX = 0;
            KM = string.Empty;
            // FL starts as an empty JSON object, while the other strings start empty.
            FL = "{}";
        }
    }

    public class QuestionItemTypeInfo
    {
        /// <summary>
        /// Builds a new list on each call, so callers may change the entries freely. The Type
        /// values 0, 1 and 2 are the same codes that Merge and Split use for content, answer and
        /// ideal regions.
        /// </summary>
        public static List<QuestionItemTypeInfo> GetList()
        {
            List<QuestionItemTypeInfo> list = new List<QuestionItemTypeInfo>();
            QuestionItemTypeInfo info = new QuestionItemTypeInfo()
            {
                Type = 0,
                Name = "试题",
                Color = Color.Red
            };
            list.Add(info);
            info = new QuestionItemTypeInfo()
            {
                Type = 1,
                Name = "答案",
                Color = Color.Magenta
            };
            list.Add(info);
            info = new QuestionItemTypeInfo()
            {
                Type = 2,
                Name = "解析",
                Color = Color.Cyan
            };
            list.Add(info);
            return list;
        }
        /// <summary>
        /// 类型分值 0-试题 1-答案 2-解析
        /// </summary>
        public int Type = 0;
        /// <summary>
        /// 区域名称
        /// </summary>
        public string Name = string.Empty;
        /// <summary>
        /// 区域颜色
        /// </summary>
        public Color Color = Color.Black;
    }

    public class StrikeScoreUnit
    {
        public static List<EnumAttachment> getStrikeScoreUnitDecs()
        {
            List<EnumAttachment> list = new List<EnumAttachment>();
            // Produces one EnumAttachment per enum value, in the order Enum.GetValues returns
            // them.
            foreach (var x in Enum.GetValues(typeof(enumStrikeUnitType)))
            {
                // For an int-based enum, GetHashCode gives the value's number, so Code is the
                // numeric enum value.
                int code = x.GetHashCode();
                string en = x.ToString();
                FieldInfo fi = x.GetType().GetField(en);
                // Only the first custom attribute is read, and it is cast to EnumDescription. A
                // value with no attributes, or with a different first attribute, throws here.
                object[] attrs = fi.GetCustomAttributes(false);
                EnumDescription desp = (EnumDescription)attrs[0];

                list.Add(new EnumAttachment() { Code=code, EN=en, CN=desp.Description,Tip=desp.Tooltip});
            }

            return list;
        }

        public StrikeScoreUnit() { }
        /// <summary>
        /// Defaults to the numeric code of enumStrikeUnitType.Number, found the same way as Code in
        /// the list above.
        /// </summary>
        public int Type { get; set; } = enumStrikeUnitType.Number.GetHashCode();
        public float Score { get; set; } = 0;
    }
}
