/*
 * Builds a transport stream from pictures, video clips and an optional audio file, taking every
 * setting from the window's controls. GetConfig reads the controls into a TSCreatorConfig, and
 * SetConfig writes one back, which is how the settings saved by ProcessXML are restored on load.
 * btnCreate_Click validates the input, saves or forgets the settings, then hands the config to a
 * BackgroundWorker. Its DoWork runs the steps in a fixed order: copy to Temp, build the slideshow
 * and video clips, join, write the NIT, then the optional null-packet filter, the modulator info
 * and the optional split. Cancel sets the worker's pending flag, which LogStep checks before each
 * step, and kills ffmpeg so the running step returns. ffmpegProcess and createModulator are set on
 * the UI thread before the worker starts, and the worker reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DTVProcess;

namespace Creator
{
    /// <summary>
    /// The main window: holds every setting of TSCreatorConfig and runs Create on a background
    /// worker, so that Cancel can be pressed while ffmpeg runs.
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// Matched against the lowercased extension, so "A.JPG" counts as a picture; any other
        /// extension, including none, is treated as a video clip.
        /// </summary>
        private static readonly string[] PictureExtensions = { ".jpg", ".jpeg", ".png", ".bmp", ".gif" };

        /// <summary>
        /// A cancelled FFMPEGProcess refuses further work, so each Create gets a new one.
        /// </summary>
        private FFMPEGProcess ffmpegProcess = new FFMPEGProcess();
        /// <summary>
        /// Copied from cmbModulator in btnCreate_Click on the UI thread, so DoWork never reads the
        /// combo box from the worker thread.
        /// </summary>
        private Modulator createModulator;

        public FormMain()
        {
            InitializeComponent();
            // Binds the enum's values, so SelectedItem is a boxed Modulator that btnCreate_Click
            // casts back.
            this.cmbModulator.DataSource = Enum.GetValues(typeof(Modulator));
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // A null config means nothing was saved; the controls then keep the values they start
            // with.
            TSCreatorConfig config = ProcessXML.GetDataFromXML();
            if (config != null)
            {
                SetConfig(config);
            }
        }

        #region 设置

        /// <summary>
        /// Snapshots every control into a new config; DoWork works on this copy, so edits made
        /// during a Create do not reach it. DecHex values are uint and are cast to int. Each LCN
        /// row goes through Convert: a row typed as "258", "5", checked, unchecked gives ServiceID
        /// 258, logical_channel_number 5, IsVisible true and LCN10 false, and a null cell gives 0
        /// or false. The grid's new-row placeholder is skipped so that it adds no empty LCN.
        /// </summary>
        private TSCreatorConfig GetConfig()
        {
            return new TSCreatorConfig()
            {
                FileNames = lstFiles.Items.Cast<string>().Select(f => new MyFile() { FileName = f }).ToList(),
                AudioPath = txtAudioPath.Text.Trim(),
                SavingDir = txtSavingDir.Text.Trim(),
                PictureDuration = (int)numPictureDuration.Value,
                ServiceID = (int)decServiceID.DecHex,
                ServiceName = txtServiceName.Text,
                ServiceProvider = txtServiceProvider.Text,
                PmtPID = (int)decPmtPID.DecHex,
                TSID = (int)decTSID.DecHex,
                OriginalNetworkID = (int)decOriginalNetworkID.DecHex,
                NITVersionNumber = (int)numNITVersionNumber.Value,
                LCNs = dgvLCN.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => new LCN()
                {
                    ServiceID = Convert.ToInt32(r.Cells[colServiceID.Index].Value),
                    logical_channel_number = Convert.ToInt32(r.Cells[colLogicalChannelNumber.Index].Value),
                    IsVisible = Convert.ToBoolean(r.Cells[colIsVisible.Index].Value),
                    LCN10 = Convert.ToBoolean(r.Cells[colLCN10.Index].Value)
                }).ToList(),
                PrivateData = decPrivateData.DecHex,
                NITSendingInterval = (int)numNITSendingInterval.Value,
                OutputSize = cmbOutputSize.Text.Trim(),
                OutputQuality = (int)numOutputQuality.Value,
                Rate = numRate.Value,
                H264 = chkH264.Checked,
                FilterNullPKT = chkFilterNullPKT.Checked,
                FileSeparatedSize = numFileSeparatedSize.Value,
                RememberSetting = chkRememberSetting.Checked
            };
        }

        /// <summary>
        /// Does the reverse of GetConfig, field by field. The list and the grid are cleared first,
        /// so the saved entries replace what is shown rather than joining it. A NumericUpDown
        /// throws ArgumentOutOfRangeException for a value outside its Minimum and Maximum, so a
        /// saved value beyond a control's range stops the restore at that control.
        /// </summary>
        private void SetConfig(TSCreatorConfig config)
        {
            lstFiles.Items.Clear();
            lstFiles.Items.AddRange(config.FileNames.Select(f => (object)f.FileName).ToArray());
            txtAudioPath.Text = config.AudioPath;
            txtSavingDir.Text = config.SavingDir;
            numPictureDuration.Value = config.PictureDuration;
            decServiceID.DecHex = (uint)config.ServiceID;
            txtServiceName.Text = config.ServiceName;
            txtServiceProvider.Text = config.ServiceProvider;
            decPmtPID.DecHex = (uint)config.PmtPID;
            decTSID.DecHex = (uint)config.TSID;
            decOriginalNetworkID.DecHex = (uint)config.OriginalNetworkID;
            numNITVersionNumber.Value = config.NITVersionNumber;
            dgvLCN.Rows.Clear();
            config.LCNs.ForEach(l => dgvLCN.Rows.Add(l.ServiceID, l.logical_channel_number, l.IsVisible, l.LCN10));
            decPrivateData.DecHex = config.PrivateData;
            numNITSendingInterval.Value = config.NITSendingInterval;
            cmbOutputSize.Text = config.OutputSize;
            numOutputQuality.Value = config.OutputQuality;
            numRate.Value = config.Rate;
            chkH264.Checked = config.H264;
            chkFilterNullPKT.Checked = config.FilterNullPKT;
            numFileSeparatedSize.Value = config.FileSeparatedSize;
            chkRememberSetting.Checked = config.RememberSetting;
        }

        #endregion

        #region 文件

        private void btnAddFile_Click(object sender, EventArgs e)
        {
            if (openFileDialogFiles.ShowDialog(this) == DialogResult.OK)
            {
                // Appends every chosen file after the existing ones; the same file can be added
                // more than once.
                lstFiles.Items.AddRange(openFileDialogFiles.FileNames);
            }
        }

        private void btnRemoveFile_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and the click then does nothing.
            if (lstFiles.SelectedIndex >= 0)
            {
                lstFiles.Items.RemoveAt(lstFiles.SelectedIndex);
            }
        }

        private void btnAudioPath_Click(object sender, EventArgs e)
        {
            if (openFileDialogAudio.ShowDialog(this) == DialogResult.OK)
            {
                txtAudioPath.Text = openFileDialogAudio.FileName;
            }
        }

        private void btnSavingDir_Click(object sender, EventArgs e)
        {
            if (saveFileDialogTS.ShowDialog(this) == DialogResult.OK)
            {
                // The chosen file path, not a folder, goes into txtSavingDir; DoWork writes the
                // stream to exactly this path.
                txtSavingDir.Text = saveFileDialogTS.FileName;
            }
        }

        /// <summary>
        /// 预览: a still of the selected file.
        /// </summary>
        private void lstFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when the selection is cleared, which gives null, and for a
            // listed file that no longer exists; both cases leave the last preview in place.
            string file = lstFiles.SelectedItem as string;
            if (file == null || !File.Exists(file))
            {
                return;
            }
            // One fixed temp file serves every preview. It is deleted first so that, if Capture
            // writes nothing, the File.Exists check below fails instead of showing the still of an
            // earlier file.
            string previewPath = Path.Combine(Path.GetTempPath(), "CreatorPreview.jpg");
            // Capture runs on the UI thread, so the window waits while the still is grabbed; a
            // separate FFMPEGProcess keeps this apart from the one a running Create uses.
            FFMPEGProcess process = new FFMPEGProcess();
            process.DeleteFile(previewPath);
            process.Capture(file, previewPath);
            if (File.Exists(previewPath))
            {
                // Read into memory, so the file is not kept locked by the picture.
                picPreview.Image = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(previewPath)));
            }
        }

        #endregion

        #region 生成

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited, so GetConfig sees the value the user
            // typed last.
            dgvLCN.EndEdit();
            TSCreatorConfig config = GetConfig();
            // Only the file list and the output path are required; an empty audio path is passed
            // on to DoWork as is.
            if (config.FileNames.Count == 0 || string.IsNullOrEmpty(config.SavingDir))
            {
                ShowMessageBox.ShowErrorMessage("Add a picture or a video clip and choose the output file.");
                return;
            }
            // Settings are saved or removed before the file check below, so a Create refused for a
            // missing file still stores what was entered.
            if (config.RememberSetting)
            {
                ProcessXML.WriteDataToXML(config);
            }
            else
            {
                ProcessXML.RemoveFromXML();
            }
            // Checks each listed file and then the audio path; the IsNullOrEmpty test skips an
            // empty audio path. FirstOrDefault reports only the first missing path, so a missing
            // list entry is named before a missing audio file.
            string missing = config.FileNames.Select(f => f.FileName).Concat(new[] { config.AudioPath })
                                   .FirstOrDefault(f => !string.IsNullOrEmpty(f) && !File.Exists(f));
            if (missing != null)
            {
                ShowMessageBox.ShowErrorMessage("File not found: " + missing);
                return;
            }
            // btnCancel_Click kills through this same instance, so it must be replaced before the
            // worker starts.
            ffmpegProcess = new FFMPEGProcess();
            createModulator = (Modulator)cmbModulator.SelectedItem;
            // Stays disabled until bgwCreate_RunWorkerCompleted re-enables it, which also keeps
            // RunWorkerAsync from being called on a busy worker (that throws
            // InvalidOperationException).
            btnCreate.Enabled = false;
            bgwCreate.RunWorkerAsync(config);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (bgwCreate.IsBusy)
            {
                // CancelAsync only raises CancellationPending. The kill below is what ends the
                // ffmpeg run of the current step, after which the next LogStep throws.
                bgwCreate.CancelAsync();
                ffmpegProcess.KillProcess("ffmpeg");
            }
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            // Plays whatever file the output box names now, which need not be the last one
            // created.
            string output = txtSavingDir.Text.Trim();
            if (!File.Exists(output))
            {
                ShowMessageBox.ShowErrorMessage("File not found: " + output);
                return;
            }
            // ffplay runs until its window closes, so it is waited for off the UI thread.
            new Thread(() => new FFMPEGProcess().Play(output)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Runs the whole chain: clips, join, NIT, null packet filter, modulator, split.
        /// </summary>
        private void bgwCreate_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker owns this config copy and touches no control.
            TSCreatorConfig config = (TSCreatorConfig)e.Argument;
            FFMPEGProcess process = ffmpegProcess;
            // A Temp folder beside the executable, shared by every Create; btnCreate stays
            // disabled during a run, so two Creates never use it at once.
            string tempDir = AppDomain.CurrentDomain.BaseDirectory + "Temp" + Path.DirectorySeparatorChar;
            try
            {
                LogStep(process, "Create " + config.SavingDir);
                // A fresh temp folder, so no picture of an earlier Create joins the slideshow.
                if (Directory.Exists(tempDir))
                {
                    Directory.Delete(tempDir, true);
                }
                Directory.CreateDirectory(tempDir);
                process.destinPath = tempDir;

                // The copies keep the list order; pictures and videos are later separated out of
                // this one list by extension.
                IList<string> copies = process.CopyFilesToDir(config.FileNames.Select(f => f.FileName).ToList(), tempDir, true);
                // The count of copied files is passed along with the audio; an empty AudioPath
                // gives "" and nothing is copied.
                string audio = string.IsNullOrEmpty(config.AudioPath) ? "" : process.CopyFilesToDir(config.AudioPath, tempDir, copies.Count, true);
                // Fills strfinalvideo's placeholders with the quality (twice), the mux rate and
                // the codec option. InvariantCulture keeps a rate of 2.5 written as "2.5" even
                // where the culture uses a comma.
                process.strfinalvideo = string.Format(CultureInfo.InvariantCulture, process.strfinalvideo, config.OutputQuality,
                                                      config.OutputQuality, config.Rate, config.H264 ? "-vcodec libx264" : "-vcodec mpeg2video");

                IList<string> clips = new List<string>();
                // Every picture, wherever it sits in the list, goes into one slideshow clip that
                // comes first; videos follow in list order.
                IList<string> pictures = copies.Where(IsPicture).ToList();
                if (pictures.Count > 0)
                {
                    LogStep(process, "Slideshow of " + pictures.Count + " pictures, audio " + config.AudioPath);
                    clips.Add(tempDir + "slideshow.ts");
                    process.processImage(pictures, audio, config.PictureDuration, clips[0], config.OutputSize);
                }
                foreach (string video in copies.Where(f => !IsPicture(f)))
                {
                    LogStep(process, "Video " + video);
                    // The index is the clip count so far: pictures A and B with video V give
                    // slideshow.ts then video1.ts, while videos alone start at video0.ts.
                    clips.Add(tempDir + "video" + clips.Count + ".ts");
                    process.ProcessVideo(video, clips[clips.Count - 1]);
                }

                LogStep(process, "Join " + clips.Count + " clips");
                string joined = tempDir + "joined.ts";
                // Service takes strings, so the numeric IDs are passed as decimal text; for
                // example, ServiceID 0x0102 becomes "258".
                Service service = new Service()
                {
                    ServiceID = config.ServiceID.ToString(),
                    ServiceName = config.ServiceName,
                    ServiceProvider = config.ServiceProvider,
                    OriginalNetworkID = config.OriginalNetworkID.ToString(),
                    TSID = config.TSID.ToString(),
                    PmtID = config.PmtPID.ToString()
                };
                process.ProcessVideoConcat(clips, joined, service);

                LogStep(process, "Write NIT");
                NitInfo nit = new NitInfo() { NetworkId = config.OriginalNetworkID, VersionNumber = config.NITVersionNumber };
                TsInfo tsInfo = new TsInfo()
                {
                    TsId = config.TSID,
                    OriginalNetworkId = config.OriginalNetworkID,
                    Descriptors = new List<byte[]>()
                    {
                        NITGeneratorBLL.GetPrivateDataSepcifierDes(config.PrivateData).ToArray(),
                        NITGeneratorBLL.GenerateLCNdes(config.LCNs).ToArray()
                    }
                };
                // Reads the joined file and writes the output file, with the NIT repeated every
                // NITSendingInterval ms; every later step works on the output file in place.
                WriteNITtoTS.WriteNIT(joined, config.SavingDir, NITGeneratorBLL.GenerateNITSections(nit, new List<TsInfo>() { tsInfo }),
                                      config.NITSendingInterval);

                // The native calls take the path as a pinned, zero-ended byte array.
                byte[] nativePath = Encoding.Default.GetBytes(config.SavingDir + "\0");
                if (config.FilterNullPKT)
                {
                    LogStep(process, "Filter null packets");
                    unsafe
                    {
                        fixed (byte* pPath = nativePath)
                        {
                            // A return of 0 counts as failure, and the exception reaches
                            // RunWorkerCompleted as e.Error.
                            if (NullPacketInterface.filter_null_pkt(pPath) == 0)
                            {
                                throw new Exception("Filtering null packets failed: " + config.SavingDir);
                            }
                        }
                    }
                }

                LogStep(process, "Modulator " + createModulator);
                unsafe
                {
                    fixed (byte* pPath = nativePath)
                    {
                        // After filtering, the file has no null packets, so the modulator info is
                        // given NoNullPKT188; otherwise it gets NullPKT188.
                        FilterNullPKT mode = config.FilterNullPKT ? FilterNullPKT.NoNullPKT188 : FilterNullPKT.NullPKT188;
                        // M3556 takes only the path. Every other Modulator value goes to
                        // My3558TSInfoSet with the rate in bit/s, so 2 Mbit/s becomes 2000000 and
                        // 2.5 becomes 2500000.
                        int result = createModulator == Modulator.M3556
                                         ? NullPacketInterface.creat_file_ts_info(pPath)
                                         : NullPacketInterface.My3558TSInfoSet(pPath, 0, (uint)mode, (uint)(config.Rate * 1000000));
                        if (result == 0)
                        {
                            throw new Exception("The modulator " + createModulator + " refused " + config.SavingDir);
                        }
                    }
                }

                // 0 leaves the output whole. A fraction works: 0.1 MiB is 104857.6 bytes, and the
                // cast cuts it to 104857.
                if (config.FileSeparatedSize > 0)
                {
                    LogStep(process, "Split into pieces of " + config.FileSeparatedSize + " MiB");
                    process.SeparateFile(config.SavingDir, (long)(config.FileSeparatedSize * 1024 * 1024));
                }
                LogStep(process, "Done " + config.SavingDir);
            }
            catch (OperationCanceledException)
            {
                // Setting e.Cancel makes RunWorkerCompleted see Cancelled and show no message.
                process.WriteTXTLog("Cancelled " + config.SavingDir);
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                // Logs the failure and then rethrows, so the BackgroundWorker hands the exception
                // to RunWorkerCompleted as e.Error.
                process.WriteTXTLog("Failed: " + ex.Message);
                throw;
            }
            finally
            {
                // Runs after success, cancel and failure alike, so no copies or intermediate clips
                // stay behind.
                if (Directory.Exists(tempDir))
                {
                    Directory.Delete(tempDir, true);
                }
            }
        }

        /// <summary>
        /// Logs the next step; after Cancel no further step runs.
        /// </summary>
        private void LogStep(FFMPEGProcess process, string msg)
        {
            // Called before each step, so Cancel takes effect at the next step boundary; a step
            // that is already running ends only when its ffmpeg is killed.
            if (bgwCreate.CancellationPending)
            {
                throw new OperationCanceledException();
            }
            process.WriteTXTLog(msg);
        }

        private static bool IsPicture(string file)
        {
            // GetExtension includes the dot, so ".PNG" becomes ".png" and matches.
            return PictureExtensions.Contains(Path.GetExtension(file).ToLowerInvariant());
        }

        private void bgwCreate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread. An error is shown first; a cancelled run ends silently, and
            // only a finished one reports success.
            btnCreate.Enabled = true;
            if (e.Error != null)
            {
                ShowMessageBox.ShowErrorMessage(e.Error.Message);
            }
            else if (!e.Cancelled)
            {
                ShowMessageBox.ShowSucceedMessage("Created " + txtSavingDir.Text.Trim());
            }
        }

        #endregion
    }
}
