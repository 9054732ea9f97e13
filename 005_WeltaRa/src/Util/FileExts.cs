/*
 * Maps a file extension to two values: an icon category from a fixed table, and a broader file
 * type derived from that icon. Parse first normalises the extension and looks it up, falling back
 * to FileIcons.Default for anything unknown. A switch then collapses the icon into a FileTypes
 * value, and both results go back through the ref parameters.
 */
using System.Collections.Generic;

namespace WeltaRa.Util
{
    /// <summary>
    /// 文件扩展名分类
    /// </summary>
    public static class FileExts
    {
        /// <summary>
        /// Keys are lower-case and have no dot, to match how Parse normalises its input; the
        /// dictionary uses the default case-sensitive comparer, so an upper-case key here would
        /// never be found. A repeated key would make the static initializer throw. Many keys share
        /// one icon, e.g. jpg, png and gif all give Pic.
        /// </summary>
        private static readonly Dictionary<string, FileIcons> Icons = new Dictionary<string, FileIcons>
        {
            { "jpg", FileIcons.Pic }, { "jpeg", FileIcons.Pic }, { "png", FileIcons.Pic }, { "gif", FileIcons.Pic },
            { "bmp", FileIcons.Pic }, { "webp", FileIcons.Pic }, { "ico", FileIcons.Pic }, { "tif", FileIcons.Pic },
            { "tiff", FileIcons.Pic }, { "psd", FileIcons.Psd },
            { "mp4", FileIcons.Video }, { "avi", FileIcons.Video }, { "mkv", FileIcons.Video }, { "mov", FileIcons.Video },
            { "wmv", FileIcons.Video }, { "flv", FileIcons.Video }, { "rmvb", FileIcons.Video }, { "rm", FileIcons.Video },
            { "3gp", FileIcons.Video }, { "mpg", FileIcons.Video }, { "mpeg", FileIcons.Video },
            { "mp3", FileIcons.Audio }, { "wav", FileIcons.Audio }, { "wma", FileIcons.Audio }, { "flac", FileIcons.Audio },
            { "aac", FileIcons.Audio }, { "ogg", FileIcons.Audio }, { "ape", FileIcons.Audio }, { "m4a", FileIcons.Audio },
            { "doc", FileIcons.Word }, { "docx", FileIcons.Word }, { "xls", FileIcons.Excel }, { "xlsx", FileIcons.Excel },
            { "csv", FileIcons.Excel }, { "ppt", FileIcons.Ppt }, { "pptx", FileIcons.Ppt }, { "pdf", FileIcons.Pdf },
            { "txt", FileIcons.Text }, { "rtf", FileIcons.Text }, { "md", FileIcons.Text },
            { "zip", FileIcons.Zip }, { "rar", FileIcons.Zip }, { "7z", FileIcons.Zip }, { "gz", FileIcons.Zip }, { "tar", FileIcons.Zip },
            { "exe", FileIcons.Exe }, { "msi", FileIcons.Exe }, { "bat", FileIcons.Exe },
            { "cs", FileIcons.Code }, { "js", FileIcons.Code }, { "html", FileIcons.Code }, { "css", FileIcons.Code },
            { "xml", FileIcons.Code }, { "json", FileIcons.Code }, { "py", FileIcons.Code }, { "java", FileIcons.Code },
            { "c", FileIcons.Code }, { "cpp", FileIcons.Code }, { "h", FileIcons.Code }, { "sql", FileIcons.Code },
        };

        /// <summary>
        /// 解析扩展名(如 ".jpg"): tid 得到 FileTypes 的类型值, fileExt 得到 FileIcons 的图标名称
        /// </summary>
        public static void Parse(string ext, ref int tid, ref string fileExt)
        {
            FileIcons icon;
            // Null becomes "", then surrounding whitespace and every leading dot are removed and
            // the rest is lower-cased: " .JPG" gives "jpg" and so Pic. An empty extension, as
            // FileInfo gives for a file without one, matches no key and lands on Default.
            if (!Icons.TryGetValue((ext ?? "").Trim().TrimStart('.').ToLower(), out icon)) icon = FileIcons.Default;
            FileTypes type;
            // Psd joins Pic as Image, and Word, Excel, Ppt, Pdf and Text all count as Document;
            // Zip, Exe, Code and Default share the default branch and become Other.
            switch (icon)
            {
                case FileIcons.Pic:
                case FileIcons.Psd:
                    type = FileTypes.Image;
                    break;
                case FileIcons.Video:
                    type = FileTypes.Video;
                    break;
                case FileIcons.Audio:
                    type = FileTypes.Music;
                    break;
                case FileIcons.Word:
                case FileIcons.Excel:
                case FileIcons.Ppt:
                case FileIcons.Pdf:
                case FileIcons.Text:
                    type = FileTypes.Document;
                    break;
                default:
                    type = FileTypes.Other;
                    break;
            }
            // tid receives the enum's integer, and fileExt receives the icon's enum name, e.g.
            // "Pic" for ".jpg", not the extension itself.
            tid = (int)type;
            fileExt = icon.ToString();
        }
    }
}
