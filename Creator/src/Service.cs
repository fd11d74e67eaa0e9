/*
 * Holds one service's identifiers and names, all as plain strings, with no parsing or checks.
 */
namespace Creator
{
    public class Service
    {
        public string ServiceID { get; set; }
        public string ServiceName { get; set; }
        public string ServiceProvider { get; set; }
        public string OriginalNetworkID { get; set; }
        public string TSID { get; set; }
        public string PmtID { get; set; }
    }
}
