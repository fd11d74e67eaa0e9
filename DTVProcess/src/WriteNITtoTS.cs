/*
 * Inserts NIT packets into a transport stream file by copying it packet by packet into a new file
 * and putting the NIT packets in place of null packets. The NIT sections are first turned into
 * packets on the NIT PID. The source's packet layout and bit rate, found with CalcRate, set how
 * many packets make up one repeat interval, and within each interval the NIT packets are used
 * again from the start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
namespace DTVProcess
{
    public class WriteNITtoTS
    {
        /// <summary>
        /// 写TS中
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destinationFile"></param>
        /// <param name="nitSections"></param>
        /// <param name="nitInterval"></param>
        public static void WriteNIT(string sourceFile, string destinationFile, IList<byte[]> nitSections, int nitInterval)
        {
            // A missing source file raises an exception before any output file is created.
            FileInfo sourceFI = new System.IO.FileInfo(sourceFile);
            if (!sourceFI.Exists)
            {
                throw new Exception("File For WriteNIT Not Exist");
            }
            SectionToPackageBLL bll = new SectionToPackageBLL();
            //将section转换成 分组
            List<byte[]> listByte = new List<byte[]>();
            foreach (byte[] sectionByte in nitSections)
            {
                // All sections go through one converter, and the continuity counters set here are
                // overwritten when the packets are written.
                listByte.AddRange(bll.SectionConvertPackage(sectionByte, (UInt16)TableTypePID.NIT));
            }
            //这四行代码 用于 计算 多路复用码率 用于处理空包以何种速度写入TS
            CalcRate cr = new CalcRate();
            int pkt = 0;
            int offset = 0;
            cr.TSFile_GetPktTypeOffset(sourceFile, ref pkt, ref offset);
            // The rate sets count, the number of packets sent in nitInterval milliseconds:
            // 15,040,000 bit/s and 100 ms give 15,040,000 × 0.1 / 8 / 188 = 1000, and a rate of 0
            // gives 1.
            int rate = cr.TSFile_GetBitRate(sourceFile, ref pkt, ref offset);

            //计算每隔几个分组 写入 NIT
            int count = Math.Max(1, (int)(rate * (nitInterval / 1000.0) / 8 / 188));

            using (System.IO.FileStream stream = System.IO.File.OpenRead(sourceFile))
            {
                //跳过TS头之前的偏移
                int i = 0;
                // Only whole 188-byte packets after the offset are copied, so bytes before the
                // offset and any short packet at the end are left out of the output.
                stream.Seek(offset, SeekOrigin.Begin);
                //取得文件内有多少{长度为188的分组}
                long length = (stream.Length - offset) / 188;
                //本区间内 已经写入的 listByte 分组数
                int j = 0;
                //在目标分组内 已经写入多少 NIT Section
                int writeCountOfNITSection = 0;
                // Each null packet takes the next NIT packet while j is below the NIT packet
                // count, and j goes back to 0 whenever i is a multiple of count, so the NIT
                // packets repeat about once per interval and null packets beyond one full set stay
                // as they are.
                using (System.IO.FileStream outputFileStream = new FileStream(destinationFile, FileMode.Create, FileAccess.Write))
                {
                    //读取文件内容 并加以替换
                    for (; i < length ; i++)
                    {
                        //创建一个188的分组
                        byte[] t = new byte[188];
                        //当文件读取出分组时候
                        if (stream.Read(t, 0, 188) > 0)
                        {
                            //当分组检测到为空包时，往分组内写入NIT section
                            if (IsNullPacket(t) && j < listByte.Count)
                            {
                                //替换
                                t = listByte[j];
                                //修正分组的循环计数器
                                bll.ChangePKTContinuityCounter(t, writeCountOfNITSection);
                                //叠加
                                j++;
                                // This count never resets, so the counters on inserted packets run
                                // from 0 to 15 across the whole file; the array changed is the one
                                // held in listByte, and it is written before it is used again.
                                writeCountOfNITSection++;
                            }
                            //当循环次数i 整除计算得出的空包平均写入区间
                            if (i % count == 0)
                            {
                                //写入NIT section的分组数置0
                                j = 0;
                            }
                        }
                        //写文件
                        outputFileStream.Write(t, 0, 188);
                    }
                }
            }
        }


        /// <summary>
        /// 判断某个分组是否为空包分组
        /// </summary>
        /// <param name="b188"></param>
        /// <returns></returns>
        static bool IsNullPacket(byte[] b188)
        {
            if (b188.Length != 188)
            {
                throw new Exception("Not 188");
            }
            // The PID is the low five bits of byte 1 followed by byte 2, and null packets use PID
            // 0x1FFF.
            byte pidHigh = (byte)(b188[1] & 0x1F);
            byte pidLow = (b188[2]);
            if (pidHigh == 0x1F && pidLow == 0xFF)
            {
                return true;
            }
            return false;
        }
    }
}
