/*
 * Builds network information table sections from network settings and a list of transport stream
 * entries, and builds logical channel number and private data specifier descriptors as byte
 * sequences. GetSections lays out the table id, the transport stream loop and four 0xFF bytes for
 * the CRC, and it splits entries across sections of at most 1024 bytes. GenerateNITSections then
 * writes the length, network id, version and section numbering into each section before
 * CRCGenerator sets its CRC. The descriptor builders work on their own and share no state with the
 * section builders.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DTVProcess
{
    /// <summary>
    /// 依据节目信息生成NIT表
    /// </summary>
    public class NITGeneratorBLL
    {
        public static IList<byte[]> GenerateNITSections(NitInfo nit, IList<TsInfo> args)
        {
            IList<byte[]> result = new List<byte[]>();

            // 1024 is the largest size of one section, counting its four CRC bytes.
            IList<byte[]> temp = GetSections(nit, args, 1024);

            int total = temp.Count;
            total = total & 0xFFF;

            for (int i = 0; i < total; i++)
            {
                byte[] resultValue = temp[i];

                #region 组Section结构
                // section_length counts the bytes after byte 2, so a 1024-byte section stores 1021
                // = 0x3FD as 0xF3 0xFD, with 0xF0 setting the four high flag and reserved bits.
                resultValue[1] = (byte)(0xF0 | ((resultValue.Length - 3) >> 8));
                resultValue[2] = (byte)((resultValue.Length - 3) & 0xff);

                resultValue[3] = (byte)((nit.NetworkId >> 8) & 0xff);
                resultValue[4] = (byte)(nit.NetworkId & 0xff);

                // The version goes in bits 1 to 5 and current_next_indicator is bit 0, so version
                // 5 gives 0xC0 | 0x0A | 0x01 = 0xCB.
                resultValue[5] = (byte)(0xC0 | ((nit.VersionNumber & 0x1F) << 1) | 0x01);

                // Sections are numbered from 0, so with three sections the numbers are 0, 1 and 2,
                // and last_section_number is 2.
                resultValue[6] = (byte)i;

                resultValue[7] = (byte)(total - 1);
                #endregion


                #region CRC赋值
                // All header bytes are written before this call, so a CRC taken over the section
                // sees them in their final form.
                CRCGenerator.SetSectionCRC(resultValue);
                #endregion

                result.Add(resultValue);

            }

            return result;
        }

        #region 获取原始Section内容

        /// <summary>
        /// TSIndex and TDIndex carry over from one section to the next, so the entries continue in
        /// order across sections; each new section starts again with its own header and loop
        /// length.
        /// </summary>
        private static IList<byte[]> GetSections(NitInfo nit, IList<TsInfo> TSInfos, int sectionLength)
        {
            IList<byte[]> result = new List<byte[]>();
            IList<byte> temp = new List<byte>();

            int TSIndex = 0;
            int TDIndex = 0;

            int descriptorsLengthIndex = 0;
            int byteCountDescriptors = 0;
            int byteCountTransports = 0;

            int transportsLengthIndex = 0;
            int des_len = 0;
            byte[] header;

            while (true)
            {
                temp = new List<byte>();
                header = new byte[10];

                // Byte 0 is table id 0x40, and bytes 1 to 7 stay zero until GenerateNITSections
                // fills them in.
                header[0] = 0x40;

                #region 拷贝数组

                ArrayToList(header, temp);

                #endregion

                des_len = 0;

                // network_descriptors_length is always 0, so sections carry no network
                // descriptors, and 0xF0 sets the reserved bits.
                temp[8] = (byte)(0xF0 | ((des_len >> 8) & 0x0f));
                temp[9] = (byte)(des_len & 0xFF);
                // The two bytes for transport_stream_loop_length start at index 10 and are written
                // once the loop has ended and the size is known.
                transportsLengthIndex = temp.Count;
                byteCountTransports = 0;

                temp.Add(0xF0);
                temp.Add(0x00);

                // The increment and the reset of TDIndex run only when a stream's descriptors all
                // fit; a break leaves both indexes on the first unwritten item, so the next
                // section repeats that stream's ids and goes on from that descriptor.
                for (; TSIndex < TSInfos.Count; TSIndex++, TDIndex = 0)
                {

                    // This leaves room for the 6-byte entry header and the 4 CRC bytes, plus 2
                    // more bytes.
                    if (temp.Count + 2 + 4 + 6 > sectionLength)
                    {
                        break;
                    }

                    temp.Add((byte)((TSInfos[TSIndex].TsId >> 8) & 0xff));
                    temp.Add((byte)(TSInfos[TSIndex].TsId & 0xff));

                    temp.Add((byte)((TSInfos[TSIndex].OriginalNetworkId >> 8) & 0xff));

                    temp.Add((byte)(TSInfos[TSIndex].OriginalNetworkId & 0xff));

                    descriptorsLengthIndex = temp.Count;
                    temp.Add(0);
                    temp.Add(0);

                    byteCountTransports += 6;
                    byteCountDescriptors = 0;

                    for (; TDIndex < TSInfos[TSIndex].Descriptors.Count; TDIndex++)
                    {
                        // A descriptor goes in only if it still fits with the 4 CRC bytes, and
                        // descriptors are never split across sections.
                        if (temp.Count + 4 + TSInfos[TSIndex].Descriptors[TDIndex].Length > sectionLength)
                        {
                            break;
                        }

                        ArrayToList(TSInfos[TSIndex].Descriptors[TDIndex], temp);

                        byteCountDescriptors += TSInfos[TSIndex].Descriptors[TDIndex].Length;
                    }

                    byteCountTransports += byteCountDescriptors;

                    // The descriptors length is a 12-bit value under four reserved bits set to 1.
                    temp[descriptorsLengthIndex] = (byte)(0xf0 | ((byteCountDescriptors >> 8) & 0x0f));
                    temp[descriptorsLengthIndex + 1] = (byte)(byteCountDescriptors & 0xFF);

                    if (TDIndex < TSInfos[TSIndex].Descriptors.Count)
                    {
                        break;
                    }
                }

                temp[transportsLengthIndex] = (byte)(0xF0 | ((byteCountTransports >> 8) & 0x0f));
                temp[transportsLengthIndex + 1] = (byte)(byteCountTransports & 0xFF);

                AddCRC(result, temp);

                // An empty list still gives one 16-byte section: a 10-byte header, 2 bytes of loop
                // length and 4 CRC bytes.
                if (TSIndex >= TSInfos.Count)
                {
                    break;
                }
            }

            return result;
        }

        private static void AddCRC(IList<byte[]> resultValue, IList<byte> temp)
        {
            // Four 0xFF bytes are added in the CRC position, so the array has its final length
            // before the header and CRC are written.
            temp.Add(0xFF);
            temp.Add(0xFF);
            temp.Add(0xFF);
            temp.Add(0xFF);
            resultValue.Add(temp.ToArray<byte>());
        }

        private static void ArrayToList(byte[] resource, IList<byte> returnLst)
        {
            foreach (byte item in resource)
            {
                returnLst.Add(item);
            }
        }

        #endregion

        #region LCN描述符构建

        /// <summary>
        /// Writes tag 0x83, then a length byte, then 4 bytes per entry: the service id, a flags and
        /// high-bits byte, and the low byte of the number.
        /// </summary>
        public static IList<byte> GenerateLCNdes(IList<LCN> lcns)
        {
            byte[] result = new byte[lcns.Count * 4 + 2];

            result[0] = 0x83;

            result[1] = 0x00;

            int i = 2;

            int visibleFlag = 0;

            int reserve;

            foreach (LCN item in lcns)
            {
                int serviceID = item.ServiceID;
                visibleFlag = item.IsVisible ? 1 : 0;
                reserve = 0;
                int LCN = item.logical_channel_number;
                // With LCN10, bits 6 to 2 are set and the number has 10 bits, so visible 300
                // (0x12C) gives 0xFD 0x2C; otherwise bit 6 is set and the number has 14 bits, so
                // visible 5 gives 0xC0 0x05.
                if (item.LCN10)
                {
                    reserve = (byte)(visibleFlag << 7);
                    reserve = (byte)(reserve | 0x7C);
                    reserve = (byte)(reserve | ((LCN >> 8) & 3));
                }
                else
                {
                    reserve = (byte)((visibleFlag << 7) | 0x40 | (((byte)(LCN >> 8)) & 0x3F));
                }


                result[i] = (byte)(serviceID >> 8);
                i++;

                result[i] = (byte)(serviceID & 0xFF);
                i++;

                result[i] = (byte)reserve;
                i++;

                result[i] = (byte)(LCN & 0xFF);
                i++;
            }


            // The length byte is 4 times the number of entries, so three entries give 12 and a
            // 14-byte descriptor.
            result[1] = (byte)(i - 2);

            return result;
        }
        #endregion

        /// <summary>
        /// Gives 6 bytes: tag 0x5F, length 4, then the value most significant byte first, so
        /// 0x12345678 gives 5F 04 12 34 56 78.
        /// </summary>
        public static IList<byte> GetPrivateDataSepcifierDes(uint data)
        {
            byte tag = 0x5F;
            byte length = 0x04;
            IList<byte> result = new List<byte>();
            DTVProcess.Tool.ToByteArray(tag, ref result);
            DTVProcess.Tool.ToByteArray(length, ref result);
            DTVProcess.Tool.ToByteArray(data, ref result);
            return result;


        }
    }
}
