/*
 * Holds byte helpers: CalcByteCount is an extension on a list of byte arrays, and ToByteArray
 * appends values to a byte list.
 */
using System;
using System.Collections.Generic;

namespace DTVProcess
{
    /// <summary>
    /// 工具类
    /// </summary>
    public static class Tool
    {
        /// <summary>
        /// 计算数组的字节数
        /// </summary>
        /// <param name="lst"></param>
        /// <returns></returns>
        public static int CalcByteCount(this IList<byte[]> lst)
        {
            // Total byte count over all arrays.
            int result = 0;
            // Each byte is counted one at a time, so the result equals the sum of the array
            // lengths.
            foreach (byte[] item in lst)
            {
                foreach (byte item2 in item)
                {
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// 数据转换为数组
        /// </summary>
        /// <param name="array"></param>
        public static void ToByteArray(UInt32 data, ref IList<byte> array)
        {
            // The value is written most significant byte first, so 0x01020304 gives 01 02 03 04.
            array.Add((byte)(data >> 24));
            array.Add((byte)((data >> 16) & 0xFF));
            array.Add((byte)((data >> 8) & 0xFF));
            array.Add((byte)((data) & 0xFF));
        }
        public static void ToByteArray(byte data, ref IList<byte> array)
        {
            array.Add(data);
        }
    }
}
