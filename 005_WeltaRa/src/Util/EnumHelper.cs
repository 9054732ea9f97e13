/*
 * Declares the option sets for file icons, file naming rules, folder path rules and file-type
 * filters. Each option's user-facing template or label is kept in its Description attribute from
 * System.ComponentModel. FileNameRules and FilePathRules use the same key numbers, so one number
 * stands for the same token order in both. In FileTypes, None means every type, and Other sits at
 * 1000, apart from the values 0 to 5.
 */
using System.ComponentModel;

namespace WeltaRa.Util
{
    /// <summary>
    /// 文件类型图标
    /// </summary>
    public enum FileIcons : int
    {
        /// <summary>
        /// Values run from 0 to 13 with no gaps, one per icon kind.
        /// </summary>
        Default = 0,
        Audio = 1,
        Code = 2,
        Excel = 3,
        Exe = 4,
        Floder = 5,
        Pdf = 6,
        Pic = 7,
        Psd = 8,
        Ppt = 9,
        Text = 10,
        Video = 11,
        Word = 12,
        Zip = 13,
    }

    /// <summary>
    /// 文件命名规则
    /// </summary>
    public enum FileNameRules
    {
        /// <summary>
        ///  &lt;文件名&gt; 
        /// </summary>
        [Description("<文件名>")]
        None = 0,

        /// <summary>
        /// Read a key's digits from left to right until the first 0: 1 is &lt;日期&gt;, 2 is
        /// &lt;QQ&gt; and 3 is &lt;昵称&gt;. So Key100 is the date alone, and Key132 is date, then
        /// &lt;昵称&gt;, then &lt;QQ&gt;. The tokens are joined by underscores ahead of &lt;文件名&gt;.
        /// </summary>
        [Description("<日期>_<文件名>")]
        Key100 = 100,

        [Description("<日期>_<QQ>_<文件名>")]
        Key120 = 120,

        [Description("<日期>_<QQ>_<昵称>_<文件名>")]
        Key123 = 123,

        [Description("<日期>_<昵称>_<文件名>")]
        Key130 = 130,

        [Description("<日期>_<昵称>_<QQ>_<文件名>")]
        Key132 = 132,

        [Description("<QQ>_<文件名>")]
        Key200 = 200,

        [Description("<QQ>_<日期>_<文件名>")]
        Key210 = 210,

        [Description("<QQ>_<日期>_<昵称>_<文件名>")]
        Key213 = 213,

        [Description("<QQ>_<昵称>_<文件名>")]
        Key230 = 230,

        [Description("<QQ>_<昵称>_<日期>_<文件名>")]
        Key231 = 231,

        [Description("<昵称>_<文件名>")]
        Key300 = 300,

        [Description("<昵称>_<日期>_<文件名>")]
        Key310 = 310,

        [Description("<昵称>_<日期>_<QQ>_<文件名>")]
        Key312 = 312,

        [Description("<昵称>_<QQ>_<文件名>")]
        Key320 = 320,

        /// <summary>
        /// Key321 puts all three tokens in reverse order: &lt;昵称&gt;, &lt;QQ&gt;, &lt;日期&gt;.
        /// </summary>
        [Description("<昵称>_<QQ>_<日期>_<文件名>")]
        Key321 = 321,
    }


    /// <summary>
    /// 文件路径规则
    /// </summary>
    public enum FilePathRules
    {
        /// <summary>
        ///  无子目录
        /// </summary>
        [Description("无子目录")]
        None = 0,

        /// <summary>
        /// Uses the same digit scheme as FileNameRules, but the tokens become nested subfolders
        /// separated by backslashes. For example, Key213 gives &lt;QQ&gt;\&lt;日期&gt;\&lt;昵称&gt;.
        /// </summary>
        [Description("<日期>")]
        Key100 = 100,

        [Description("<日期>\\<QQ>")]
        Key120 = 120,

        [Description("<日期>\\<QQ>\\<昵称>")]
        Key123 = 123,

        [Description("<日期>\\<昵称>")]
        Key130 = 130,

        [Description("<日期>\\<昵称>\\<QQ>")]
        Key132 = 132,

        [Description("<QQ>")]
        Key200 = 200,

        [Description("<QQ>\\<日期>")]
        Key210 = 210,

        [Description("<QQ>\\<日期>\\<昵称>")]
        Key213 = 213,

        [Description("<QQ>\\<昵称>")]
        Key230 = 230,

        [Description("<QQ>\\<昵称>\\<日期>")]
        Key231 = 231,

        [Description("<昵称>")]
        Key300 = 300,

        [Description("<昵称>\\<日期>")]
        Key310 = 310,

        [Description("<昵称>\\<日期>\\<QQ>")]
        Key312 = 312,

        [Description("<昵称>\\<QQ>")]
        Key320 = 320,

        [Description("<昵称>\\<QQ>\\<日期>")]
        Key321 = 321,
    }

    
    /// <summary>
    /// WeltaRa 用到的文件类型 
    /// </summary>
    public enum FileTypes
    {
        /// <summary>
        /// 全部类型
        /// </summary>
        [Description("全部类型")]
        None = 0,

        /// <summary>
        /// 文件夹
        /// </summary>
        [Description("文件夹")]
        Folder = 1,

        /// <summary>
        /// 文档
        /// </summary>
        [Description("文档")]
        Document = 2,

        /// <summary>
        /// 图片
        /// </summary>
        [Description("图片")]
        Image = 3,

        /// <summary>
        /// 视频
        /// </summary>
        [Description("视频")]
        Video = 4,

        /// <summary>
        /// 音乐
        /// </summary>
        [Description("音乐")]
        Music = 5,

        /// <summary>
        /// 其他
        /// </summary>
        [Description("其他")]
        Other = 1000,
    }
}
