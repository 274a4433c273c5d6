namespace telteTra
{
    /// <summary>
    /// Stand-in for the ISR ("五岳鑫") scanner vendor's setting SDK that Twain.cs calls before it opens an ISR source.
    /// The SDK and its scanners cannot be had here, so setting the capabilities fails with the reason; Twain.cs then
    /// posts its "ISR setting failed" message (0x7017) as it does when the SDK refuses.
    /// </summary>
    public class ISRSetting
    {
        public static ISRSetting Instance { get; } = new ISRSetting();

        public bool SetCapbilities(int dpi, int side, int color, int single, out string msg)
        {
            msg = string.Format("ISR SDK not available (dpi:{0},side:{1},color:{2},single:{3})", dpi, side, color, single);
            return false;
        }
    }
}
