using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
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

        [Fact]
        public void Section_CRC_is_CRC32_MPEG2_and_NIT_sections_carry_one_that_checks()
        {
            // The check value of CRC-32/MPEG-2 over "123456789" is 0x0376E6E7.
            byte[] data = Encoding.ASCII.GetBytes("123456789").Concat(new byte[4]).ToArray();
            CRCGenerator.SetSectionCRC(data);
            Assert.Equal(new byte[] { 0x03, 0x76, 0xE6, 0xE7 }, data.Skip(9).ToArray());

            var lcns = Enumerable.Range(1, 60).Select(i => new LCN() { ServiceID = i, logical_channel_number = i, IsVisible = true }).ToList();
            var ts = new TsInfo()
            {
                TsId = 1,
                OriginalNetworkId = 2,
                Descriptors = new List<byte[]>() { NITGeneratorBLL.GenerateLCNdes(lcns).ToArray() }
            };
            IList<byte[]> sections = NITGeneratorBLL.GenerateNITSections(new NitInfo() { NetworkId = 2, VersionNumber = 3 }, new List<TsInfo>() { ts });
            Assert.Single(sections);
            Assert.Equal(sections[0].Length - 3, CRCGenerator.GetSectionLength(sections[0]));
            Assert.True(CrcChecks(sections[0]));

            // Descriptors that together do not fit in one section go on in the next.
            ts.Descriptors = Enumerable.Repeat(ts.Descriptors[0], 5).ToList();
            var building = Task.Run(() => NITGeneratorBLL.GenerateNITSections(new NitInfo() { NetworkId = 2 }, new List<TsInfo>() { ts }));
            Assert.True(building.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(2, building.Result.Count);
            Assert.All(building.Result, section => Assert.True(CrcChecks(section)));
        }

        [Fact]
        public void NIT_goes_into_a_stream_at_an_interval_shorter_than_a_packet()
        {
            string source = Media.NewOutput("source.ts");
            Media.Run("ffmpeg", "-v error -f lavfi -i testsrc=size=320x240:duration=2 -b:v 500k -f mpegts -muxrate 1M \"" + source + "\"");
            var ts = new TsInfo() { TsId = 1, OriginalNetworkId = 2, Descriptors = new List<byte[]>() { NITGeneratorBLL.GetPrivateDataSepcifierDes(0x28).ToArray() } };
            string output = Media.NewOutput("nit.ts");

            WriteNITtoTS.WriteNIT(source, output, NITGeneratorBLL.GenerateNITSections(new NitInfo() { NetworkId = 2 }, new List<TsInfo>() { ts }), 1);
            Assert.Contains(Media.Packets(output), p => Media.Pid(p) == 0x10);
        }

        [Fact]
        public void A_section_longer_than_183_bytes_goes_on_in_the_next_packet()
        {
            // A 300-byte section: its length field says 297 bytes follow.
            byte[] section = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            section[1] = 0xF1;
            section[2] = 0x29;
            IList<byte[]> packets = new SectionToPackageBLL().SectionConvertPackage(section, 0x10);

            Assert.Equal(2, packets.Count);
            // First packet: payload unit start, PID 0x10, pointer field 0, then 183 bytes.
            Assert.Equal(new byte[] { 0x47, 0x60, 0x10, 0x10, 0x00 }, packets[0].Take(5).ToArray());
            Assert.Equal(section.Take(183), packets[0].Skip(5));
            // Second packet: no start flag, the next counter, the other 117 bytes, then 0xFF.
            Assert.Equal(new byte[] { 0x47, 0x20, 0x10, 0x11 }, packets[1].Take(4).ToArray());
            Assert.Equal(section.Skip(183), packets[1].Skip(4).Take(117));
            Assert.All(packets[1].Skip(121), b => Assert.Equal(0xFF, b));
        }
    }
}
