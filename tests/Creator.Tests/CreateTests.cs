/*
 * Drives the main window end to end: it sets controls by name, clicks buttons and waits for the
 * message box that ends a Create. The results are checked from outside the program, through
 * ffprobe output, sections read straight from the stream, the pieces on disk, the log file and the
 * settings restored by a fresh window. Cancel is checked by waiting for the Temp join file and
 * then looking for leftover ffmpeg processes. Play is checked by finding ffplay in the process
 * list. The last test feeds in three mistakes, and each must come back as an error message.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Creator.Tests
{
    /// <summary>
    /// The jobs of the main window, clicked through as a user does. They share LCNListData.xml and
    /// the log, so they run one at a time.
    /// </summary>
    [Collection("MainWindow")]
    public class CreateTests
    {
        /// <summary>
        /// The message is a caption and text pair. An error caption fails the test with the text
        /// shown, and null means no message came.
        /// </summary>
        private static void AssertSucceeded(string[] message)
        {
            Assert.NotNull(message);
            Assert.True(message[0] != "Error Message", message[1]);
        }

        [Fact]
        public void Slideshow_stream_carries_service_NIT_and_pieces_and_settings_come_back()
        {
            string output = Media.NewOutput("slideshow.ts");
            MainWindow.ForgetSettings();
            using (var window = new MainWindow())
            {
                window.Do(() =>
                {
                    window.Control<ListBox>("lstFiles").Items.AddRange(new object[] { Media.PictureA, Media.PictureB });
                    window.Control<TextBox>("txtAudioPath").Text = Media.Audio;
                    window.Control<TextBox>("txtSavingDir").Text = output;
                    window.Control<NumericUpDown>("numPictureDuration").Value = 1;
                    window.Control<NumericUpDown>("numOutputQuality").Value = 1;
                    window.Control<NumericUpDown>("numRate").Value = 2;
                    window.Control<TextBox>("txtServiceName").Text = "Test Service";
                    window.Control<TextBox>("txtServiceProvider").Text = "Test Provider";
                    // 0x0102 is 258, the service ID that the first LCN row and the program_id
                    // check below both use.
                    window.Control<DecOrHex>("decServiceID").DecHex = 0x0102;
                    window.Control<DecOrHex>("decTSID").DecHex = 0x0203;
                    window.Control<DecOrHex>("decOriginalNetworkID").DecHex = 0x0304;
                    window.Control<DecOrHex>("decPrivateData").DecHex = 0x28;
                    window.Control<NumericUpDown>("numNITVersionNumber").Value = 5;
                    // Service ID, LCN, visible, LCN10, as typed into the grid.
                    window.Control<DataGridView>("dgvLCN").Rows.Add("258", "5", true, false);
                    window.Control<DataGridView>("dgvLCN").Rows.Add("259", "800", false, true);
                    window.Control<CheckBox>("chkFilterNullPKT").Checked = true;
                    // M3558 sends the run through My3558TSInfoSet; with the filter on, the mode is
                    // NoNullPKT188.
                    window.Control<ComboBox>("cmbModulator").SelectedItem = Modulator.M3558;
                    // 0.1 MiB truncates to 104857 bytes, small enough that the stream must be
                    // split into several pieces.
                    window.Control<NumericUpDown>("numFileSeparatedSize").Value = 0.1m;
                    window.Control<CheckBox>("chkRememberSetting").Checked = true;
                });
                window.Click("btnCreate");
                AssertSucceeded(window.WaitForMessage(180));
                // The next start is on a machine whose decimal separator is a comma.
                window.Do(() => Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE"));
            }

            // The service, as ffmpeg wrote it and ffprobe reads it.
            string programs = Media.Probe(output, "program=program_id,pmt_pid:program_tags=service_name,service_provider");
            // The PMT PID control is left as it starts, so 4096 checks the value the window begins
            // with.
            Assert.Contains("program_id=258", programs);
            Assert.Contains("pmt_pid=4096", programs);
            Assert.Contains("service_name=Test Service", programs);
            Assert.Contains("service_provider=Test Provider", programs);
            Assert.Contains("codec_name=mpeg2video", Media.Probe(output, "stream=codec_name"));
            // TS ID in the PAT, original network ID in the SDT.
            byte[] pat = Media.FirstSection(output, 0x00);
            // In a PAT section, bytes 3 and 4 hold transport_stream_id, set here by decTSID.
            Assert.Equal(0x0203, (pat[3] << 8) | pat[4]);
            byte[] sdt = Media.FirstSection(output, 0x11);
            // In an SDT section, bytes 8 and 9 hold original_network_id, set here by
            // decOriginalNetworkID.
            Assert.Equal(0x0304, (sdt[8] << 8) | sdt[9]);

            // The NIT: network 0x0304, version 5, one stream with the private data specifier and
            // the LCN table, then a CRC that checks.
            byte[] nit = Media.FirstSection(output, 0x10);
            byte[] expected =
            {
                0x40, 0xF0, 0x23, 0x03, 0x04, 0xCB, 0x00, 0x00, 0xF0, 0x00, 0xF0, 0x16,
                0x02, 0x03, 0x03, 0x04, 0xF0, 0x10, 0x5F, 0x04, 0x00, 0x00, 0x00, 0x28,
                0x83, 0x08, 0x01, 0x02, 0xC0, 0x05, 0x01, 0x03, 0x7F, 0x20
            };
            // Only the leading bytes are compared; the CRC that follows is left to CrcChecks.
            Assert.Equal(expected, nit.Take(expected.Length).ToArray());
            Assert.True(DTVProcessTests.CrcChecks(nit));

            // Null packets filtered; the pieces are at most 0.1 MiB and make up the output.
            Assert.DoesNotContain(Media.Packets(output), p => Media.Pid(p) == 0x1FFF);
            // The pieces sit beside the output, named with _0, _1 and so on; TakeWhile stops at
            // the first missing index.
            string[] pieces = Enumerable.Range(0, 100).Select(i => Path.Combine(Path.GetDirectoryName(output), "slideshow_" + i + ".ts"))
                                        .TakeWhile(File.Exists).ToArray();
            Assert.True(pieces.Length > 1);
            Assert.All(pieces, p => Assert.True(new FileInfo(p).Length <= 0.1 * 1024 * 1024));
            // The pieces joined in index order must equal the output byte for byte, and the output
            // itself stays in place.
            Assert.Equal(File.ReadAllBytes(output), pieces.SelectMany(File.ReadAllBytes).ToArray());

            // SeparateFile names just the pieces it wrote.
            Assert.Equal(pieces, new FFMPEGProcess().SeparateFile(output, (long)(0.1 * 1024 * 1024)).Select(p => p.Replace('\\', '/')));

            // Each step is in the day's log.
            string log = Path.Combine("/CreatorTXTLog", DateTime.Now.ToString("yyyyMM"), DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
            Assert.Contains("Write NIT", File.ReadAllText(log));

            // The next start restores what was saved.
            using (var window = new MainWindow())
            {
                // Both pictures come back because chkRememberSetting was checked.
                Assert.Equal(2, window.Get(() => window.Control<ListBox>("lstFiles").Items.Count));
                Assert.Equal("Test Service", window.Get(() => window.Control<TextBox>("txtServiceName").Text));
                Assert.Equal(0x0304u, window.Get(() => window.Control<DecOrHex>("decOriginalNetworkID").DecHex));
                // The hex text shows "0304", four digits, under de-DE as well.
                Assert.Equal("0304", window.Get(() => window.Control<DecOrHex>("decOriginalNetworkID").Controls[0].Controls[0].Text));
                // The cell holds the int 800 that SetConfig added, not the string typed earlier.
                Assert.Equal(800, window.Get(() => window.Control<DataGridView>("dgvLCN").Rows[1].Cells[1].Value));
                // 0.1 survives the restart even though de-DE writes it as 0,1.
                Assert.Equal(0.1m, window.Get(() => window.Control<NumericUpDown>("numFileSeparatedSize").Value));
                // Restores the culture that the first window's thread was given.
                window.Do(() => Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture);
            }
        }

        [Fact]
        public void Video_clips_follow_the_slideshow_in_H264_and_settings_are_cleared_unless_remembered()
        {
            string output = Media.NewOutput("video.ts");
            MainWindow.ForgetSettings();
            using (var window = new MainWindow())
            {
                window.Do(() =>
                {
                    // A picture and then a video, with no audio path, so the video becomes the
                    // second clip after the slideshow.
                    window.Control<ListBox>("lstFiles").Items.AddRange(new object[] { Media.PictureA, Media.Video });
                    window.Control<TextBox>("txtSavingDir").Text = output;
                    window.Control<NumericUpDown>("numPictureDuration").Value = 1;
                    window.Control<NumericUpDown>("numRate").Value = 3;
                    window.Control<CheckBox>("chkH264").Checked = true;
                    // M3556 makes DoWork call creat_file_ts_info instead of My3558TSInfoSet.
                    window.Control<ComboBox>("cmbModulator").SelectedItem = Modulator.M3556;
                });
                window.Click("btnCreate");
                AssertSucceeded(window.WaitForMessage(180));
            }

            Assert.Contains("codec_name=h264", Media.Probe(output, "stream=codec_name"));
            // The picture for a second, then the 2 s clip.
            double duration = double.Parse(Media.Probe(output, "format=duration").Split('=')[1], System.Globalization.CultureInfo.InvariantCulture);
            // One second of picture plus the 2 s clip gives about 3 s; the range leaves room at
            // the joins.
            Assert.InRange(duration, 2.5, 3.5);
            // Not filtered: the null packets that the NIT did not take stay.
            Assert.Contains(Media.Packets(output), p => Media.Pid(p) == 0x1FFF);
            Assert.Contains(Media.Packets(output), p => Media.Pid(p) == 0x10);
            // No piece size was set, so no split takes place.
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(output), "video_0.ts")));

            using (var window = new MainWindow())
            {
                // Remember was unchecked, so btnCreate_Click removed the saved settings and the
                // new window starts with an empty list.
                Assert.Equal(0, window.Get(() => window.Control<ListBox>("lstFiles").Items.Count));
            }

            // A service without an ID is joined all the same.
            string joined = Media.NewOutput("no id.ts");
            var process = new FFMPEGProcess();
            // Filled the way DoWork fills it, and then ProcessVideoConcat is called directly.
            process.strfinalvideo = string.Format(process.strfinalvideo, 1, 1, 3, "-vcodec mpeg2video");
            // The Service has only a name; its ID, TSID and PMT fields stay null.
            process.ProcessVideoConcat(new[] { output }, joined, new Service() { ServiceName = "No ID" });
            Assert.Contains("service_name=No ID", Media.Probe(joined, "program_tags=service_name"));
        }

        [Fact]
        public void Cancel_ends_ffmpeg_and_no_later_step_runs()
        {
            string output = Media.NewOutput("cancelled.ts");
            MainWindow.ForgetSettings();
            using (var window = new MainWindow())
            {
                window.Do(() =>
                {
                    // A long clip, so ffmpeg is still running when Cancel is pressed.
                    window.Control<ListBox>("lstFiles").Items.Add(Media.LongVideo);
                    window.Control<TextBox>("txtSavingDir").Text = output;
                });
                window.Click("btnCreate");
                var watch = System.Diagnostics.Stopwatch.StartNew();
                // joined.ts appearing in Temp shows the join has started; the test waits up to 60
                // s for it.
                while (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp", "joined.ts")) && watch.Elapsed.TotalSeconds < 60)
                {
                    System.Threading.Thread.Sleep(100);
                }
                window.Click("btnCancel");
                // btnCreate is re-enabled only in RunWorkerCompleted, so this loop waits for the
                // worker to finish.
                while (!window.Get(() => window.Control<Button>("btnCreate").Enabled) && watch.Elapsed.TotalSeconds < 90)
                {
                    System.Threading.Thread.Sleep(100);
                }

                Assert.True(window.Get(() => window.Control<Button>("btnCreate").Enabled));
                // A cancelled run shows no message, so none may arrive within 2 s.
                Assert.Null(window.WaitForMessage(2));
            }
            Assert.Empty(System.Diagnostics.Process.GetProcessesByName("ffmpeg"));
            // WriteNIT, the step that creates the output, never ran.
            Assert.False(File.Exists(output));

            // RequestCancel ends the conversion that is running: here one of a live source (a pipe)
            // that would not end by itself.
            string live = Media.NewOutput("live.mpg");
            // A FIFO with no writer: reading from it blocks, so the conversion cannot end by
            // itself.
            Media.Run("mkfifo", "\"" + live + "\"");
            var process = new FFMPEGProcess();
            var conversion = new Thread(() => process.ProcessVideo(live, Media.NewOutput("requested.ts")));
            conversion.Start();
            Thread.Sleep(2000);
            process.RequestCancel();
            // The conversion thread must return within 10 s of the request.
            Assert.True(conversion.Join(TimeSpan.FromSeconds(10)));
            Assert.Empty(System.Diagnostics.Process.GetProcessesByName("ffmpeg"));
        }

        [Fact]
        public void Selecting_a_file_shows_a_still_of_it()
        {
            MainWindow.ForgetSettings();
            using (var window = new MainWindow())
            {
                window.Do(() =>
                {
                    window.Control<ListBox>("lstFiles").Items.Add(Media.Video);
                    // Setting SelectedIndex raises lstFiles_SelectedIndexChanged, which captures
                    // the still before the Get below reads it.
                    window.Control<ListBox>("lstFiles").SelectedIndex = 0;
                });
                Assert.Equal(352, window.Get(() => window.Control<PictureBox>("picPreview").Image.Width));
            }
        }

        [Fact]
        public void Play_starts_ffplay_on_the_output()
        {
            // The name has a space, so the cmdline check also shows that the path reached ffplay
            // as one argument.
            string output = Media.NewOutput("play me.ts");
            // A 30 s test pattern, long enough for ffplay to still be running when the test looks
            // for it.
            Media.Run("ffmpeg", "-v error -f lavfi -i testsrc=duration=30 -f mpegts \"" + output + "\"");
            MainWindow.ForgetSettings();
            using (var window = new MainWindow())
            {
                window.Do(() => window.Control<TextBox>("txtSavingDir").Text = output);
                window.Click("btnPlay");
                var watch = System.Diagnostics.Stopwatch.StartNew();
                System.Diagnostics.Process[] players;
                // btnPlay starts ffplay from a background thread, so the test polls for the
                // process for up to 20 s.
                while ((players = System.Diagnostics.Process.GetProcessesByName("ffplay")).Length == 0 && watch.Elapsed.TotalSeconds < 20)
                {
                    System.Threading.Thread.Sleep(100);
                }
                Assert.Single(players);
                // /proc/<pid>/cmdline holds the arguments separated by NUL bytes; one of them must
                // be the whole output path.
                Assert.Contains(output, File.ReadAllText("/proc/" + players[0].Id + "/cmdline").Split('\0'));
                // ffplay runs until its window closes, so it is killed here.
                players[0].Kill();
            }
        }

        [Fact]
        public void Mistakes_are_refused_with_an_error_message()
        {
            MainWindow.ForgetSettings();
            using (var window = new MainWindow())
            {
                // An empty file list.
                window.Do(() => window.Control<TextBox>("txtSavingDir").Text = Media.NewOutput("out.ts"));
                window.Click("btnCreate");
                // An empty list is refused before anything is saved or started.
                Assert.Equal("Error Message", window.WaitForMessage(10)[0]);

                // A missing file.
                window.Do(() => window.Control<ListBox>("lstFiles").Items.Add(Path.Combine(Media.Dir, "missing.png")));
                window.Click("btnCreate");
                // The missing file is named in the message exactly as listed.
                Assert.Equal(new[] { "Error Message", "File not found: " + Path.Combine(Media.Dir, "missing.png") }, window.WaitForMessage(10));

                // A failure inside Create: the output's folder does not exist.
                window.Do(() =>
                {
                    // Replaces the missing file so that the checks in btnCreate_Click pass and the
                    // run reaches DoWork.
                    window.Control<ListBox>("lstFiles").Items[0] = Media.PictureA;
                    window.Control<NumericUpDown>("numPictureDuration").Value = 1;
                    window.Control<TextBox>("txtSavingDir").Text = Path.Combine(Media.Dir, "no such folder", "out.ts");
                });
                window.Click("btnCreate");
                // The first step that writes the output fails on the missing folder; the exception
                // reaches RunWorkerCompleted as e.Error and is shown as an error.
                Assert.Equal("Error Message", window.WaitForMessage(120)[0]);
            }
        }
    }
}
