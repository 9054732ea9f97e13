using System;
using System.IO;

namespace WeltaRa.Util
{
    /// <summary>
    /// 日志: appends to error.log in the program's folder.
    /// </summary>
    public class LogHelper
    {
        private readonly string _name;

        private LogHelper(string name)
        {
            _name = name;
        }

        public static LogHelper GetLogger(string name)
        {
            return new LogHelper(name);
        }

        /// <summary>
        /// 记录异常: time, logger name and the exception.
        /// </summary>
        public void Error(Exception ex)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "error.log");
            File.AppendAllText(path, string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}{3}", DateTime.Now, _name, ex, Environment.NewLine));
        }
    }
}
