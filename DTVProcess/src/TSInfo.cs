using System;
using System.Collections.Generic;

namespace DTVProcess
{
    /// <summary>
    /// TS的Info信息
    /// </summary>
    public class TsInfo
    {
        /// <summary>
        /// Gets or Sets the _TSId.
        /// </summary>
        private Int32 _tsId;
        /// <summary>
        /// Gets or Sets the _originalNetworkId.
        /// </summary>
        private Int32 _originalNetworkId;
        /// <summary>
        /// Gets or Sets the _descriptors.
        /// </summary>
        private IList<byte[]> _descriptors;

        public Int32 TsId
        {
            get { return _tsId; }
            set { _tsId = value; }
        }

        public Int32 OriginalNetworkId
        {
            get { return _originalNetworkId; }
            set { _originalNetworkId = value; }
        }


        public IList<byte[]> Descriptors
        {
            get { return _descriptors; }
            set { _descriptors = value; }
        }
    }
}
