/*
 * Gives the PID values for table kinds, and the NIT value addresses the inserted packets.
 */
namespace DTVProcess
{
    /// <summary>
    /// PID枚举
    /// </summary>
    public enum TableTypePID : byte
    {
        NIT = 0x10,
        PAT = 0x00,
        BAT_SDT = 0x11,
        EIT = 0x12,
        CAT = 0x01,
        TDT_TOT = 0x14

    }
}
