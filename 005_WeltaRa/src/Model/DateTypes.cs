using System.ComponentModel;

namespace WeltaRa.Model
{
    /// <summary>
    /// WeltaRa 用到的自定义选项 
    /// </summary>
    public enum DateTypes
    {
        /// <summary>
        /// 全部
        /// </summary>
        [Description("全部")]
        None = 0,

        /// <summary>
        /// 今天
        /// </summary>
        [Description("今天")]
        Today = 1,

        /// <summary>
        /// 昨天
        /// </summary>
        [Description("昨天")]
        Yesterday = 2,

        /// <summary>
        /// 本周
        /// </summary>
        [Description("本周")]
        Week = 3,

        /// <summary>
        /// 上周
        /// </summary>
        [Description("上周")]
        PrevWeek = 4,

        /// <summary>
        /// 本月
        /// </summary>
        [Description("本月")]
        Month = 5,

        /// <summary>
        /// 上月
        /// </summary>
        [Description("上月")]
        PrevMonth = 6,

        /// <summary>
        /// 最近三个月
        /// </summary>
        [Description("最近三个月")]
        Month3 = 7,

        /// <summary>
        /// 最近六个月
        /// </summary>
        [Description("最近六个月")]
        Month6 = 8,

        /// <summary>
        /// 今年
        /// </summary>
        [Description("今年")]
        Year = 9,
    }
}
