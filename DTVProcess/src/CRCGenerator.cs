using System;

namespace DTVProcess
{
    /// <summary>
    /// Section helpers: the MPEG-2 CRC-32 of a section and its section_length field.
    /// </summary>
    public static class CRCGenerator
    {
        /// <summary>
        /// CRC-32/MPEG-2: polynomial 0x04C11DB7, initial value 0xFFFFFFFF, no reflection, no final
        /// XOR.
        /// </summary>
        private static readonly UInt32[] CRCTable = CreateTable();

        private static UInt32[] CreateTable()
        {
            UInt32[] table = new UInt32[256];
            for (UInt32 i = 0; i < 256; i++)
            {
                UInt32 crc = i << 24;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x80000000) != 0 ? (crc << 1) ^ 0x04C11DB7 : crc << 1;
                }
                table[i] = crc;
            }
            return table;
        }

        /// <summary>
        /// Writes the CRC of every byte but the last four into the last four, big-endian.
        /// </summary>
        public static void SetSectionCRC(byte[] section)
        {
            UInt32 crc = 0xFFFFFFFF;
            for (int i = 0; i < section.Length - 4; i++)
            {
                crc = (crc << 8) ^ CRCTable[((crc >> 24) ^ section[i]) & 0xFF];
            }
            section[section.Length - 4] = (byte)(crc >> 24);
            section[section.Length - 3] = (byte)((crc >> 16) & 0xFF);
            section[section.Length - 2] = (byte)((crc >> 8) & 0xFF);
            section[section.Length - 1] = (byte)(crc & 0xFF);
        }

        /// <summary>
        /// The 12-bit section_length of bytes 1 and 2: the number of bytes after them.
        /// </summary>
        public static UInt16 GetSectionLength(byte[] section)
        {
            return (UInt16)(((section[1] & 0x0F) << 8) | section[2]);
        }
    }
}
