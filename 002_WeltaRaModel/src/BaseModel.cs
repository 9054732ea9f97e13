/*
 * Supplies the shared base for the change-notifying models: an Id, UI state flags, soft-delete and
 * enabled flags, sort order and timestamps. It also runs DataAnnotations validation and exposes it
 * through IDataErrorInfo. Derived setters funnel into RaisePropertyChanged(string), usually via
 * the lambda extension, and the event fires only when something has subscribed. IsValid and the
 * column indexer both write their failure text into the private error field that Error returns, so
 * Error shows whichever of the two last ran with a failure. Clone gives a detached shallow copy.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;

namespace WeltaRa.Model
{
    /// <summary>  
    ///     基类
    /// </summary>  
    [Serializable]
    public abstract class BaseModel : IDataErrorInfo, INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Written only when validation fails; a later successful IsValid or indexer call leaves
        /// the previous message in place.
        /// </summary>
        private string _error;


        private bool _isselected;
        /// <summary>
        /// The field: target applies NonSerialized to the event's backing delegate field, so binary
        /// serialization of this [Serializable] type does not try to serialize the event's
        /// subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        private bool _issorted;

        /// <summary>
        /// Id has no JsonIgnore, unlike the flags and dates below, so it is the only BaseModel
        /// member that JSON serialization writes.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 是否数据发生变化
        /// </summary>
        [JsonIgnore]
        public bool IsChanged { get; set; }

        /// <summary>
        /// 是否选择
        /// </summary>
        [JsonIgnore]
        public bool IsSelected
        {
            get { return _isselected; }
            set
            {
                if (_isselected == value) return;
                _isselected = value;
                this.RaisePropertyChanged(x => x.IsSelected);
            }
        }

        /// <summary>
        /// 是否已排序
        /// </summary>
        [JsonIgnore]
        public bool IsSorted
        {
            get { return _issorted; }
            set
            {
                if (_issorted == value) return;
                _issorted = value;
                this.RaisePropertyChanged(x => x.IsSorted);
            }
        }

        private bool? _isdeleted;

        /// <summary>
        ///    是否删除
        /// </summary>
        [JsonIgnore]
        [Display(Name = "删除")]
        public bool? IsDeleted
        {
            get { return _isdeleted; }
            set
            {
                if (_isdeleted == value) return;
                _isdeleted = value;
                this.RaisePropertyChanged(x => x.IsDeleted);
            }
        }
        private bool? _isenabled;

        /// <summary>
        ///    状态
        /// </summary>
        [JsonIgnore]
        [Display(Name = "状态")]
        public bool? IsEnabled
        {
            get { return _isenabled; }
            set
            {
                if (_isenabled == value) return;
                _isenabled = value;
                this.RaisePropertyChanged(x => x.IsEnabled);
            }
        }


        private int _sort;
        /// <summary>
        ///    排序
        /// </summary>
        [JsonIgnore]
        public int Sort
        {
            get { return _sort; }
            set
            {
                if (_sort == value) return;
                _sort = value;
                this.RaisePropertyChanged(x => x.Sort);
            }
        }
        /// <summary>
        ///    添加日期
        /// </summary>
        [JsonIgnore]
        [Display(Name = "添加日期")]
        public DateTime? AddTime { get; set; }

        /// <summary>
        ///    修改日期
        /// </summary>
        [JsonIgnore]
        [Display(Name = "编辑日期")]
        public DateTime? EditTime { get; set; }

        /// <summary>
        ///     合法性判断
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            var validationContext = new ValidationContext(this, null, null);
            var validationResults = new Collection<ValidationResult>();
            // Passing true checks every validation attribute on each property, not just
            // [Required]; without it, range, length and pattern attributes would be skipped.
            var valid = Validator.TryValidateObject(this, validationContext,
                validationResults, true);
            if (!valid)
            {
                if (validationResults.Count > 0)
                    _error =
                        string.Join(Environment.NewLine,
                            validationResults.Select(x => x.ErrorMessage).ToArray());
                return false;
            }

            return true;
        }

        
        [JsonIgnore]
        public string Error
        {
            get { return _error; }
        }
        [JsonIgnore]
        public string this[string columnName]
        {
            get
            {
                var validationContext = new ValidationContext(this, null, null);
                validationContext.MemberName = columnName;
                var validationResults = new Collection<ValidationResult>();
                // Reads the current value by reflection, so columnName must name a public instance
                // property of the runtime type. Only that one property's attributes are checked.
                Validator.TryValidateProperty(GetType().GetProperty(columnName).GetValue(this, null),
                    validationContext, validationResults);
                if (validationResults.Count > 0)
                {
                    _error = string.Join(Environment.NewLine,
                        validationResults.Select(x => x.ErrorMessage).ToArray());
                    return _error;
                }
                // An empty string, not null, is the IDataErrorInfo signal that this column has no
                // error.
                return string.Empty;
            }
        }
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public object Clone()
        {
            var clone = (BaseModel)MemberwiseClone();
            // MemberwiseClone copies the event's delegate field too; clearing it stops edits on
            // the copy from notifying the original's subscribers. Other fields are copied
            // shallowly, including Id and the cached error text.
            clone.PropertyChanged = null;
            return clone;
        }
    }
}
