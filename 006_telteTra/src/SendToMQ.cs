namespace telteTra
{
    /// <summary>
    /// Every field defaults to an empty string, never null.
    /// </summary>
    public class SendToMQ
    {
        public string EntryCode { get; set; } = "";
        public string examguid { get; set; } = "";
        public string Subject { get; set; } = "";
        public string file { get; set; } = "";
    }
}
