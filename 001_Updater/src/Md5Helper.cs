/*
 * Computes lowercase hex MD5 digests of strings, files and streams. The path overload opens the
 * file read-only and delegates to the stream overload.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Updater
{
    public class Md5Helper : object
    {
        /// <summary>
        /// Hashes the string's bytes in the system default encoding, so results depend on the
        /// machine's code page. Null or empty input gives an empty string. Any code other than 32
        /// returns the middle 16 hex digits, positions 8 through 23 of the 32.
        /// </summary>
        public static string Parse(string str, int code = 32)
        {
            if (string.IsNullOrEmpty(str)) return "";
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(Encoding.Default.GetBytes(str));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; ++i)
            {
                sb.Append(hash[i].ToString("x2"));
            }
            if (code == 32)
            {
                return sb.ToString();
            }
            else return sb.ToString().Substring(8, 16);
        }

        public static string FileHash(string pash)
        {
            try
            {
                // A blank path or missing file returns null instead of throwing. Other failures
                // are rethrown with only the message kept.
                if (string.IsNullOrWhiteSpace(pash) || !File.Exists(pash)) return null;
                FileStream fileStream = new FileStream(pash, FileMode.Open, FileAccess.Read, FileShare.Read);
                string result = FileHash(fileStream);
                fileStream.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
            }
        }

        /// <summary>
        /// Reads the stream from its current position to the end. Each of the 16 hash bytes becomes
        /// two lowercase hex digits, 32 characters in all.
        /// </summary>
        public static string FileHash(Stream inputStream)
        {
            try
            {
                System.Security.Cryptography.MD5 md5 = new MD5CryptoServiceProvider();
                byte[] hash = md5.ComputeHash(inputStream);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; ++i)
                {
                    sb.Append(hash[i].ToString("x2"));
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("FileHash() fail,error:" + ex.Message);
            }
        }

    }
}
