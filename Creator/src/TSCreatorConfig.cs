using System.Collections.Generic;
using DTVProcess;

namespace Creator
{
    /// <summary>
    /// Every setting of one Create, as the main window holds it and ProcessXML saves it.
    /// </summary>
    public class TSCreatorConfig
    {
        public List<MyFile> FileNames { get; set; }
        public string AudioPath { get; set; }
        /// <summary>
        /// The output .ts file.
        /// </summary>
        public string SavingDir { get; set; }
        public int PictureDuration { get; set; }
        public int ServiceID { get; set; }
        public string ServiceName { get; set; }
        public string ServiceProvider { get; set; }
        public int PmtPID { get; set; }
        public int TSID { get; set; }
        public int OriginalNetworkID { get; set; }
        public int NITVersionNumber { get; set; }
        public List<LCN> LCNs { get; set; }
        public uint PrivateData { get; set; }
        /// <summary>
        /// Milliseconds between two NIT repeats.
        /// </summary>
        public int NITSendingInterval { get; set; }
        public string OutputSize { get; set; }
        /// <summary>
        /// Video bitrate in Mbit/s.
        /// </summary>
        public int OutputQuality { get; set; }
        /// <summary>
        /// Mux rate in Mbit/s.
        /// </summary>
        public decimal Rate { get; set; }
        public bool H264 { get; set; }
        public bool FilterNullPKT { get; set; }
        /// <summary>
        /// Size of each piece in MiB; 0 leaves the output whole.
        /// </summary>
        public decimal FileSeparatedSize { get; set; }
        public bool RememberSetting { get; set; }
    }
}
