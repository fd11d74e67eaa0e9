/*
 * Exposes native functions from two DLLs; each takes a raw byte pointer to a file path, so callers
 * need unsafe code and a pinned buffer, and get back the native int result.
 */
using System;
using System.Runtime.InteropServices;

namespace Creator
{
    public class NullPacketInterface
    {
        //======插入空包=======
        [DllImport("tsinfo_dll.dll", EntryPoint = "insert_null_pkt", CallingConvention = CallingConvention.Cdecl)]
        public extern unsafe static int insert_null_pkt(Byte* pfile_name);
        /// <summary>
        /// Same single-pointer signature as insert_null_pkt, bound to a different export of
        /// tsinfo_dll.dll.
        /// </summary>
        [DllImport("tsinfo_dll.dll", EntryPoint = "filter_null_pkt", CallingConvention = CallingConvention.Cdecl)]
        public extern unsafe static int filter_null_pkt(Byte* pfile_name);
        [DllImport("tsinfo_dll.dll", EntryPoint = "creat_file_ts_info", CallingConvention = CallingConvention.Cdecl)]
        public extern unsafe static int creat_file_ts_info(Byte* pfile_name);
        /// <summary>
        /// Comes from TSInfo.dll rather than tsinfo_dll.dll, and passes three UInt32 values by
        /// value after the path pointer.
        /// </summary>
        [DllImport("TSInfo.dll", EntryPoint = "My3558TSInfoSet", CallingConvention = CallingConvention.Cdecl)]
        public extern unsafe static int My3558TSInfoSet(Byte* pFilePath,
                                                        UInt32 nKey,
                                                        UInt32 nMode,
                                                        UInt32 nTSRate);
        
    }
}
