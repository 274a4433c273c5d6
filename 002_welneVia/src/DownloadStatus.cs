namespace welneVia
{
    /// <summary>
    /// 开始下载的参数
    /// </summary>
    public class DownloadStarting
    {
        public int ResponseCount { get; set; }
        /// <summary>
        /// 磁盘剩余空间（MB）
        /// </summary>
        public double FreeSpace { get; set; }
        public string DstDir { get; set; }
        public int ThreadCount { get; set; }
        public string StartTime { get; set; }
    }

    /// <summary>
    /// 下载进度
    /// </summary>
    public class DownloadRunning
    {
        public int TotalResponseCount { get; set; }
        public int CurrentResponseCount { get; set; }
        public double CurrentMegaBytes { get; set; }
        public double FreeSpace { get; set; }
        public string StartTime { get; set; }
    }
}
