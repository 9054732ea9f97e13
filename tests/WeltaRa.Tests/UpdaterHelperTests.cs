/*
 * Checks the updater's Helper in three ways. A Config must survive GetArguments, a split on
 * spaces, and GetConfig. An update.xml read from a file: URL must fill a Config and be kept under
 * UPDATE_CONFIG in the program folder. Verify must compare the size and a two-level MD5 against
 * that xml. Each test gets its own temp folder, which Dispose deletes.
 */
using System;
using System.IO;
using Updater;
using Xunit;

namespace WeltaRa.Tests
{
    public class UpdaterHelperTests : IDisposable
    {
        private readonly string _dir = Directory.CreateTempSubdirectory().FullName;

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void Arguments_give_back_every_field()
        {
            // InstallDir holds a space, so the round trip through Split(' ') only passes if
            // GetArguments leaves no bare space inside a value.
            var info = new Config
            {
                Title = "文件助手", Name = "WeltaRa.exe", Version = new Version("1.2.3.4"),
                InstallDir = @"C:\Program Files\WeltaRa\", Url = "http://localhost/update.xml", IsSilent = true, IsReady = true,
            };
            var config = Helper.GetConfig(Helper.GetArguments(info).Split(' '));
            Assert.Equal(info.Title, config.Title);
            Assert.Equal(info.Name, config.Name);
            Assert.Equal(info.Version, config.Version);
            Assert.Equal(info.InstallDir, config.InstallDir);
            Assert.Equal(info.Url, config.Url);
            Assert.True(config.IsSilent);
            Assert.True(config.IsReady);
            // Seven items beginning with "update" are expected to give null.
            Assert.Null(Helper.GetConfig(new[] { "update", "a", "b", "c", "d", "e", "f" }));
        }

        // Writes update.xml for the package, its MD5 formed as Helper.Verify checks it, and
        // returns its file: URL.
        private string WriteUpdate(string package, string description, string size = null)
        {
            var title = "WeltaRa";
            var fileName = "filedata.zip";
            // By default the size is the package's real length: "package" is 7 bytes.
            size = size ?? new FileInfo(package).Length.ToString();
            var date = "2026-12-01";
            // md51 hashes the field values joined in xml order (title, version, min version, file
            // name, size, date, description); md5 then hashes the package's file hash followed by
            // md51, in the 32-character form the test later checks.
            var md51 = Md5Helper.Parse(title + "2.0.0.1" + "1.0.0.0" + fileName + size + date + description, 32);
            var md5 = Md5Helper.Parse(Md5Helper.FileHash(package) + md51, 32);
            var xml = Path.Combine(_dir, "update.xml");
            File.WriteAllText(xml, $"<Update><Title>{title}</Title><Version>2.0.0.1</Version><MinVersion>1.0.0.0</MinVersion>"
                + $"<FileName>{fileName}</FileName><Size>{size}</Size><Date>{date}</Date><Description>{description}</Description><MD5>{md5}</MD5></Update>");
            // A file: URL lets GetConfig load the xml without a server.
            return new Uri(xml).AbsoluteUri;
        }

        [Fact]
        public void An_update_xml_fills_every_field_and_is_kept_as_config_xml()
        {
            var package = Path.Combine(_dir, "filedata.zip");
            File.WriteAllText(package, "package");
            var url = WriteUpdate(package, "新版本");
            // GetConfig keeps a copy of the xml in the program folder, so finally deletes it.
            var configXml = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Helper.UPDATE_CONFIG);
            try
            {
                var config = Helper.GetConfig(url);
                Assert.Equal("WeltaRa", config.Title);
                Assert.Equal(new Version("2.0.0.1"), config.Version);
                Assert.Equal(new Version("1.0.0.0"), config.MinVersion);
                Assert.Equal("filedata.zip", config.FileName);
                Assert.Equal("7", config.Size);
                Assert.Equal("2026-12-01", config.Date);
                Assert.Equal("新版本", config.Description);
                Assert.Equal(32, config.MD5.Length);
                // The package URL is expected to be the xml's URL with the file name in place of
                // update.xml.
                Assert.Equal(new Uri(package).AbsoluteUri, config.Url);
                Assert.Contains("<Title>WeltaRa</Title>", File.ReadAllText(configXml));
                // An empty URL is expected to give null.
                Assert.Null(Helper.GetConfig(""));
            }
            finally
            {
                File.Delete(configXml);
            }
        }

        [Fact]
        public void Verify_checks_size_and_md5_against_the_xml()
        {
            var package = Path.Combine(_dir, "filedata.zip");
            File.WriteAllText(package, "package");
            var configXml = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Helper.UPDATE_CONFIG);
            try
            {
                var config = Helper.GetConfig(WriteUpdate(package, "新版本"));
                Assert.True(Helper.Verify(config, package));
                // Changing Description after loading changes md51's input, so Verify fails
                // although the file is the same.
                config.Description = "改过的";
                Assert.False(Helper.Verify(config, package));
                // Here the xml says "8" and its MD5 is built consistently with that, so only the
                // mismatch with the real 7 bytes can fail it.
                Assert.False(Helper.Verify(Helper.GetConfig(WriteUpdate(package, "新版本", "8")), package));
            }
            finally
            {
                File.Delete(configXml);
            }
        }
    }
}
