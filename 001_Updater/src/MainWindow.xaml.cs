/*
 * Checks a remote update description against the installed version, downloads the update archive
 * next to the executable, then extracts it, copies it over the install directory and restarts the
 * program. Both paths start in the constructor from the static AppInfo.App. In interactive mode,
 * Start fetches AppInfo.File and fills in the title and description. The update button then calls
 * Update, which either installs a file that is already verified or calls Start(true) to download
 * it. In silent mode, LoadData runs a background loop that re-checks and downloads on a timer and
 * hands over to Update when AppInfo.App.IsReady is seen. Worker threads report to the UI through
 * TipInfo, AppTitle and Description, whose setters pass the text to the UI thread.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Updater
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Guards LoadData so that a second call does nothing while a polling loop exists. It is
        /// set before the loop is queued and cleared when the loop ends.
        /// </summary>
        private bool _isload = false;
        /// <summary>
        /// _curdir is joined to other names without adding a separator, so the temp folder and
        /// download target paths depend on the base directory ending with one.
        /// </summary>
        private string _curdir, _tempdir, _filename;
        private string _tipinfo = "";
        public string TipInfo
        {
            get { return _tipinfo; }
            set
            {
                _tipinfo = value;
                // Invoke blocks the calling worker thread until the text block is updated, and
                // null shows as empty text. Unlike the other two setters, an equal value is still
                // pushed to the UI.
                this.Dispatcher.Invoke(new Action(() => { tipinfo.Text = value ?? ""; }));
            }
        }
        private string _title = "";
        public string AppTitle
        {
            get { return _title; }
            set
            {
                // An unchanged value skips the dispatcher round trip. A new value goes to both the
                // header text and the window caption.
                if (_title == value) return;
                _title = value;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    app_title.Text = value ?? ""; win_title.Text = value ?? "";
                }));
            }
        }
        private string _description = "";
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description == value) return;
                _description = value;
                this.Dispatcher.Invoke(new Action(() => { app_description.Text = value ?? ""; }));
            }
        }
        /// <summary>
        /// Set once Start has fetched a strictly newer AppInfo.File. Later Start(true) calls then
        /// go straight to downloading instead of checking again.
        /// </summary>
        private bool _ischecked = false;
        public MainWindow()
        {
            InitializeComponent();
            _curdir = AppDomain.CurrentDomain.BaseDirectory;
            _tempdir = _curdir + "temp";
            _filename = _curdir + Helper.UPDATE_FILE;
            // Any left press on the window body starts DragMove, so the window can be dragged from
            // anywhere.
            this.MouseLeftButtonDown += (s, e) => { this.DragMove(); };
            btn_close.Click += MainWinToClose;
            btn_update.Click += OnUpdateStart;
            btn_cancel.Click += OnUpdateCancel;

            // When AppInfo.App is null, neither path starts and App keeps the window hidden.
            if (AppInfo.App != null)
            {
                if (AppInfo.App.IsSilent)
                {//静默更新
                    LoadData();
                }
                else Start();
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWinToClose(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateCancel(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 开始更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateStart(object sender, RoutedEventArgs e)
        {
            // Update runs before the button is disabled. Start may later set the button state
            // again from its finally block on a worker thread.
            Update();
            (sender as Button).IsEnabled = false;
        }
        /// <summary>
        /// 更新按钮状态
        /// </summary>
        /// <param name="isenable"></param>
        private void SetButtonStatus(bool isenable = false)
        {
            // The default of false disables the update button. Invoke makes the call work from
            // worker threads.
            this.Dispatcher.Invoke(new Action(() => { btn_update.IsEnabled = isenable; }));
        }
        /// <summary>
        /// 设置显示内容
        /// </summary>
        private void SetContent()
        {
            // Only a fetched description with a strictly greater Version counts as an update.
            // Otherwise the installed title and version are shown, with fixed fallback text when
            // no configuration was parsed.
            if (AppInfo.File != null && AppInfo.App != null && AppInfo.File.Version > AppInfo.App.Version)
            {//有更新
                AppTitle = AppInfo.File.Title;
                string desc = AppInfo.File.Description;
                if (!string.IsNullOrWhiteSpace(desc))
                {
                    // Literal backslash-r-backslash-n sequences in the remote text become spaces,
                    // while a real line break separates them from the version line. A blank
                    // description is shown as is, without the version line.
                    desc = string.Format("发现新版本：{0} \r\n{1}", AppInfo.File.Version, AppInfo.File.Description.Replace("\\r\\n", " "));
                }
                Description = desc;
            }
            else
            {
                string title = AppInfo.App != null ? AppInfo.App.Title : "软件";
                string version = AppInfo.App != null ? AppInfo.App.Version + "" : "1.0.0.0";
                AppTitle = title;
                Description = string.Format("您的[{0}]({1})已经是最新的。感谢您对[{0}]的关注！", title, version);
            }
        }
        /// <summary>
        /// 读取程序数据
        /// </summary>
        private void LoadData()
        {
            if (_isload) return; //载入本操作
            _isload = true;

            ThreadPool.QueueUserWorkItem(e =>
            {
                // The interval is 600 seconds when the hour of the last check time d1 is from 6
                // through 21, and 3600 seconds otherwise. For example, a check at 22:30 waits an
                // hour, and one at 21:59 waits ten minutes.
                int seconds = 600;  //更新时间间隔
                bool isexp = true;  //是否首次检测
                var d1 = DateTime.Now;
                while (true)
                {
                    if (d1.Hour >= 6 && d1.Hour <= 21) seconds = 600;
                    else seconds = 3600;
                    // The loop sleeps one second per pass, so IsReady is noticed within about a
                    // second while remote checks wait for the full interval.
                    Thread.Sleep(1000);

                    // 未到检测间隔不处理(首次除外)
                    var t1 = (DateTime.Now - d1).TotalSeconds;
                    // Inside the interval the loop only watches IsReady. The first pass still
                    // falls through once through isexp, so the first remote check comes about one
                    // second after LoadData starts.
                    if ((int)t1 < seconds)
                    {
                        if (AppInfo.App != null && AppInfo.App.IsReady)
                        {//下载完成
                            // BeginInvoke queues Update on the UI thread without waiting, and the
                            // loop ends.
                            this.Dispatcher.BeginInvoke(new Action(() => { this.Update(); }));
                            break;
                        }
                        if (!isexp) continue;
                        isexp = false;
                    }
                    // 检测文件是否有更新
                    d1 = DateTime.Now;
                    try
                    {
                        if (Check(AppInfo.App))
                        {
                            // Each check fetches the remote description again. A download happens
                            // only when its Version is strictly newer than the installed one.
                            AppInfo.File = Helper.GetConfig(AppInfo.App.Url);
                            if (Check(AppInfo.File) && AppInfo.File.Version > AppInfo.App.Version)
                            {//下载文件
                                using (var client = new System.Net.WebClient())
                                {
                                    // The download runs synchronously on this worker thread, with
                                    // no progress display in silent mode.
                                    client.DownloadFile(AppInfo.File.Url, _filename);
                                }
                            }
                        }
                        // The loop stops as soon as Helper.Verify accepts the file on disk, even
                        // on a pass that found nothing newer. If a check or download fails, its
                        // message goes to TipInfo and polling continues.
                        if (Helper.Verify(AppInfo.File, _filename)) break;

                    }
                    catch (Exception ex) { TipInfo = ex.Message; }
                }
                // Cleared on exit so that a later LoadData call can start a new loop.
                _isload = false;
            });
        }


        /// <summary>
        /// 开始更新
        /// </summary>
        private void Update()
        {
            try
            {
                // Show is needed because silent mode keeps the window hidden until installation
                // begins.
                this.Show();

                // A file already on disk that Helper.Verify accepts is installed at once.
                // Otherwise Start(true) checks if needed and then downloads.
                if (Helper.Verify(AppInfo.File, _filename))
                {
                    Install();
                    return;
                }

                Start(true);
                return;
            }
            catch (Exception ex)
            {
                TipInfo = ex.Message;
            }
        }



        /// <summary>
        /// 获取更新文件
        /// </summary>
        private void Start(bool isdownload = false)
        {
            // The button stays disabled during the check. The finally block re-enables it unless a
            // download was started, in which case the download's completion handler re-enables it.
            SetButtonStatus(false);
            ThreadPool.QueueUserWorkItem(e =>
            {
                var isdownloading = false;
                try
                {

                    // The remote check runs at most once successfully. SetContent runs first to
                    // show the installed state and again after a newer version is found. Any early
                    // return leaves _ischecked false, so the next call checks again.
                    if (!_ischecked)
                    {
                        SetContent();
                        if (!Check(AppInfo.App)) return;
                        TipInfo = "正在检查更新,请稍候...";
                        AppInfo.File = Helper.GetConfig(AppInfo.App.Url);
                        if (!Check(AppInfo.File)) return;
                        if (AppInfo.File.Version <= AppInfo.App.Version)
                        {
                            TipInfo = "已经是最新版本";
                            return;
                        }

                        SetContent();
                        _ischecked = true;
                    }

                    if (isdownload)
                    {
                        TipInfo = "正在下载,请稍候...";
                        // Download is started on the UI thread so that WebClient raises its
                        // progress and completion events there. Those handlers write to
                        // progressBar directly and call Install.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            Download(AppInfo.File.Url);
                        }));
                        isdownloading = true;
                    }

                }
                catch (Exception ex)
                {
                    TipInfo = ex.Message;
                }
                finally
                {
                    SetButtonStatus(!isdownloading);
                }
            });
        }

        /// <summary>
        /// 检查效验数据
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        private bool Check(Config config)
        {
            // Fields are checked in a fixed order, and only the first failing one is reported
            // through TipInfo. The tip is cleared first, so a passing check leaves it empty.
            try
            {
                TipInfo = "";
                if (config == null)
                {
                    TipInfo = "无效启动参数";
                    return false;
                }
                if (string.IsNullOrWhiteSpace(config.Url))
                {
                    TipInfo = "无效的更新网址";
                    return false;
                }
                if (config.Version == null)
                {
                    TipInfo = "无效的版本号";
                    return false;
                }
                if (string.IsNullOrWhiteSpace(config.Name))
                {
                    TipInfo = "无效的软件名";
                    return false;
                }
                if (string.IsNullOrWhiteSpace(config.InstallDir))
                {
                    TipInfo = "无效的程序目录";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                TipInfo = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// 检查效验数据
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        private bool Check(Config2 config)
        {
            // Size and MD5 are only required to be non-blank here and are not parsed. The tip is
            // cleared first, and only the first failure is reported.
            try
            {
                TipInfo = "";
                if (config == null)
                {
                    TipInfo = "获取更新信息失败,请联系管理员";
                    return false;
                }
                if (string.IsNullOrWhiteSpace(config.Url))
                {
                    TipInfo = "无效的更新网址";
                    return false;
                }
                if (config.Version == null)
                {
                    TipInfo = "无效的版本号";
                    return false;
                }
                if (string.IsNullOrWhiteSpace(config.FileName))
                {
                    TipInfo = "无效的文件名称";
                    return false;
                }
                if (string.IsNullOrWhiteSpace(config.Size))
                {
                    TipInfo = "无效的文件大小";
                    return false;
                }
                if (string.IsNullOrWhiteSpace(config.MD5))
                {
                    TipInfo = "无效的文件Hash编码";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                TipInfo = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 下载更新文件
        /// </summary>
        /// <param name="url"></param>
        private void Download(string url)
        {
            // The whole archive is downloaded into memory. The completion handler then writes it
            // to _filename, verifies it and installs it. Its finally block disposes the client and
            // re-enables the update button.
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.DownloadDataAsync(new Uri(url));
            wc.DownloadProgressChanged += (s, e) =>
            {
                long recvBytes = e.BytesReceived;
                long totlBytes = e.TotalBytesToReceive;
                int i = e.ProgressPercentage;
                progressBar.Maximum = totlBytes;
                progressBar.Value = recvBytes;
                TipInfo = string.Format("正在下载更新数据({0}/{1})... {2}%", recvBytes, totlBytes, i);
            };
            wc.DownloadDataCompleted += (s, e) =>
            {
                try
                {
                    if (e.Error != null)
                    {
                        TipInfo = e.Error.Message;
                        return;
                    }
                    TipInfo = "下载完成,开始更新...";
                    #region 保存数据
                    TipInfo = "正在保存数据...";
                    // Any old file is deleted first because OpenOrCreate would otherwise leave
                    // trailing bytes from a longer earlier file.
                    if (File.Exists(_filename))
                    {
                        File.Delete(_filename);
                    }
                    BinaryWriter bw = new BinaryWriter(new FileStream(_filename, FileMode.OpenOrCreate));
                    bw.Write(e.Result);
                    bw.Flush();
                    bw.Close();
                    #endregion
                    #region 验证明细
                    // Only a file that Helper.Verify accepts against AppInfo.File is installed.
                    // Otherwise the user is asked to download again.
                    if (Helper.Verify(AppInfo.File, _filename))
                    {
                        Install();
                    }
                    else TipInfo = "无效的更新文件,请重新下载";
                    #endregion
                }
                catch (Exception ex)
                {
                    TipInfo = ex.Message;
                }
                finally
                {
                    wc.Dispose();
                    SetButtonStatus(true);
                }
            };
        }

        /// <summary>
        /// 安装
        /// </summary>
        private void Install()
        {
            // Install writes to progressBar and kills processes here, so its callers run it on the
            // UI thread. Extraction and copying then move to a worker thread.
            progressBar.Visibility = System.Windows.Visibility.Visible;
            progressBar.Maximum = 100;
            progressBar.Value = 1;

            TipInfo = "正在安装,请稍候...";
            // Every running process whose name matches AppInfo.App.Name with .exe removed is
            // killed and waited for, so its files can be overwritten. For example, a Name of
            // app.exe matches processes named app.
            var ps = System.Diagnostics.Process.GetProcessesByName(AppInfo.App.Name.Replace(".exe", ""));
            if (ps != null && ps.Length > 0)
            {
                foreach (var p in ps)
                {
                    p.Kill();
                    p.WaitForExit();
                }
            }
            ThreadPool.QueueUserWorkItem(e =>
            {
                try
                {
                    TipInfo = "正在解压文件....";

                    // A leftover temp folder is removed so extraction starts empty and stale files
                    // are not copied.
                    if (Directory.Exists(_tempdir)) Directory.Delete(_tempdir, true);
                    FileUnZip(_filename, _tempdir);

                    #region 文件复制
                    TipInfo = "正在复制文件...";
                    // The install directory must already exist. Copy itself would otherwise create
                    // it.
                    if (!Directory.Exists(AppInfo.App.InstallDir))
                    {
                        TipInfo = "更新失败,程序目录不存在...";
                        return;
                    }
                    Copy(_tempdir, AppInfo.App.InstallDir);
                    Directory.Delete(_tempdir, true);
                    File.Delete(_filename);

                    #endregion
                    TipInfo = "更新完成,正在打开...";
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // InstallDir is joined to Name without a separator, so it must end with
                        // one. The restarted program receives the argument update.
                        string start = AppInfo.App.InstallDir + AppInfo.App.Name;
                        var psi = new System.Diagnostics.ProcessStartInfo(start);
                        psi.Arguments = "update";
                        psi.UseShellExecute = true;
                        psi.WorkingDirectory = AppInfo.App.InstallDir;
                        System.Diagnostics.Process.Start(psi);
                        this.Close();
                    }));
                }
                catch (Exception ex)
                {
                    TipInfo = ex.Message;
                }
                finally
                {
                    // The archive is deleted whether installation succeeded or failed, so after a
                    // failure the next update downloads it again.
                    if (File.Exists(_filename))
                    {
                        File.Delete(_filename);
                    }
                }
            });
        }

        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="file"></param>
        /// <param name="dir"></param>
        private void FileUnZip(string file, string dir)
        {
            // IntPtr.Size is 8 in a 64-bit process, which needs the 64-bit 7-Zip library.
            if (IntPtr.Size == 8)
            {
                SevenZip.SevenZipBase.SetLibraryPath("7z_x64.dll");
            }
            else
            {
                SevenZip.SevenZipBase.SetLibraryPath("7z.dll");
            }
            using (SevenZip.SevenZipExtractor extractor = new SevenZip.SevenZipExtractor(file))
            {
                extractor.ExtractArchive(dir);
            }
        }

        /// <summary>
        /// 文件复制
        /// </summary>
        /// <param name="formdir"></param>
        /// <param name="todir"></param>
        public void Copy(string formdir, string todir)
        {
            // Recursively copies every file and subfolder, overwriting existing files. Any
            // failure, including one from a nested call, becomes a single IOException that carries
            // no detail of the original cause.
            try
            {
                if (!Directory.Exists(todir))
                {
                    Directory.CreateDirectory(todir);
                    // A newly created target folder takes the attributes of its source folder.
                    File.SetAttributes(todir, File.GetAttributes(formdir));
                }


                // A trailing separator is added so file names can be appended by simple
                // concatenation.
                if (todir[todir.Length - 1] != Path.DirectorySeparatorChar)
                    todir += Path.DirectorySeparatorChar;

                string[] filenames = Directory.GetFiles(formdir);
                foreach (string file in filenames)
                {
                    File.Copy(file, todir + Path.GetFileName(file), true);
                    // Setting Normal clears read-only and similar flags, so a later update can
                    // overwrite the copied file.
                    File.SetAttributes(todir + Path.GetFileName(file), FileAttributes.Normal);
                }

                string[] dirs = Directory.GetDirectories(formdir);
                foreach (string dir in dirs)
                {
                    Copy(dir, todir + Path.GetFileName(dir));
                }

            }
            catch
            {
                throw new IOException("文件复制失败,可能被占用!");
            }
        }
    }

}
