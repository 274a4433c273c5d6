using System.Collections.Generic;
using System.Drawing;

namespace welneVia
{
    /// <summary>
    /// 下载范围及答卷列表（OSS 上的 JSON，config.JsonKey）
    /// </summary>
    public class PaperList
    {
        public string km { get; set; }
        public string examName { get; set; }
        /// <summary>
        /// 指定的学校，空表示全部学校
        /// </summary>
        public string schoolName { get; set; }
        public string imgTypeStr { get; set; }
        public string checkTypeStr { get; set; }
        /// <summary>
        /// 存放路径下的目录名称
        /// </summary>
        public string DirName { get; set; }
        public List<PaperModel> tModel { get; set; } = new List<PaperModel>();
    }

    /// <summary>
    /// 一份答卷（或一道题）的图像
    /// </summary>
    public class PaperModel
    {
        public string schoolName { get; set; }
        public string unitName { get; set; }
        public string studentID { get; set; }
        public string studentName { get; set; }
        public string course { get; set; }
        /// <summary>
        /// 题组名称，空表示整卷
        /// </summary>
        public string tz { get; set; }
        public double tzScoreSum { get; set; }
        /// <summary>
        /// 答卷图像的 OSS Key
        /// </summary>
        public string asiImagKkey { get; set; }
        /// <summary>
        /// 水印图像的 OSS Key，空表示不加水印
        /// </summary>
        public string watermarkKey { get; set; }
        /// <summary>
        /// 要切出的区域，空表示整张图像
        /// </summary>
        public List<Rectangle> lsRect { get; set; } = new List<Rectangle>();
        /// <summary>
        /// 切出区域的合并方式：0 横向，1 纵向
        /// </summary>
        public int mergeType { get; set; }
        /// <summary>
        /// 0 未下载，1 已下载，2 图像不存在，3 水印不存在
        /// </summary>
        public int state { get; set; }
    }
}
