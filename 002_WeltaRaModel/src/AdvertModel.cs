/*
 * Holds an advert's name and remark as bindable state. Each setter ignores a value equal to the
 * current one. Otherwise it stores the value and raises PropertyChanged with the property name
 * taken from the lambda. Id, flags and dates come from BaseModel.
 */
namespace WeltaRa.Model
{
    /// <summary>   
    /// 广告
    /// </summary>  
    public class AdvertModel : BaseModel
    {
        private string _name;
        private string _remark;


        /// <summary>
        /// 名称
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
        public string Remark
        {
            get { return _remark; }
            set
            {
                if (_remark == value) return;
                _remark = value;
                this.RaisePropertyChanged( x => x.Remark);
            }
        }
        
    }
}
