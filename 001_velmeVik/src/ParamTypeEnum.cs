namespace velmeVik
{
    /// <summary>
    /// 链接参数 type 的取值（0~3）：0 先下载配置文件再启动小程序，其余把链接原样传给小程序
    /// </summary>
    public enum ParamTypeEnum
    {
        ConfigFile = 0
    }
}
