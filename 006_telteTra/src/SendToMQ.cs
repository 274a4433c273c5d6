/*
 * Groups four string properties, each empty by default, into one object.
 */
namespace telteTra
{
    public class SendToMQ
    {
        public string ru { get; set; } = "";
        public string examguid { get; set; } = "";
        public string km { get; set; } = "";
        public string file { get; set; } = "";
    }
}
