using System;

namespace DTVProcess
{
    /// <summary>
    /// Network-level values for the NIT. Only NetworkId and VersionNumber are written, and only the
    /// low 5 bits of the version.
    /// </summary>
    public class NitInfo
    {
        /// <summary>
        /// Gets or Sets the Nit_id.
        /// </summary>
        private Int32 _networkId;
        /// <summary>
        /// Gets or Sets the _networkName 网络名称.
        /// </summary>
        private String _networkName;
        /// <summary>
        /// Gets or Sets the _versionNumber 版本号.
        /// </summary>
        private Int32 _versionNumber;


        public Int32 NetworkId
        {
            get { return _networkId; }
            set { _networkId = value; }
        }

        public String NetworkName
        {
            get { return _networkName; }
            set { _networkName = value; }
        }

        public Int32 VersionNumber
        {
            get { return _versionNumber; }
            set { _versionNumber = value; }
        }

    }


}
