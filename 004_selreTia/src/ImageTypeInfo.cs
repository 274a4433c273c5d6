/*
 * Pairs a RegionType value with a display name, and GetList supplies the six choices in a fixed
 * order.
 */
using System;
using System.Collections.Generic;

namespace selreTia
{
    public class ImageTypeInfo
    {
        /// <summary>
        /// Defaults to RegionType.会审区域 with an empty name until it is set.
        /// </summary>
        public int Type = (int)RegionType.会审区域;
        public string Name = string.Empty;

        /// <summary>
        /// Builds a new list on every call, so a caller can reorder or change it without affecting
        /// other callers.
        /// </summary>
        public static List<ImageTypeInfo> GetList()
        {
            List<ImageTypeInfo> items = new List<ImageTypeInfo>();
            ImageTypeInfo item = new ImageTypeInfo();
            item.Type = (int)RegionType.抛弃区域;
            item.Name = "舍弃区域";
            items.Add(item);
            item = new ImageTypeInfo();
            item.Type = (int)RegionType.涂抹区域;
            item.Name = "考生信息识别区";
            items.Add(item);
            item = new ImageTypeInfo();
            item.Type = (int)RegionType.会审区域;
            item.Name = "教师评阅屏蔽区";
            items.Add(item);
            item = new ImageTypeInfo();
            item.Type = (int)RegionType.客观题;
            item.Name = "客观题(机器识别)";
            items.Add(item);
            item = new ImageTypeInfo();
            item.Type = (int)RegionType.主观评分;
            item.Name = "主观题(评分识别)";
            items.Add(item);
            item = new ImageTypeInfo();
            item.Type = (int)RegionType.主观题;
            item.Name = "主观题(在线评阅)";
            items.Add(item);
            return items;
        }
    }
}
