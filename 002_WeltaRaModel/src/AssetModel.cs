/*
 * Describes one received file as a change-notifying model for binding: its sender and receiver,
 * category and type ids, size, extension, hash, icon, status and free text. Every setter follows
 * the same pattern. It compares the new value with the stored field and returns early when they
 * are equal, so no event fires. Otherwise it stores the value and raises PropertyChanged through
 * the expression-based RaisePropertyChanged extension, which reduces the lambda to the member
 * name. SubName is the only property that alters its input, cutting it to 500 characters.
 * Identity, selection, deletion and date fields come from BaseModel.
 */
using System.ComponentModel.DataAnnotations;
namespace WeltaRa.Model
{
    /// <summary>   
    /// 信息
    /// </summary>  
    public class AssetModel : BaseModel
    {
        /// <summary>
        /// Nullable ids: null means unset. Setting null over null raises nothing, because int?
        /// equality treats two nulls as equal.
        /// </summary>
        private int? _cid;
        private int? _tid;

        /// <summary>
        /// Sender and receiver each keep an id string and a display string, and these are set
        /// independently; nothing here keeps the pair consistent.
        /// </summary>
        private string _sendid;
        private string _sender;

        private string _receiveid;
        private string _receiver;


        private string _name;
        private string _subname;
        private string _path;
        /// <summary>
        /// Nullable so an unknown size is distinct from a zero-byte file. The value is stored as
        /// given with no range check, so a negative number is kept.
        /// </summary>
        private long? _size;
        private string _ext;
        private string _hash;
        private string _icon;
        private int? _status;
        private string _description;


        /// <summary>
        /// 分类id
        /// </summary>
        public int? Cid
        {
            get { return _cid; }
            set
            {
                if (_cid == value) return;
                _cid = value;
                this.RaisePropertyChanged( x => x.Cid);
            }
        }
        /// <summary>
        /// 类型id
        /// </summary>
        public int? Tid
        {
            get { return _tid; }
            set
            {
                if (_tid == value) return;
                _tid = value;
                this.RaisePropertyChanged( x => x.Tid);
            }
        }
        /// <summary>
        /// 接收人QQ号
        /// </summary>
        public string ReceiveId
        {
            get { return _receiveid; }
            set
            {
                if (_receiveid == value) return;
                _receiveid = value;
                this.RaisePropertyChanged( x => x.ReceiveId);
            }
        }
        /// <summary>
        /// 接收人
        /// </summary>
        public string Receiver
        {
            get { return _receiver; }
            set
            {
                if (_receiver == value) return;
                _receiver = value;
                this.RaisePropertyChanged( x => x.Receiver);
            }
        }
        /// <summary>
        /// 发送人QQ号
        /// </summary>
        public string Sendid
        {
            get { return _sendid; }
            set
            {
                if (_sendid == value) return;
                _sendid = value;
                this.RaisePropertyChanged( x => x.Sendid);
            }
        }
        /// <summary>
        /// 发送人
        /// </summary>
        public string Sender
        {
            get { return _sender; }
            set
            {
                if (_sender == value) return;
                _sender = value;
                this.RaisePropertyChanged( x => x.Sender);
            }
        }
        /// <summary>
        /// 文件名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) return;
                _name = value;
                this.RaisePropertyChanged( x => x.Name);
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string SubName
        {
            get { return _subname; }
            set
            {
                // The equality check runs against the untrimmed input. Setting the same
                // 600-character text twice therefore raises the event both times, because the
                // stored field holds only the 500-character prefix and never equals the longer
                // value.
                if (_subname == value) return;
                _subname = value;
                // Truncation keeps characters 0 to 499, so a 620-character value is stored as its
                // first 500. Whitespace-only text passes the IsNullOrWhiteSpace check and is kept
                // at full length, however long.
                if (!string.IsNullOrWhiteSpace(value) && value.Length > 500) _subname = value.Substring(0, 500);
                // The event fires after truncation, so a listener reading SubName gets the
                // shortened text.
                this.RaisePropertyChanged( x => x.SubName);
            }
        }
        /// <summary>
        /// 文件路径
        /// </summary>
        public string Path
        {
            get { return _path; }
            set
            {
                if (_path == value) return;
                _path = value;
                this.RaisePropertyChanged( x => x.Path);
            }
        }

        /// <summary>
        /// 文件大小
        /// </summary>
        public long? Size
        {
            get { return _size; }
            set
            {
                if (_size == value) return;
                _size = value;
                this.RaisePropertyChanged( x => x.Size);
            }
        }
        /// <summary>
        /// 文件扩展名
        /// </summary>
        public string Ext
        {
            get { return _ext; }
            set
            {
                if (_ext == value) return;
                _ext = value;
                this.RaisePropertyChanged( x => x.Ext);
            }
        }
        /// <summary>
        /// Hash(SHA256)
        /// </summary>
        public string Hash
        {
            get { return _hash; }
            set
            {
                // Compared with ordinal string ==, so hashes that differ only in letter case count
                // as different values.
                if (_hash == value) return;
                _hash = value;
                this.RaisePropertyChanged( x => x.Hash);
            }
        }
        /// <summary>
        /// 文件图标
        /// </summary>
        public string Icon
        {
            get { return _icon; }
            set
            {
                if (_icon == value) return;
                _icon = value;
                this.RaisePropertyChanged( x => x.Icon);
            }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public int? Status
        {
            get { return _status; }
            set
            {
                if (_status == value) return;
                _status = value;
                this.RaisePropertyChanged( x => x.Status);
            }
        }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description == value) return;
                _description = value;
                this.RaisePropertyChanged( x => x.Description);
            }
        }

        
        
    }
}
