/*
 * Asset is a SqlSugar-mapped entity for one stored item. Along with the key, flags and timestamps
 * from BaseEntity, it records who sent and received the item, plus its name, location, size,
 * extension, icon, hash, status and description. Every property is optional and wraps a private
 * field. Each setter compares before assigning, so an equal value leaves the field untouched, and
 * nothing else happens on set. Column lengths come from each SugarColumn attribute.
 */
using SqlSugar;

namespace WeltaRa.Entity
{
    public class Asset : BaseEntity
    {
        /// <summary>
        /// Cid and Tid are nullable ints, so an unset value stays null rather than 0 and maps to a
        /// nullable column.
        /// </summary>
        private int? _cid;
        private int? _tid;

        /// <summary>
        /// Sender and receiver each keep an id field and a second text field, and each of the four
        /// is declared as a 100-character column.
        /// </summary>
        private string _sendid;
        private string _sender;

        private string _receiveid;
        private string _receiver;

        private string _name;
        private string _subname;

        private string _path;
        private long? _size;
        private string _ext;

        private string _icon;
        private string _hash;

        private int? _status;
        private string _description;

        [SugarColumn(IsNullable = true)]
        public int? Cid
        {
            set
            {
                if (_cid != value)
                    _cid = value;
            }
            get
            {
                return _cid;
            }
        }

        [SugarColumn(IsNullable = true)]
        public int? Tid
        {
            set
            {
                if (_tid != value)
                    _tid = value;
            }
            get
            {
                return _tid;
            }
        }


        /// <summary>
        /// Column names follow the property names, so this one is ReceiveId while the sender id
        /// below is spelled Sendid.
        /// </summary>
        [SugarColumn(IsNullable = true, Length = 100)]
        public string ReceiveId
        {
            set
            {
                if (_receiveid != value)
                    _receiveid = value;
            }
            get
            {
                return _receiveid;
            }
        }

        [SugarColumn(IsNullable = true, Length = 100)]
        public string Receiver
        {
            set
            {
                if (_receiver != value)
                    _receiver = value;
            }
            get
            {
                return _receiver;
            }
        }

        [SugarColumn(IsNullable = true, Length = 100)]
        public string Sendid
        {
            set
            {
                if (_sendid != value)
                    _sendid = value;
            }
            get
            {
                return _sendid;
            }
        }

        [SugarColumn(IsNullable = true, Length = 100)]
        public string Sender
        {
            set
            {
                if (_sender != value)
                    _sender = value;
            }
            get
            {
                return _sender;
            }
        }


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

        /// <summary>
        /// SubName allows 500 characters, five times the 100 allowed for Name.
        /// </summary>
        [SugarColumn(IsNullable = true, Length = 500)]
        public string SubName
        {
            set
            {
                if (_subname != value)
                    _subname = value;
            }
            get
            {
                return _subname;
            }
        }

        [SugarColumn(IsNullable = true, Length = 500)]
        public string Path
        {
            set
            {
                if (_path != value)
                    _path = value;
            }
            get
            {
                return _path;
            }
        }

        /// <summary>
        /// Size is a long, so values beyond the int range fit without overflow, for example
        /// 3,000,000,000. Null means no size was set.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public long? Size
        {
            set
            {
                if (_size != value)
                    _size = value;
            }
            get
            {
                return _size;
            }
        }
        [SugarColumn(IsNullable = true, Length = 50)]
        public string Ext
        {
            set
            {
                if (_ext != value)
                    _ext = value;
            }
            get
            {
                return _ext;
            }
        }


        [SugarColumn(IsNullable = true, Length = 50)]
        public string Icon
        {
            set
            {
                if (_icon != value)
                    _icon = value;
            }
            get
            {
                return _icon;
            }
        }

        /// <summary>
        /// Hash is declared with 50 characters, the same limit as Icon and Ext.
        /// </summary>
        [SugarColumn(IsNullable = true, Length = 50)]
        public string Hash
        {
            set
            {
                if (_hash != value)
                    _hash = value;
            }
            get
            {
                return _hash;
            }
        }

        /// <summary>
        /// Status is a nullable int with no range check here, so any int or null can be stored.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int? Status
        {
            set
            {
                if (_status != value)
                    _status = value;
            }
            get
            {
                return _status;
            }
        }

        /// <summary>
        /// Description, like Path and SubName, has the widest limit in this entity, 500 characters.
        /// </summary>
        [SugarColumn(IsNullable = true, Length = 500)]
        public string Description
        {
            set
            {
                if (_description != value)
                    _description = value;
            }
            get
            {
                return _description;
            }
        }


    }
}
