/*
 * Finds where transport-stream packets start in a file and whether they are 188 or 204 bytes long,
 * then estimates the stream bit rate from the first two PCR values found on one PID.
 * TSFile_GetPktTypeOffset runs first, and its packet length and start offset are passed to
 * TSFile_GetBitRate by reference, as WriteNITtoTS does. Each method opens the file read-only for
 * the call and returns 0 when the file is missing or nothing usable is found.
 */
using System;

namespace DTVProcess
{
    public class CalcRate
    {

        /// <summary>
        /// 获取TS包格式
        /// </summary>
        /// <param name="tsfilePath">TS文件路径</param>
        /// <param name="pnType188204">188还是204</param>
        /// <param name="pnOffset">如果不从头开始，则返回TS头的偏移值</param>
        /// <returns>返回获取情况，0表示失败，1表示成功</returns>
        public int TSFile_GetPktTypeOffset(string tsfilePath, ref int pnType188204, ref int pnOffset)
        {
            // Each read takes one packet of at most 204 bytes into this buffer.
            byte[] bs = new byte[400];
            int nByte = 0;
            int nPktLen = 0;
            int j = 0;
            int nOffset = 0;
            int nRet = 0;
            int nTSPktType = 0;

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(tsfilePath);
            if (!fileInfo.Exists)
            {
                return 0;
            }
            // Tries 188 and then 204, because 188 + 16 = 204 and the next step, 220, ends the
            // loop.
            for (nPktLen = 188; nPktLen < 205; nPktLen = nPktLen + 16)
            {
                using (System.IO.FileStream stream = System.IO.File.OpenRead(tsfilePath))
                {
                    // Start offsets 0 to 204 cover every position inside one packet of either
                    // length.
                    for (nOffset = 0; nOffset <= 204; nOffset++)
                    {
                        nTSPktType = 0;
                        stream.Seek(nOffset, System.IO.SeekOrigin.Begin);

                        // An offset is accepted only if ten packets in a row at this length each
                        // begin with the sync byte 0x47, and one miss rejects it.
                        for (j = 0; j < 10; j++)
                        {
                            nRet = stream.Read(bs, 0, nPktLen);
                            // A short read returns 0 at once, so a file shorter than the offset
                            // plus ten packets fails the whole search.
                            if (nRet != nPktLen)
                            {
                                return 0;
                            }
                            if (bs[0] != 0x47)
                            {
                                nTSPktType = 1;
                                break;
                            }
                        }

                        if (nTSPktType == 1)
                        {
                            continue;
                        }
                        else
                        {
                            // The ref results are written only on success, so on failure they keep
                            // the caller's values.
                            pnType188204 = nPktLen;
                            pnOffset = nOffset;
                            return 1;
                        }
                    }
                }
            }

            return 0;
        }


        /// <summary>
        /// 获取TS流的码率
        /// </summary>
        /// <param name="fileSource"></param>
        /// <param name="nPkT188204">188还是204类型的暂不确定</param>
        /// <param name="nTSOffset">如果不从第一个字节开始，则偏移量</param>
        /// <returns></returns>
        public int TSFile_GetBitRate(string fileSource, ref int nPkT188204, ref int nTSOffset)
        {
            int i = 0;
            int j = 0;
            int nIndex = 0;
            int nPid = 0;
            int nPid1 = 0;
            int nPcrFlag = 0;
            int nAdaptationFieldLength = 0;
            long llPcr = 0;
            long llPcr1 = 0;
            long llPcrbase = 0;
            long llPcrext = 0;
            long llPcrDiff;
            byte[] pBuf = new byte[204];
            double dBitRate;
            int nBitRate;

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileSource);
            // Only the lengths 188 and 204 are accepted, so the packet length found by
            // TSFile_GetPktTypeOffset is the expected input.
            if (!fileInfo.Exists || (nPkT188204 != 188 && nPkT188204 != 204))
                return 0;
            using (System.IO.FileStream stream = System.IO.File.OpenRead(fileSource))
            {
                stream.Seek(nTSOffset, System.IO.SeekOrigin.Begin);

                nPid1 = 0;
                llPcr1 = 0;
                // j counts packets read since the last loss of sync, i holds j at the first PCR,
                // and a PID of 0 means no PID is locked yet.
                nPid = j = i = 0;

                while (stream.Read(pBuf, 0, nPkT188204) == nPkT188204)
                {
                    j++;
                    // A bad sync byte clears all state, because the packet count between two PCRs
                    // must come from an unbroken run of aligned packets.
                    if (pBuf[0] != 0x47)
                    {
                        nPid1 = 0;
                        llPcr1 = 0;
                        nPid = j = i = 0;
                        continue;
                    }

                    // Only unscrambled packets with an adaptation field (adaptation_field_control 2
                    // or 3) are used; the shift also takes in the scrambling bits.
                    if ((pBuf[3] >> 5) != 1)
                    {
                        continue;
                    }

                    nPid1 = ((pBuf[1] << 8) | pBuf[2]) & 0x1FFF;
                    // Once a PID is locked, packets on any other PID are skipped before their
                    // adaptation field is parsed.
                    if (nPid > 0 && nPid != nPid1)
                    {
                        continue;
                    }

                    nIndex = 4;

                    // Byte 4 is adaptation_field_length, and a zero-length field has no flags
                    // byte, so no PCR.
                    nAdaptationFieldLength = pBuf[nIndex++];
                    if (nAdaptationFieldLength <= 0)
                    {
                        continue;
                    }

                    // Bit 4 of the adaptation field flags byte is the PCR flag.
                    nPcrFlag = (pBuf[nIndex++] >> 4) & 0x01;
                    if (nPcrFlag <= 0)
                    {
                        continue;
                    }



                    // The first PID seen with a PCR becomes the only PID measured.
                    if (nPid <= 0)
                        nPid = nPid1;

                    if (nPid != nPid1)
                    {
                        continue;
                    }



                    llPcrbase = llPcrext = 0;

                    // The 33-bit base takes four bytes plus the top bit of the fifth, and the
                    // 9-bit extension takes the low bit of the fifth plus the sixth byte, giving a
                    // 27 MHz count; base 90000 with extension 0 gives 27,000,000, one second.
                    llPcrbase = ((long)pBuf[nIndex] << 24) | ((long)pBuf[nIndex + 1] << 16) | ((long)pBuf[nIndex + 2] << 8) | pBuf[nIndex + 3];
                    llPcrbase = (llPcrbase << 1) | (long)(pBuf[nIndex + 4] >> 7);
                    llPcrext = ((pBuf[nIndex + 4] & 0x01) << 8) | pBuf[nIndex + 5];
                    llPcr = llPcrbase * 300 + llPcrext;

                    // The first PCR is stored and the second one ends the method, so only the
                    // first two PCRs on the PID are used.
                    if (llPcr1 > 0)
                    {
                        if (llPcr > llPcr1)
                            llPcrDiff = llPcr - llPcr1;
                        else
                        {
                            // Handles the PCR counter wrapping past 2^33 * 300.
                            llPcrDiff = (Int64)0x0000000200000000 * 300 - (llPcr1 - llPcr);
                        }
                        // Bits sent between the two PCRs divided by seconds: 1000 packets of 188
                        // bytes over 2,700,000 ticks (0.1 s) gives 1,504,000 / 0.1 = 15,040,000
                        // bit/s, truncated to an int.
                        dBitRate = (j - i) * nPkT188204 * 8 / ((double)llPcrDiff / (300 * 90000));
                        nBitRate = (Int32)(dBitRate);
                        return nBitRate;
                    }
                    else
                    {
                        llPcr1 = llPcr;
                        i = j;
                    }
                }
            }
            // Returns 0 when fewer than two PCRs are found.
            return 0;
        }
    }
}
