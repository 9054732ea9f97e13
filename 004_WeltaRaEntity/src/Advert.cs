/*
 * Advert is a SqlSugar-mapped entity. It adds an optional name and remark to the columns inherited
 * from BaseEntity. Each property is a private field behind a setter that assigns only when the new
 * value differs.
 */
using SqlSugar;

namespace WeltaRa.Entity
{
    public class Advert : BaseEntity
    {
        private string _name;
        private string _remark;

        [SugarColumn(IsNullable = true, Length = 100)]
        public string Name
        {
            set
            {
                if (_name != value)
                    _name = value;
            }
            get
            {
                return _name;
            }
        }

        [SugarColumn(IsNullable = true, Length = 200)]
        public string Remark
        {
            set
            {
                if (_remark != value)
                    _remark = value;
            }
            get
            {
                return _remark;
            }
        }

    }
}
