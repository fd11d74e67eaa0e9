/*
 * Wraps ffmpeg and ffplay command lines to build MPEG-TS output. It can turn still images and
 * optional audio into a slideshow, re-encode or join videos with transport-stream service
 * settings, grab a frame, play a file, and split a stream into size-limited pieces. Every external
 * run goes through RunProcess, which blocks until the child exits and keeps it in the shared proc
 * field so RequestCancel can kill it from another thread. StopProcess starts true, and once
 * KillProcess sets it false, the image, video, concat and split methods return without doing
 * anything. Slideshows need destinPath set first, because CopyFileAsJPG writes numbered frames
 * there and processImage reads them back through an image%03d pattern.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Configuration;
using System.Threading;
using System.Globalization;

namespace Creator
{
    public class FFMPEGProcess
    {
        #region 
        /// <summary>
        /// Both tool paths resolve under ffmpeg\bin inside the application's base directory.
        /// </summary>
        private readonly string FFmpegPath = AppDomain.CurrentDomain.BaseDirectory + @"ffmpeg\bin\ffmpeg.exe";
        private readonly string FFplayPath = AppDomain.CurrentDomain.BaseDirectory + @"ffmpeg\bin\ffplay.exe";
        #endregion

        #region 成员

        /// <summary>
        /// Holds the most recently started child, so RequestCancel only reaches the run that is
        /// current at that moment.
        /// </summary>
        Process proc = null;
        /// <summary>
        /// 是否可以继续
        /// </summary>
        private bool StopProcess = true;

        #endregion

        #region
        /// <summary>
        /// Working folder for slideshow frames. File names are appended straight after it, so it
        /// needs a trailing separator.
        /// </summary>
        public string destinPath = "";
        /// <summary>
        /// Template whose placeholders set the video bitrate (also used as min and max, in Mbit/s),
        /// the buffer size, the mux rate and trailing options. The string is passed to ffmpeg as it
        /// stands.
        /// </summary>
        public string strfinalvideo = " -r 25 -b:v {0}M -minrate {0}M -maxrate {0}M -bufsize {1}M  -b:a 192k -f mpegts -muxrate {2}M {3} ";//输出最终的视频流
        /// <summary>
        /// Added to every encode here to request the lowest quantizer, meaning the highest quality,
        /// for audio and video.
        /// </summary>
        public string strAVQuality = " -q:v 0 -q:a 0";//输入视频和图片的质量
        #endregion

        /// <summary>
        /// Starts the tool with the given argument string and blocks the calling thread until it
        /// exits. It returns null after a normal run and an empty string if starting or waiting
        /// throws. The callers in this class ignore the result.
        /// </summary>
        private string RunProcess(string ffmpegPath, string Parameters)
        {
            ProcessStartInfo startinfo = new ProcessStartInfo(ffmpegPath, Parameters);
            startinfo.UseShellExecute = false;
            startinfo.CreateNoWindow = true;
            // Standard output is redirected, but only standard error is read below. That is the
            // stream ffmpeg uses for its log and progress.
            startinfo.RedirectStandardOutput = true;
            startinfo.RedirectStandardError = true;

            string outputString = null;
            try
            {
                proc = Process.Start(startinfo);
                proc.ErrorDataReceived += new DataReceivedEventHandler(ErrorDataHandle);
                // Stderr is read asynchronously, line by line, into ErrorDataHandle while
                // WaitForExit blocks.
                proc.BeginErrorReadLine();
                proc.WaitForExit();
                proc.Close();
                proc.Dispose();
            }
            catch (Exception)
            {
                outputString = string.Empty;
            }
            return outputString;
        }

        
        private void ErrorDataHandle(object sendProcess, DataReceivedEventArgs output)
        {
            // The last callback after the stream closes carries null Data, and that is filtered
            // out here along with empty lines.
            if (!String.IsNullOrEmpty(output.Data))
            {
                Console.WriteLine(output.Data);
            }
        }

        /// <summary>
        /// 图片合成
        /// </summary>

        public void processImage(IList<string> fileFullNames, string audioFileFullName, int pictureDuration, string savingDir, string size)
        {
            // The frame preparation must finish before ffmpeg runs, because the input pattern
            // below expects image000.jpg, image001.jpg and so on in destinPath.
            if (StopProcess)
            {
                this.CopyFileAsJPG(fileFullNames, size);
                StringBuilder imgParas = new StringBuilder();

                imgParas.Append(" -f image2 -i \"" + destinPath + "image%03d.jpg\" ");

                if (!string.IsNullOrEmpty(audioFileFullName))
                {
                    // -shortest ends the output at whichever of the image sequence and the audio
                    // runs out first.
                    imgParas.Append(" -i \"" + audioFileFullName + "\" -shortest ");
                }

                // One image per pictureDuration seconds. For example, 5 gives 0.2 fps. Because the
                // -r comes before the first -i, it applies to the image input.
                double framerate = 1.0d / pictureDuration;
                // InvariantCulture keeps the decimal point as '.', which ffmpeg expects on any
                // system locale.
                String strtxt = "   -r " + framerate.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + imgParas.ToString() + " -c:a aac -strict experimental " + this.strAVQuality + " -y \"" + savingDir + "\"";
                this.RunProcess(this.FFmpegPath, strtxt);
            }
        }

        /// <summary>
        /// 将图片转换为合适大小并编号
        /// </summary>
        /// <param name="filenames"></param>
        /// <param name="size"></param>
        private IList<string> CopyFileAsJPG(IList<string> filenames, string size)
        {
            IList<string> newFiles = new List<string>();
            // Returns an empty list without touching any files once KillProcess has run.
            if (!StopProcess)
                return newFiles;
            int index = 0;
            IList<string> temFiles = new List<string>();
            string oriFullName;
            string destFullName;

            foreach (string item in filenames)
            {
                oriFullName = item;
                destFullName = this.destinPath + this.FormatImageName(index);
                // First pass: scales each input to size with yuv420p and writes it as destinPath
                // plus a three-digit name, in input order.
                RunProcess(this.FFmpegPath, "   -i \"" + oriFullName + "\" -s " + size + "   -pix_fmt yuv420p   -y \"" + destFullName + "\"");

                index++;
                temFiles.Add(destFullName);
            }
            int fileIndex = 0;
            // Second pass: renames the converted frames to image-prefixed names. Missing outputs
            // are skipped without using up an index, so the numbering stays gapless for the %03d
            // pattern.
            foreach (string item in temFiles)
            {
                oriFullName = item;
                FileInfo fileinfo = new FileInfo(oriFullName);
                if (fileinfo.Exists)
                {
                    destFullName = this.destinPath + "image" + this.FormatImageName(fileIndex);
                    fileinfo.CopyTo(destFullName, true);
                    // The first frame is written twice, as image000 and image001. Later frames
                    // shift by one: with three inputs the files are image000, image001 (both the
                    // first input), image002 and image003.
                    if (fileIndex == 0)
                    {
                        newFiles.Add(destFullName);  //第一张图片复制多次，保证下一张的正确显示
                        fileIndex = 1;
                        destFullName = this.destinPath + "image" + this.FormatImageName(fileIndex);
                        fileinfo.CopyTo(destFullName, true);
                    }
                    fileinfo.Delete();
                    newFiles.Add(destFullName);
                    fileIndex++;
                }
            }
            return newFiles;
        }

        /// <summary>
        /// 图片名格式化
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        private string FormatImageName(int n)
        {
            // Pads to at least three digits, so 7 becomes "007.jpg". Values above 999 keep all
            // their digits.
            return n.ToString().PadLeft(3, '0') + ".jpg";
        }
      
        /// <summary>
        /// 视频播放快转处理
        /// </summary>
        public void ProcessVideo(string fileFullName, string savingDir)
        {
            if (StopProcess)
            {
                StringBuilder paras = new StringBuilder();
                // Re-encodes one file at the shared quality setting. -y overwrites savingDir if it
                // exists.
                paras.Append(" -i \"" + fileFullName + "\"   " + this.strAVQuality + " -y \"" + savingDir + "\"");
                this.RunProcess(this.FFmpegPath, paras.ToString());
            }
        }

        /// <summary>
        /// 视频拼接
        /// </summary>
        public void ProcessVideoConcat(IList<string> fileFullNames, string savingDir,Service service)
        {
            if (StopProcess)
            {
                StringBuilder paras = new StringBuilder();
                for (int i = 0; i < fileFullNames.Count; i++)
                {
                    // Builds the input list for ffmpeg's concat: protocol, which joins the files
                    // byte by byte.
                    paras.Append(fileFullNames[i] + "|");
                }
                // Double quotes in the metadata values are escaped with a backslash so they stay
                // inside the quoted argument.
                string str_service_name = string.IsNullOrEmpty(service.ServiceName) ? "" : "-metadata service_name=\"" + service.ServiceName.Replace("\"", "\\\"") + "\"";
                // Convert.ToUInt16 parses the decimal string and throws for text or values above
                // 65535. X4 then writes four hex digits, so "256" becomes 0x0100.
                string str_service_id = string.IsNullOrEmpty(service.ServiceID) ? "" : "-mpegts_service_id 0x" + Convert.ToUInt16(service.ServiceID).ToString("X4");
                string str_service_provider = string.IsNullOrEmpty(service.ServiceProvider) ? "" : "-metadata service_provider=\"" + service.ServiceProvider.Replace("\"", "\\\"") + "\"";
                string str_transport_stream_id = string.IsNullOrEmpty(service.TSID) ? "" : "   -mpegts_transport_stream_id 0x" + Convert.ToUInt16(service.TSID).ToString("X4") + " ";
                string str_original_network_id = string.IsNullOrEmpty(service.OriginalNetworkID) ? "" : "   -mpegts_original_network_id 0x" + Convert.ToUInt16(service.OriginalNetworkID).ToString("X4")  + " ";
                string str_start_pid = string.IsNullOrEmpty(service.PmtID) ? "" : "   -mpegts_pmt_start_pid 0x" + Convert.ToUInt16(service.PmtID).ToString("X4") + " ";


                // The trailing '|' is trimmed so the list ends on a file name. Empty service
                // fields add only blank spaces to the command.
                this.RunProcess(this.FFmpegPath, " -i  concat:\"" + paras.ToString().TrimEnd('|') + "\"   " + this.strfinalvideo + " -c:a aac -strict experimental -ar 48000  " + this.strAVQuality + " " +
                    str_service_name + " " + str_service_id + " " + str_service_provider + " " + str_transport_stream_id+ " " + str_original_network_id + " " + str_start_pid+ "  -y  \"" + savingDir + "\"");
            }
        }

        public void Capture(string filename, string savingPath)
        {
            StringBuilder paras = new StringBuilder();
            // Reads at most one second of input (-t 1) and writes it as a 352x240 image to
            // savingPath.
            paras.Append(" -i \"" + filename + "\" -y -f image2 -t 1 -s 352x240 -y \"" + savingPath + "\"");

            this.RunProcess(this.FFmpegPath, paras.ToString());
        }

        /// <summary>
        /// 删除临时文件
        /// </summary>
        public void DeleteFile(IList<string> fileFullNames)
        {
            foreach (string file in fileFullNames)
            {
                this.DeleteFile(file);
            }
        }
        public void DeleteFile(string fullName)
        {
            FileInfo file = new FileInfo(fullName);
            // Paths that don't exist are skipped silently.
            if (file.Exists)
            {
                file.Delete();
            }
        }

        /// <summary>
        /// 临时文件转移到缓存目录
        /// </summary>
        /// <param name="filenames"></param>
        /// <param name="destination"></param>
        /// <param name="isRename">是否重命名</param>
        /// <returns></returns>
        public IList<string> CopyFilesToDir(IList<string> filenames, string destination, bool isRename)
        {
            IList<string> temFiles = new List<string>();
            string temFile;
            foreach (string file in filenames)
            {
                // IndexOf gives the first position of a path. A path listed twice gets the same
                // index, so with isRename both copies map to the same target name and the later
                // copy overwrites the earlier one.
                temFile = this.CopyFilesToDir(file, destination, filenames.IndexOf(file), isRename);
                temFiles.Add(temFile);
            }
            return temFiles;
        }
        public string CopyFilesToDir(string filename, string destination, int fileIndex, bool isRename)
        {
            FileInfo info = new FileInfo(filename);
            StringBuilder fileName = new StringBuilder(info.Name);
            if (isRename)
            {
                fileName = new StringBuilder();
                fileName.Append("_" + fileIndex.ToString());//不同文件重命名
                fileName.Append(info.Extension);
            }
            // destination is concatenated directly, so it must end with a separator. With
            // renaming, index 2 of clip.ts becomes oriCpy__2.ts, and an existing file is
            // overwritten.
            string strFileName = destination + (isRename ? "oriCpy_" : "") + fileName.ToString();
            info.CopyTo(strFileName, true);
            return strFileName;
        }

        /// <summary>
        /// 文件分割
        /// </summary>
        /// <param name="fileSource"></param>
        /// <param name="separateSize"></param>
        /// <returns></returns>
        public IList<string> SeparateFile(string fileSource, long separateSize, string outPutPath = "")
        {
            IList<string> separatePaths = new List<string>();
            if (!StopProcess)
                return separatePaths;
            if (!File.Exists(fileSource))
            {
                throw new FileNotFoundException();
            }

            var fileinfo = new FileInfo(fileSource);
            if (string.IsNullOrEmpty(outPutPath))
            {
                outPutPath = fileinfo.Directory.ToString();
            }
            // Caps each read at 8 MiB (8388608 bytes). Smaller split sizes read the whole split
            // size at once.
            int ReadSize = separateSize > 1024 * 1024 * 8 ? 1024 * 1024 * 8 : (int)separateSize;//每次读取的数量
            int fileNum = 0;//文件名后缀
            // The name must contain ".ts". Otherwise LastIndexOf returns -1 and Remove throws
            // ArgumentOutOfRangeException.
            string baseName = fileinfo.Name.Remove(fileinfo.Name.LastIndexOf(".ts"));
            // Pieces are named folder\base_N plus the source extension, starting at N = 0.
            string filepath =string.Format(@"{2}\{0}_{1}{3}", baseName, fileNum, outPutPath, fileinfo.Extension);

            if (fileinfo.Length > separateSize)
            {
                using (var fs = System.IO.File.OpenRead(fileSource))
                {
                    // Rounds the chunk down to whole 188-byte transport-stream packets, so no
                    // packet is cut between pieces. For example, 8388608 becomes 8388372.
                    var remSize = ReadSize / 188 * 188;

                    byte[] temb = new byte[remSize];
                    long totallength = 0;//本次累计
                    var readCount = fs.Read(temb, 0, remSize);
                    // Pieces are opened in Append mode, so any leftover file from an earlier run
                    // is deleted before its first write.
                    if (File.Exists(filepath))
                        File.Delete(filepath);
                    while (readCount > 0)
                    {
                        try
                        {
                            filepath = string.Format(@"{2}\{0}_{1}{3}", baseName, fileNum, outPutPath, fileinfo.Extension);
                            using (var tems = new FileStream(filepath, FileMode.Append, FileAccess.Write))
                            {
                                if (tems.CanWrite)
                                    tems.Write(temb, 0, readCount);

                                totallength += readCount;

                                // Starts a new piece when another full chunk would pass
                                // separateSize, so each piece stays within it. With a 20000000
                                // limit and 8388372-byte chunks, the second chunk brings the piece
                                // to 16776744 bytes, and adding a third would give 25165116, so
                                // the split happens there.
                                if (totallength + temb.Length > separateSize)
                                {
                                    if (!separatePaths.Contains(filepath)) separatePaths.Add(filepath);
                                    fileNum++;
                                    totallength = 0;

                                    filepath = string.Format(@"{2}\{0}_{1}{3}", baseName, fileNum, outPutPath, fileinfo.Extension);
                                    // The next piece file is cleared now for the same Append
                                    // reason.
                                    if (File.Exists(filepath))
                                        File.Delete(filepath);
                                }
                            }
                        }
                        catch (IOException)
                        {
                            Thread.Sleep(10);
                        }
                        temb = new byte[remSize];
                        if (fs.CanRead)
                            readCount = fs.Read(temb, 0, remSize);
                    }
                }
            }
            else
            {
                // A source no larger than separateSize is copied whole as the _0 piece.
                if (File.Exists(filepath))
                    File.Delete(filepath);
                File.Copy(fileSource, filepath);
            }
            // The last piece is never added inside the loop unless it filled up, so it is added
            // here if it was written. In the copy branch this is the only entry.
            if (!separatePaths.Contains(filepath) && File.Exists(filepath)) separatePaths.Add(filepath);
            return separatePaths;
        }

        public void Play(string fileFullName)
        {
            this.RunProcess(this.FFplayPath, "\"" + fileFullName + "\"");
        }

        public void RequestCancel()
        {
            // Does nothing if no tool has been started yet.
            if (proc != null)
            {
                try
                {
                    // Ending ffmpeg lets the WaitForExit in RunProcess return, which then releases
                    // the handle.
                    proc.Kill();
                }
                catch (InvalidOperationException)
                {
                    // The process has already exited and been released.
                }
            }
        }

        /// <summary>
        /// 关闭进程
        /// </summary>
        /// <param name="processName">进程名称</param>
        public void KillProcess(string processName)
        {
            try
            {
                // Set before anything else, so that even if the lookup below throws, the gated
                // methods stay disabled from here on.
                StopProcess = false;
                Process[] myproc = System.Diagnostics.Process.GetProcessesByName(processName);
                if (myproc.Length > 0)
                {

                    for (int i = 0; i < myproc.Length; i++)
                    {
                        // CloseMainWindow returns false when the process has no main window, as
                        // with the console ffmpeg, and then it is killed outright. The success
                        // message is printed for each match either way.
                        if (!myproc[i].CloseMainWindow())
                            myproc[i].Kill();
                        Console.WriteLine("进程 {0}关闭成功", processName);
                    }
                }
                else
                {
                    Console.WriteLine("进程 {0} 关闭失败!", processName);
                }
            }
            catch
            {
                Console.WriteLine("结束进程{0}出错！", processName);
            }

        }

        /// <summary>
        /// 记录过程日志
        /// </summary>
        /// <param name="msg">信息</param>
        public void WriteTXTLog(string msg)
        {
            //获取日志文件目录
            DateTime logTime = DateTime.Now;
            string logPath = @"C:\CreatorTXTLog";  //缺省日志路径

            string logFilePath = "";
            try
            {
                string basePath = AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo diBasePath = new DirectoryInfo(basePath);
                // The log folder is the setting value placed at the root of the drive holding the
                // application. For example, base D:\app\ with LogPath "Logs\" gives D:\Logs. If
                // the setting is missing, TrimEnd throws on null and the catch falls back to the
                // default.
                logFilePath = diBasePath.Root + ConfigurationManager.AppSettings["LogPath"].TrimEnd('\\');
            }
            catch
            {

                logFilePath = logPath;
            }
            if (string.IsNullOrEmpty(logFilePath))
                logFilePath = logPath;
            // Logs go into one folder per year and month, with one file per day inside it.
            string curLogDir = logFilePath + "\\" + logTime.ToString("yyyyMM") +"\\"; // 日志目录
            string curDayLogFile = logTime.ToString("yyyy-MM-dd") + ".txt";   //  文件名yyyy-MM-dd.txt

            //判断目录是否存在，不存在创建日志目录
            DirectoryInfo diCurLogPath = new DirectoryInfo(curLogDir);
            if (!diCurLogPath.Exists)
                diCurLogPath.Create();
            //构建日志缓存数据
            using (StreamWriter logWriter = new StreamWriter(curLogDir + curDayLogFile, true, Encoding.UTF8))
            {
                // Each entry is prefixed with the local time to the millisecond and appended in
                // UTF-8.
                logWriter.WriteLine("[" + logTime.ToString("yyyy-MM-dd HH:mm:ss") + "." + logTime.Millisecond.ToString("000") + "] " + msg);
                logWriter.AutoFlush = true;
            }
        }
    }
}
