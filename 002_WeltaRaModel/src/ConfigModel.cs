/*
 * Holds the user settings as one bindable object; AppInfo keeps the active instance in its static
 * Config property. Every property is a plain backing field behind a setter that returns early on
 * an equal value and otherwise stores the value and raises PropertyChanged with its own name, so a
 * settings view can bind two-way. No setter validates or converts anything: hours, minutes,
 * intervals and mode codes accept any int, and the text lists are kept as single strings that are
 * not parsed here. None of these properties carry JsonIgnore, so JSON serialization writes all of
 * them, while the inherited flags and dates are skipped.
 */
using System;
namespace WeltaRa.Model
{
    /// <summary>  
    /// 配置
    /// </summary>  
    public class ConfigModel : BaseModel
    {
        /// <summary>
        /// Stored on each configuration instance and separate from the static AppInfo.Version;
        /// nothing here keeps the two in step.
        /// </summary>
        private int _version;
        private bool _isstartup;
        private bool _isautostart;
        private bool _isadkill;
        private string _adlist;
        private bool _isreply;
        private string _reply;
        private bool _isfilter;
        private string _filter;
        private string _root;
        private int _pathid;
        private int _nameid;
        private int _checkinterval;
        private bool _isrunminimized;
        private int _winclosedmode;
        private int _receivedmode;
        private bool _isonleave;
        private int _leavetime;
        private bool _isshutdown;
        /// <summary>
        /// _shutdowntype backs ShutdownTimeType, the only property whose name differs from its
        /// field.
        /// </summary>
        private int _shutdowntype;
        /// <summary>
        /// Hour and minute are independent ints with no range check, so values such as 24 or 75 are
        /// stored unchanged; no clamping happens in this class.
        /// </summary>
        private int _shutdownhour;
        private int _shutdownminute;
        private int _shutdowndelay;


        /// <summary>
        /// 程序版本
        /// </summary>
        public int Version
        {
            get { return _version; }
            set
            {
                // Every setter in this class has this shape: assigning the current value returns
                // here, raises no event and leaves listeners untouched.
                if (_version == value) return;
                _version = value;
                this.RaisePropertyChanged( x => x.Version);
            }
        }
        /// <summary>
        /// 是否开机运行
        /// </summary>
        public bool IsStartup
        {
            get { return _isstartup; }
            set
            {
                // IsStartup only records the choice; the setter stores the flag and raises the
                // event, with no other side effect.
                if (_isstartup == value) return;
                _isstartup = value;
                this.RaisePropertyChanged(x => x.IsStartup);
            }
        }

        /// <summary>
        /// 是否运行时自动接收
        /// </summary>
        public bool IsAutoStart
        {
            get { return _isautostart; }
            set
            {
                if (_isautostart == value) return;
                _isautostart = value;
                this.RaisePropertyChanged(x => x.IsAutoStart);
            }
        }

        /// <summary>
        /// 是否接收文件后自动关机
        /// </summary>
        public bool IsShutdown
        {
            get { return _isshutdown; }
            set
            {
                if (_isshutdown == value) return;
                _isshutdown = value;
                this.RaisePropertyChanged(x => x.IsShutdown);
            }
        }

        /// <summary>
        /// 操作选项为当天时运行该时间（小时）内的为0，超过为1
        /// </summary>
        public int ShutdownTimeType
        {
            get { return _shutdowntype; }
            set
            {
                if (_shutdowntype == value) return;
                _shutdowntype = value;
                this.RaisePropertyChanged(x => x.ShutdownTimeType);
            }
        }

        /// <summary>
        /// 小时
        /// </summary>
        public int ShutdownHour
        {
            get { return _shutdownhour; }
            set
            {
                if (_shutdownhour == value) return;
                _shutdownhour = value;
                this.RaisePropertyChanged(x => x.ShutdownHour);
            }
        }

        /// <summary>
        /// 分钟
        /// </summary>
        public int ShutdownMinute
        {
            get { return _shutdownminute; }
            set
            {
                if (_shutdownminute == value) return;
                _shutdownminute = value;
                this.RaisePropertyChanged(x => x.ShutdownMinute);
            }
        }
        /// <summary>
        /// 延迟（分钟）
        /// </summary>
        public int ShutdownDelay
        {
            get { return _shutdowndelay; }
            set
            {
                // The delay is stored as given; zero and negative values are accepted.
                if (_shutdowndelay == value) return;
                _shutdowndelay = value;
                this.RaisePropertyChanged(x => x.ShutdownDelay);
            }
        }


        /// <summary>
        /// 是否运行在托盘
        /// </summary>
        public bool IsRunMinimized
        {
            get { return _isrunminimized; }
            set
            {
                if (_isrunminimized == value) return;
                _isrunminimized = value;
                this.RaisePropertyChanged(x => x.IsRunMinimized);
            }
        }
        /// <summary>
        /// 关闭模式，0-最小化 1-退出
        /// </summary>
        public int WinClosedMode
        {
            get { return _winclosedmode; }
            set
            {
                // Any int is accepted, including codes outside the two listed in the summary.
                if (_winclosedmode == value) return;
                _winclosedmode = value;
                this.RaisePropertyChanged(x => x.WinClosedMode);
            }
        }
     

        /// <summary>
        /// 刷新间隔(秒)
        /// </summary>
        public int CheckInterval
        {
            get { return _checkinterval; }
            set
            {
                // An interval of 0, the field default until something assigns it, is kept as is;
                // this class has no constructor or initializers, so it sets no defaults for any
                // setting.
                if (_checkinterval == value) return;
                _checkinterval = value;
                this.RaisePropertyChanged(x => x.CheckInterval);
            }
        }

        /// <summary>
        /// 是否自动回复是否在线
        /// </summary>
        public bool IsOnLeave
        {
            get { return _isonleave; }
            set
            {
                if (_isonleave == value) return;
                _isonleave = value;
                this.RaisePropertyChanged(x => x.IsOnLeave);
            }
        }
        /// <summary>
        /// 不在线回复时长
        /// </summary>
        public int LeaveTime
        {
            get { return _leavetime; }
            set
            {
                // LeaveTime is a bare int whose unit this class does not fix; it accepts zero and
                // negative values.
                if (_leavetime == value) return;
                _leavetime = value;
                this.RaisePropertyChanged(x => x.LeaveTime);
            }
        }

        /// <summary>
        /// 接收模式
        /// </summary>
        public int ReceivedMode
        {
            get { return _receivedmode; }
            set
            {
                // ReceivedMode, PathId and NameId are int codes with no enum and no range check in
                // this class.
                if (_receivedmode == value) return;
                _receivedmode = value;
                this.RaisePropertyChanged(x => x.ReceivedMode);
            }
        }


        /// <summary>
        /// 是否过滤广告
        /// </summary>
        public bool IsAdKill
        {
            get { return _isadkill; }
            set
            {
                if (_isadkill == value) return;
                _isadkill = value;
                this.RaisePropertyChanged(x => x.IsAdKill);
            }
        }
        /// <summary>
        /// 过滤的广告列表
        /// </summary>
        public string AdList
        {
            get { return _adlist; }
            set
            {
                if (_adlist == value) return;
                // The whole list is one string, stored verbatim, including null, and compared with
                // ordinal ==, so a change in spacing or letter case alone raises the event.
                _adlist = value;
                this.RaisePropertyChanged(x => x.AdList);
            }
        }
        /// <summary>
        /// 过滤列表是否启用
        /// </summary>
        public bool IsFilter
        {
            get { return _isfilter; }
            set
            {
                if (_isfilter == value) return;
                _isfilter = value;
                this.RaisePropertyChanged(x => x.IsFilter);
            }
        }
        /// <summary>
        /// 过滤列表
        /// </summary>
        public string Filter
        {
            get { return _filter; }
            set
            {
                if (_filter == value) return;
                // Like AdList, this is kept as raw text. IsFilter is a separate flag, and setting
                // Filter does not change it.
                _filter = value;
                this.RaisePropertyChanged(x => x.Filter);
            }
        }
        /// <summary>
        /// 是否自动回复
        /// </summary>
        public bool IsReply
        {
            get { return _isreply; }
            set
            {
                if (_isreply == value) return;
                _isreply = value;
                this.RaisePropertyChanged(x => x.IsReply);
            }
        }
        /// <summary>
        /// 自动回复
        /// </summary>
        public string Reply
        {
            get { return _reply; }
            set
            {
                if (_reply == value) return;
                // The reply text and its IsReply switch are independent; clearing the text leaves
                // IsReply as it was.
                _reply = value;
                this.RaisePropertyChanged(x => x.Reply);
            }
        }
        /// <summary>
        /// 接收文件夹
        /// </summary>
        public string Root
        {
            get { return _root; }
            set
            {
                if (_root == value) return;
                // The folder path is kept exactly as given, with no trimming, normalising or
                // existence check, so D:\in and D:\in\ count as different values.
                _root = value;
                this.RaisePropertyChanged(x => x.Root);
            }
        }
        /// <summary>
        /// 命名方式
        /// </summary>
        public int PathId
        {
            get { return _pathid; }
            set
            {
                if (_pathid == value) return;
                _pathid = value;
                this.RaisePropertyChanged(x => x.PathId);
            }
        }
        /// <summary>
        /// 重复文件处理
        /// </summary>
        public int NameId
        {
            get { return _nameid; }
            set
            {
                if (_nameid == value) return;
                _nameid = value;
                this.RaisePropertyChanged(x => x.NameId);
            }
        }
    }
}
