using System.Linq;
using DTVProcess;
using Xunit;

namespace Creator.Tests
{
    public class DTVProcessTests
    {
        /// <summary>
        /// The CRC-32 of a whole section, CRC included, is 0: SetSectionCRC over the section and
        /// four more bytes then writes four zeros.
        /// </summary>
        public static bool CrcChecks(byte[] section)
        {
            byte[] check = section.Concat(new byte[4]).ToArray();
            CRCGenerator.SetSectionCRC(check);
            return check.Skip(section.Length).All(b => b == 0);
        }
    }
}
