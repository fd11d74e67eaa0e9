/*
 * Splits a PSI section into 188-byte transport packets on a given PID, and also makes null packets
 * and changes the PID or continuity counter of existing packets. Each instance keeps its own
 * continuity counter, and every header it builds advances that counter, so packets for one PID
 * need to come from one instance in order; PackageGenerators keeps one instance per stream and
 * PID. Payload bytes left unused are filled from the shared 184-byte 0xFF block.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DTVProcess
{
    /// <summary>
    /// 将section转换为188字节的TS分组 (4字节头信息 + 184字节负载)
    /// </summary>
    public class SectionToPackageBLL
    {
        /// <summary>
        /// 多线程锁定
        /// </summary>
        private static object lockObject = new object();

        /// <summary>
        /// 184字节的0xFF填充数据
        /// </summary>
        public static readonly byte[] PackageFF;


        static SectionToPackageBLL()
        {
            PackageFF = new byte[184];
            for (byte i = 0; i < PackageFF.Length; i++)
            {
                PackageFF[i] = 0xFF;
            }
        }

        /// <summary>
        /// Byte 1 holds payload_unit_start in bit 6 and a fixed bit 5 (0x20) above the top five PID
        /// bits; byte 3 uses 0x10 for payload only, with no adaptation field, and the counter in
        /// its low nibble; PID 0x10 as a first packet gives 47 60 10 and then the counter.
        /// </summary>
        private byte[] GeneratePackageHeader(UInt16 PID, bool StartPackage)
        {
            byte[] result = new byte[4];

            //报头标识
            result[0] = 0x47;

            byte b1 = 0x0;
            byte b2 = (byte)((StartPackage ? 1 : 0) << 6);
            byte b3 = 0x20;
            byte b4 = (byte)((PID & 0x1FFF) >> 8);

            result[1] = (byte)(b1 | b2 | b3 | b4);

            result[2] = (byte)(PID & 0xFF);

            byte b5 = 0x0;
            byte b6 = 0x10;

            //线性往上增加
            byte b7;

            // The counter value is used first and then advanced, wrapping after 15, so headers
            // count 0 to 15 and then start again at 0.
            b7 = (byte)(continuity_counter++ & 0xF);

            if (continuity_counter > 0xF)
            {
                continuity_counter = 0;
            }

            result[3] = (byte)(b5 | b6 | b7);

            return result;
        }

        /// <summary>
        /// 锁定这个数字 Continuity_Counter
        /// </summary>
        private byte continuity_counter = 0x00;

        /// <summary>
        /// 获取一个188空包
        /// </summary>
        /// <returns></returns>
        public byte[] GenerateEmptyPackage()
        {
            // A null packet uses PID 0x1FFF but still advances this instance's counter.
            byte[] header = GeneratePackageHeader(0x1FFF, false);
            return header.Concat(PackageFF).ToArray<byte>();
        }

        /// <summary>
        /// 重新设置分组的PID
        /// </summary>
        /// <param name="package"></param>
        /// <param name="newPID"></param>
        public void ReSetPackagePID(byte[] package, UInt16 newPID)
        {
            // The 0xE0 mask keeps the three flag bits above the PID.
            byte pidHigh = (byte)((newPID & 0x1FFF) >> 8);
            package[1] = (byte)((package[1] & 0xE0) | pidHigh);
            package[2] = (byte)(newPID & 0xFF);
        }

        /// <summary>
        /// 将section转化为package
        /// </summary>
        /// <param name="SectionData"></param>
        /// <param name="PID"></param>
        /// <returns></returns>
        public IList<byte[]> SectionConvertPackage(byte[] SectionData, UInt16 PID)
        {
            IList<byte[]> packagesResult = new List<byte[]>();

            if (SectionData == null || SectionData.Length == 0)
            {


                return packagesResult;

            }

            // The total bytes sent are the value from GetSectionLength plus the 3 bytes that come
            // before the length field.
            UInt16 sectionDataLength = DTVProcess.CRCGenerator.GetSectionLength(SectionData);

            //3个字节为头信息
            sectionDataLength += 3;

            int i = 0;

            // The first packet has pointer field 0, so the section starts right after it with 183
            // payload bytes, and later packets carry 184; a 1024-byte total gives 183 + 4 × 184 =
            // 919 bytes, then a sixth packet with 105 bytes and 79 bytes of 0xFF.
            while (i < sectionDataLength)
            {
                byte[] package = new byte[188];

                //头4字节
                if (packagesResult.Count == 0)
                {
                    byte[] headerBytes = GeneratePackageHeader(PID, true);
                    if (headerBytes.Length != 4)
                    {
                        throw new Exception("Generate package header error, error length : " + headerBytes.Length);
                    }
                    Array.Copy(headerBytes, package, 4);

                    //放入指针
                    package[4] = 0;

                    // The count is at most 184, so it fits in a byte.
                    byte countLast = (byte)((i + 183 > sectionDataLength) ? sectionDataLength - i : 183);

                    //将section放到新的包中
                    Array.Copy(SectionData, i, package, 5, countLast);
                    //叠加
                    i += countLast;
                    //填充 (小于 183字节)
                    Array.Copy(PackageFF, 0, package, countLast + 5, 183 - countLast);

                }
                else
                {

                    byte[] headerBytes = GeneratePackageHeader(PID, false);
                    if (headerBytes.Length != 4)
                    {
                        throw new Exception("Generate package header error, error length : " + headerBytes.Length);
                    }
                    Array.Copy(headerBytes, package, 4);
                    byte countLast = (byte)((i + 184 > sectionDataLength) ? sectionDataLength - i : 184);

                    //将section放到新的包中
                    Array.Copy(SectionData, i, package, 4, countLast);
                    //叠加
                    i += countLast;
                    //填充 (小于 184字节)
                    Array.Copy(PackageFF, 0, package, countLast + 4, 184 - countLast);
                }
                packagesResult.Add(package);
            }
            return packagesResult;
        }

        /// <summary>
        /// 改变PKT的计数循环次数
        /// </summary>
        /// <param name="pkt"></param>
        /// <param name="ContinuityCounter"></param>
        public void ChangePKTContinuityCounter(byte[] pkt, int ContinuityCounter)
        {
            if (pkt == null)
            {
                throw new Exception("pkt valid");
            }
            if (pkt.Length != 188)
            {
                throw new Exception("NOT 188 or 204");
            }

            // The high nibble (scrambling and adaptation bits) is kept and only the counter is
            // replaced, so a count of 17 is stored as 1.
            byte k = pkt[3];
            pkt[3] = (byte)((k & 0xF0) | (ContinuityCounter % 16));
        }
    }

}
