/*
 * User is a SqlSugar entity that adds a Uid, a name and a remark to the BaseEntity columns. Each
 * property wraps a private field whose setter assigns only when the new value differs.
 */
using SqlSugar;

namespace WeltaRa.Entity
{
    public class User : BaseEntity
    {
        private string _uid;
        private string _name;
        private string _remark;

        /// <summary>
        /// Uid is a separate 50-character string column, distinct from the integer identity Id
        /// inherited from BaseEntity.
        /// </summary>
        [SugarColumn(IsNullable = true, Length = 50)]
        public string Uid
        {
            set
            {
                if (_uid != value)
                    _uid = value;
            }
            get
            {
                return _uid;
            }
        }

        [SugarColumn(IsNullable = true, Length = 50)]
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
