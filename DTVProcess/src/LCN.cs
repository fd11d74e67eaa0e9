using System;

namespace DTVProcess
{
    /// <summary>
    /// LCN映射描述符
    /// </summary>
    [Serializable]
    public class LCN
    {
        /// <summary>
        /// Gets or Sets the _ServiceID.
        /// </summary>
        private Int32 _ServiceID;
        /// <summary>
        /// Gets or Sets the _LCN10.
        /// </summary>
        private Boolean _LCN10;
        /// <summary>
        /// Gets or Sets the _visibleFlag.
        /// </summary>
        private Boolean _visibleFlag;
        /// <summary>
        /// Gets or Sets the _logical_channel_number.
        /// </summary>
        private Int32 _logical_channel_number;

        public Int32 ServiceID
        {
            get { return _ServiceID; }
            set { _ServiceID = value; }
        }
        public Boolean LCN10
        {
            get { return _LCN10; }
            set { _LCN10 = value; }
        }
        public Boolean IsVisible
        {
            get { return _visibleFlag; }
            set { _visibleFlag = value; }
        }
        public Int32 logical_channel_number
        {
            get { return _logical_channel_number; }
            set { _logical_channel_number = value; }
        }

    }
}
