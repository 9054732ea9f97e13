using System;
using System.ComponentModel.DataAnnotations;
namespace WeltaRa.Model
{
    /// <summary>  
    /// 程序信息
    /// </summary>  
    public class AppInfo
    {
        /// <summary>
        /// 程序名称
        /// </summary>
        public static string Name { get; set; }

        /// <summary>
        /// 显示窗口标识
        /// </summary>
        public static string WinOpenToken = "showwindow-weltara";

        /// <summary>
        /// 标题
        /// </summary>
        public static string Title { get; set; }

        /// <summary>
        /// 升级地址
        /// </summary>
        public static string Url { get; set; }

        /// <summary>
        /// 检查升级地址
        /// </summary>
        public static string UpdateUrl { get; set; }


        /// <summary>
        /// 是否正在运行
        /// </summary>
        public static bool IsRunning { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public static int Version { get; set; }

        /// <summary>
        /// 配置
        /// </summary>
        public static ConfigModel Config { get; set; }

    }
}
