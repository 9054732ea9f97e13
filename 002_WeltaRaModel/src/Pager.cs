namespace WeltaRa.Model
{
    /// <summary>
    /// 分页
    /// </summary>
    public class Pager
    {
        /// <summary>
        /// 页码(从1开始)
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// 每页条数
        /// </summary>
        public int Rows { get; set; }

        /// <summary>
        /// 总记录数
        /// </summary>
        public int Records { get; set; }
    }
}
