using System;

namespace Updater
{
    /// <summary>
    /// Process-wide state shared by the UI thread and thread-pool workers.
    /// </summary>
    public class AppInfo
    {
        /// <summary>
        /// Set once at startup from the command line and null when no usable config was produced,
        /// so every reader checks for null.
        /// </summary>
        public static Config App { get; set; }
        /// <summary>
        /// Null until the first remote check; each polling check replaces it with freshly fetched
        /// data.
        /// </summary>
        public static Config2 File { get; set; }
    }

    /// <summary>
    /// 更新文件描述
    /// </summary>
    public class Config2
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        public Version Version { get; set; }
        /// <summary>
        /// 最低需前置版本
        /// </summary>
        public Version MinVersion { get; set; }
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 文件大小
        /// </summary>
        public string Size { get; set; }
        /// <summary>
        /// 文件MD5
        /// </summary>
        public string MD5 { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 下载地址
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// 发布日期
        /// </summary>
        public string Date { get; set; }
    }


    /// <summary>
    /// 程序更新配置
    /// </summary>
    public class Config
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 程序名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 版本号
        /// </summary>
        public Version Version { get; set; }
        /// <summary>
        /// 安装目录
        /// </summary>
        public string InstallDir { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 更新地址
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// 静默
        /// </summary>
        public bool IsSilent { get; set; }
        /// <summary>
        /// 就绪标志
        /// </summary>
        public bool IsReady { get; set; }
    }
}
