/*
 * Carries the filter criteria for a search as a bindable model: user id, category and type ids,
 * keyword, a date mode with start and end dates, and status. Each setter returns early on an equal
 * value; otherwise it stores the value and raises PropertyChanged with the property name. The
 * Display attributes give each property a label, which DataAnnotations uses instead of the
 * property name in validation messages.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace WeltaRa.Model
{
    /// <summary>  
    /// 搜索
    /// </summary>  
    public class SearchModel : BaseModel
    {
        private string _uid;
        /// <summary>
        /// Non-nullable, unlike AssetModel's ids, so an unset id reads as 0 and cannot be told
        /// apart from an explicit 0.
        /// </summary>
        private int _cid;
        private int _tid;
        private string _keyword;
        private int _dateby;
        private int _status;
        /// <summary>
        /// Unset dates hold DateTime.MinValue; nothing here requires StartDate to be on or before
        /// EndDate.
        /// </summary>
        private DateTime _startdate;
        private DateTime _enddate;


        /// <summary>
        /// 用户uid
        /// </summary>
        [Display(Name = "用户id")]
        public string Uid
        {
            get { return _uid; }
            set
            {
                if (_uid == value) return;
                _uid = value;
                this.RaisePropertyChanged(x => x.Uid);
            }
        }

        /// <summary>
        /// 类型id
        /// </summary>
        [Display(Name = "类型id")]
        public int Tid
        {
            get { return _tid; }
            set
            {
                if (_tid == value) return;
                _tid = value;
                this.RaisePropertyChanged(x => x.Tid);
            }
        }
        /// <summary>
        /// 分类id
        /// </summary>
        [Display(Name = "分类id")]
        public int Cid
        {
            get { return _cid; }
            set
            {
                if (_cid == value) return;
                _cid = value;
                this.RaisePropertyChanged(x => x.Cid);
            }
        }
        
        /// <summary>
        /// 关键词
        /// </summary>
        [Display( Name = "关键词")]
        public string Keyword
        {
            get { return _keyword; }
            set
            {
                // A keyword that differs only in letter case or surrounding spaces counts as a
                // change, and null and empty are distinct values.
                if (_keyword == value) return;
                _keyword = value;
                this.RaisePropertyChanged(x => x.Keyword);
            }
        }
        
        /// <summary>
        /// 日期类型
        /// </summary>
        [Display(Name = "日期类型")]
        public int DateBy
        {
            get { return _dateby; }
            set
            {
                if (_dateby == value) return;
                _dateby = value;
                this.RaisePropertyChanged(x => x.DateBy);
            }
        }
        /// <summary>
        /// 开始日期
        /// </summary>
        [Display(Name = "开始日期")]
        public DateTime StartDate
        {
            get { return _startdate; }
            set
            {
                // DateTime == compares ticks only, so assigning the same instant with a different
                // Kind raises no event and keeps the old Kind.
                if (_startdate == value) return;
                _startdate = value;
                this.RaisePropertyChanged(x => x.StartDate);
            }
        }

        /// <summary>
        /// 结束日期
        /// </summary>
        [Display(Name = "结束日期")]
        public DateTime EndDate
        {
            get { return _enddate; }
            set
            {
                if (_enddate == value) return;
                _enddate = value;
                this.RaisePropertyChanged(x => x.EndDate);
            }
        }
        /// <summary>
        /// 状态
        /// </summary>
        [Display(Name = "状态")]
        public int Status
        {
            get { return _status; }
            set
            {
                if (_status == value) return;
                _status = value;
                this.RaisePropertyChanged(x => x.Status);
            }
        }
    }
}
