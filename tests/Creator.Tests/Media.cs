/*
 * Builds small inputs with ffmpeg in a temp folder and reads transport streams back as 188-byte
 * packets. Each input is made once, when the class is first used, and kept across runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Creator.Tests
{
    /// <summary>
    /// Small inputs made by ffmpeg for the tests, and reading of what Create wrote.
    /// </summary>
    public static class Media
    {
        /// <summary>
        /// Must stay above the Make fields, since static initializers run in textual order and Make
        /// uses Dir.
        /// </summary>
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "CreatorTests");
        public static readonly string PictureA = Make("a.png", "-f lavfi -i testsrc=size=640x480 -frames:v 1");
        public static readonly string PictureB = Make("b.jpg", "-f lavfi -i smptebars=size=800x600 -frames:v 1");
        public static readonly string Audio = Make("a.wav", "-f lavfi -i sine=frequency=440:duration=3");
        public static readonly string Video = Make("v.mp4", "-f lavfi -i testsrc2=size=720x576:rate=25 -f lavfi -i sine=duration=2 -t 2 -shortest");
        public static readonly string LongVideo = Make("long.mpg", "-f lavfi -i testsrc=size=320x240:rate=25 -t 300");

        private static string Make(string name, string args)
        {
            Directory.CreateDirectory(Dir);
            string path = Path.Combine(Dir, name);
            // An existing file is reused as it is.
            if (!File.Exists(path))
            {
                Run("ffmpeg", "-v error -y " + args + " \"" + path + "\"");
            }
            return path;
        }

        /// <summary>
        /// A new folder for one test's output.
        /// </summary>
        public static string NewOutput(string name)
        {
            string dir = Path.Combine(Dir, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        public static string Run(string program, string args)
        {
            var info = new ProcessStartInfo(program, args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
            {
                // Reading to the end before WaitForExit keeps a full output pipe from stalling
                // ffprobe.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        public static string Probe(string ts, string entries)
        {
            return Run("ffprobe", "-v error -show_entries " + entries + " -of default=nw=1 \"" + ts + "\"");
        }

        public static IEnumerable<byte[]> Packets(string ts)
        {
            byte[] data = File.ReadAllBytes(ts);
            // Assumes the file starts on a packet boundary; trailing bytes short of a packet are
            // dropped.
            for (int i = 0; i + 188 <= data.Length; i += 188)
            {
                yield return data.Skip(i).Take(188).ToArray();
            }
        }

        public static int Pid(byte[] packet)
        {
            // The 13-bit PID is the low 5 bits of byte 1 and all of byte 2: 0x60, 0x10 gives
            // 0x010.
            return ((packet[1] & 0x1F) << 8) | packet[2];
        }

        /// <summary>
        /// The first section on a PID that starts in one packet (from its pointer field).
        /// </summary>
        public static byte[] FirstSection(string ts, int pid)
        {
            // 0x40 is the payload unit start flag.
            byte[] packet = Packets(ts).First(p => Pid(p) == pid && (p[1] & 0x40) != 0);
            // With an adaptation field (0x20), byte 4 holds its length and the pointer field
            // follows it; otherwise the pointer field is byte 4.
            int pointer = (packet[3] & 0x20) != 0 ? 5 + packet[4] : 4;
            // Pointer field at 4 holding 0 puts the section at byte 5.
            int start = pointer + 1 + packet[pointer];
            // 12-bit section length plus 3 header bytes: 0x01, 0x29 gives 297 + 3 = 300; Take
            // stops at the packet end.
            int length = (((packet[start + 1] & 0x0F) << 8) | packet[start + 2]) + 3;
            return packet.Skip(start).Take(length).ToArray();
        }
    }
}
