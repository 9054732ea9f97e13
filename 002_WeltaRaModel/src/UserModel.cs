/*
 * Holds a contact's uid, nickname and remark as bindable state, and derives a Title string for
 * display from the uid and the name.
 */
using System.ComponentModel.DataAnnotations;
namespace WeltaRa.Model
{
    /// <summary>  
    /// 用户
    /// </summary>  
    public class UserModel : BaseModel
    {
        private string _uid;
        private string _name;
        private string _remark;

        /// <summary>
        /// QQ号
        /// </summary>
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
        /// QQ昵称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) return;
                _name = value;
                this.RaisePropertyChanged(x => x.Name);
            }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get
            {
                // A null, empty or whitespace uid falls back to the bare name, which may itself be
                // null.
                if (string.IsNullOrWhiteSpace(this._uid)) return this._name;
                // For example, uid 10001 and name Ann give 10001(Ann), and a null name gives
                // 10001(). The Uid and Name setters raise only their own names, so no Title
                // notification follows a change to either.
                return this._uid + "(" + this._name + ")";
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set
            {
                if (_remark == value) return;
                _remark = value;
                this.RaisePropertyChanged(x => x.Remark);
            }
        }
    }
}
