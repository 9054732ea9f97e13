/*
 * Launches a separate updater program and checks downloaded update packages. Start collects the
 * entry program's title, exe name, folder and version, and Open copies the updater and its archive
 * libraries into an "update" subfolder, then runs that copy with the collected values.
 * GetArguments encodes those values as Base64 command-line arguments, and GetConfig(string[])
 * decodes them on the updater side. GetConfig(url) downloads an XML manifest and saves it. Verify
 * accepts a package only if its size and a two-stage MD5 match the manifest.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml;
using System.Xml.Linq;

namespace Updater
{
    public class Helper
    {
        /// <summary>
        /// Lazily created shared instance. The null check has no locking.
        /// </summary>
        private static Helper _instance;

        /// <summary>
        /// Cached result of CallExeName. It is filled on the first read and reused afterwards.
        /// </summary>
        private string _callExeName;

        public static Helper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Helper();
                }

                return _instance;
            }
        }

        public string CallExeName
        {
            get
            {
                if (string.IsNullOrEmpty(this._callExeName))
                {
                    // Takes the text after the last directory separator of the entry assembly
                    // path. For example, "C:\App\Main.exe" gives "Main.exe".
                    this._callExeName = Assembly.GetEntryAssembly().Location.Substring(Assembly.GetEntryAssembly().Location.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                }

                return this._callExeName;
            }
        }
		public string FileTitle
        {
            get
            {
                // Reads the FileDescription resource of the entry assembly on each call. Nothing
                // is cached.
                return FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).FileDescription;
            }
        }
        public Version CurVersion
        {
            get
            {
                // Throws if the file version text cannot be parsed as a Version.
                return new Version(FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).FileVersion);
            }
        }

        public string CurrentDirectory
        {
            get
            {
                // Always ends with a backslash, so callers can append a file or folder name
                // directly.
                return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\";
            }
        }

        public static readonly string UPDATE_CONFIG = "config.xml";
        public static readonly string UPDATE_FILE = "filedata.zip";


        /// <summary>
        /// Passes the url on to the updater and returns true only for an automatic, non-manual call
        /// whose update folder already holds a verified package. Manual calls always return false.
        /// Any failure while launching, such as a copy error thrown by Open, also returns false.
        /// </summary>
        public static bool Start(string url, bool manual = false)
        {
            try
            {
                var isReady = false;
                // A manual start skips the readiness check, so the updater is told the package is
                // not ready.
                if (!manual)
                {
                    isReady = IsReady();
                }

                var info = GetConfig();
                info.Url = url;
                info.IsSilent = !manual;
                info.IsReady = isReady;
                Open(info);
                return !manual && isReady;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Looks for "update\config.xml" and "update\filedata.zip" under the program folder. It
        /// parses the saved manifest as UTF-16 text and verifies the archive against it. A missing
        /// file, a parse error or a failed check all give false.
        /// </summary>
        private static bool IsReady()
        {
            try
            {
                var filename = Path.Combine(Instance.CurrentDirectory, "update", UPDATE_CONFIG);
                var path = Path.Combine(Instance.CurrentDirectory, "update", UPDATE_FILE);
                if (!File.Exists(filename) || !File.Exists(path))
                {
                    return false;
                }

                var str = File.ReadAllText(filename, Encoding.Unicode);
                var xml = XDocument.Load(XmlReader.Create(new StringReader(str)));
                var info = GetConfig(xml);
                return Verify(info, path);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns false on a null config, a blank or missing path, a size mismatch or any
        /// exception.
        /// </summary>
        public static bool Verify(Config2 config, string path)
        {
            try
            {
                if (config == null || string.IsNullOrWhiteSpace(path))
                {
                    return false;
                }

                if (!File.Exists(path))
                {
                    return false;
                }

                var file = new FileInfo(path);
                // Size is compared as text. The byte count must match the manifest string exactly,
                // so "1024" matches but " 1024" or "1,024" does not.
                if (string.Compare($"{file.Length}", config.Size) != 0)
                {
                    return false;
                }

                var md5 = Md5Helper.FileHash(path);
                // Hashes the manifest fields joined in a fixed order, with the Version values as
                // their string form. The field order must match the one used to produce the
                // manifest's MD5 value.
                var md51 = Md5Helper.Parse(config.Title + config.Version + config.MinVersion + config.FileName + config.Size + config.Date + config.Description, 32);
                // The expected MD5 is the hash of the file hash followed by the field hash.
                // Changing either the archive or any listed field breaks the match.
                var md52 = Md5Helper.Parse(md5 + md51, 32);
                if (string.Compare(config.MD5, md52) != 0)
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Stops every running process named "Updater" before copying, so the copies below can
        /// overwrite its files. It then starts the copy inside the update folder, not the one
        /// beside the program.
        /// </summary>
        private static void Open(Config info)
        {
            var currentDirectory = Instance.CurrentDirectory;
            var updateDirectory = currentDirectory + "update\\";
            var updaterExe = "Updater.exe";
            var path = Path.Combine(currentDirectory, updaterExe);
            var path2 = Path.Combine(updateDirectory, updaterExe);
            var processesByName = Process.GetProcessesByName(updaterExe.Replace(".exe", ""));
            if (processesByName != null && processesByName.Length > 0)
            {
                foreach (var process in processesByName)
                {
                    process.Kill();
                    process.WaitForExit();
                }
            }

            if (!Directory.Exists(updateDirectory))
            {
                Directory.CreateDirectory(updateDirectory);
            }

            // The updater and its 7-Zip libraries are copied into the update folder. The first
            // copy that fails aborts the launch with an IOException.
            var list = new List<string> { "Updater.exe", "SevenZipSharp.dll", "7z_x64.dll", "7z.dll" };
            foreach (var text in list)
            {
                if (!FileMove(Path.Combine(currentDirectory, text), updateDirectory + text))
                {
                    throw new IOException("复制更新程序失败：" + text);
                }
            }

            var startInfo = new ProcessStartInfo(path2)
            {
                Domain = updateDirectory,
                UseShellExecute = true,
                WorkingDirectory = updateDirectory,
                Arguments = GetArguments(info)
            };
            Process.Start(startInfo);
        }

        /// <summary>
        /// Copies rather than moves. A missing source counts as success, so absent libraries do not
        /// stop the launch. An existing target is overwritten only when its last write time differs
        /// from the source.
        /// </summary>
        private static bool FileMove(string file1, string file2)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(file1) || string.IsNullOrWhiteSpace(file2))
                {
                    return false;
                }

                if (!File.Exists(file1))
                {
                    return true;
                }

                if (File.Exists(file2))
                {
                    var fileInfo = new FileInfo(file1);
                    var fileInfo2 = new FileInfo(file2);
                    if (fileInfo.LastWriteTime != fileInfo2.LastWriteTime)
                    {
                        File.Copy(file1, file2, true);
                    }
                }
                else
                {
                    File.Copy(file1, file2, true);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Base64 of the trimmed UTF-8 text, so spaces and quotes cannot split the argument list. A
        /// blank value is written as a pair of quotes so its position is still filled.
        /// </summary>
        private static string SetValue(string arg)
        {
            if (string.IsNullOrWhiteSpace(arg))
            {
                return "\"\"";
            }

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(arg.Trim()));
        }
        /// <summary>
        /// A blank argument decodes to an empty string. Text that is not valid Base64 throws, which
        /// the callers catch.
        /// </summary>
        private static string GetValue(string arg)
        {
            if (string.IsNullOrWhiteSpace(arg))
            {
                return "";
            }

            return Encoding.UTF8.GetString(Convert.FromBase64String(arg));
        }

        /// <summary>
        /// Argument order is fixed: the word "update", then title, name, version, install folder,
        /// url, silent flag and ready flag. GetConfig(string[]) reads them back by these same
        /// indexes 1 to 7.
        /// </summary>
        public static string GetArguments(Config info)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("update" + " ");
            stringBuilder.Append(SetValue(info.Title) + " ");
            stringBuilder.Append(SetValue(info.Name) + " ");
            stringBuilder.Append(SetValue(info.Version.ToString()) + " ");
            stringBuilder.Append(SetValue(info.InstallDir) + " ");
            stringBuilder.Append(SetValue(info.Url) + " ");
            stringBuilder.Append(SetValue(info.IsSilent.ToString() ?? "") + " ");
            stringBuilder.Append(SetValue(info.IsReady.ToString() ?? "") + " ");
            
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Needs at least eight arguments because index 0 holds the "update" word. Fewer arguments,
        /// or any decoding error, give null.
        /// </summary>
        public static Config GetConfig(string[] args)
        {
            try
            {
                if (args == null || args.Length < 8)
                {
                    return null;
                }

                var result = new Config
                {
                    Title = GetValue(args[1]),
                    Name = GetValue(args[2]),
                    Version = GetVersion(GetValue(args[3])),
                    InstallDir = GetValue(args[4]),
                    Url = GetValue(args[5]),
                };
                // A flag that fails to parse leaves the value false.
                bool.TryParse(GetValue(args[6]), out var isSilent);

                bool.TryParse(GetValue(args[7]), out var isReady);

                result.IsSilent = isSilent;
                result.IsReady = isReady;
                return result;
            }
            catch
            {
                return null;
            }
        }

        public static Config GetConfig()
        {
            var conf = new Config();
            conf.Title = Instance.FileTitle;
            conf.Name = Instance.CallExeName; ;
            conf.InstallDir = Instance.CurrentDirectory;
            conf.Version = Instance.CurVersion;
            return conf;

        }
        /// <summary>
        /// Downloads the manifest and, if it parses, replaces any config.xml in the base directory
        /// with the raw text written as UTF-8. Blank input, download errors and parse errors give
        /// null.
        /// </summary>
        public static Config2 GetConfig(string url)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(url))
                {
                    return null;
                }

                string xmlStr;
                using (var web = new System.Net.WebClient())
                {
                    xmlStr = web.DownloadString(url);
                }
                var data = XDocument.Load(XmlReader.Create(new StringReader(xmlStr)));
                var result = GetConfig(data);
                if (result != null)
                {
                    // The package address is the manifest address up to its last slash plus
                    // FileName. For example, "a/b/config.xml" with FileName "filedata.zip" gives
                    // "a/b/filedata.zip".
                    result.Url = url.Substring(0, url.LastIndexOf("/") + 1) + result.FileName;
                    var xmlPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, UPDATE_CONFIG);
                    if (File.Exists(xmlPath))
                    {
                        File.Delete(xmlPath);
                    }

                    File.WriteAllText(xmlPath, xmlStr, Encoding.UTF8);
                }

                return result;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Every child element of the "Update" root must exist. A missing one throws, and the catch
        /// turns that into null.
        /// </summary>
        private static Config2 GetConfig(XDocument xml)
        {
            try
            {
                if (xml == null)
                {
                    return null;
                }

                var info = new Config2();
                var update = xml.Element("Update");
                info.Title = update.Element("Title").Value;
                info.Version = GetVersion(update.Element("Version").Value);
                info.MinVersion = GetVersion(update.Element("MinVersion").Value);
                info.FileName = update.Element("FileName").Value;
                info.Size = update.Element("Size").Value;
                info.Date = update.Element("Date").Value;
                info.Description = update.Element("Description").Value;
                var md5 = update.Element("MD5").Value;
                info.MD5 = md5;
                return info;
            }
            catch
            {
                return null;
            }
        }

        private static Version GetVersion(string code)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(code) && Regex.IsMatch(code, @"^\d+\.\d+\.\d+\.\d+$"))
                {
                    return new Version(code.Trim());
                }

                return new Version("0.0.0.0");
            }
            catch
            {
                return new Version("0.0.0.0");
            }
        }
    }
}
