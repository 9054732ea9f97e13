/*
 * Checks QQData.Init importing an old Asset table. The test writes WeltaRa.mdb as a SQLite file
 * into the program folder, listing four paths in SmallIco, then runs Init twice. Only files that
 * exist and have an extension are expected to come in, and only once. Because it changes the
 * working directory and writes into the program folder, the finally block restores the directory
 * and removes what it made.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using WeltaRa.Model;
using WeltaRa.Service;
using WeltaRa.Util;
using Xunit;

namespace WeltaRa.Tests
{
    public class QQDataTests : DbTest
    {
        [Fact]
        public void The_old_database_is_imported_once()
        {
            var programDir = AppDomain.CurrentDomain.BaseDirectory;
            var workingDir = Directory.GetCurrentDirectory();
            var files = Directory.CreateTempSubdirectory().FullName;
            var mdb = Path.Combine(programDir, "WeltaRa.mdb");
            var marker = Path.Combine(programDir, "初始化数据");
            try
            {
                // Init runs with the program folder as the working directory.
                Directory.SetCurrentDirectory(programDir);
                var jpg = Path.Combine(files, "a.jpg");
                var mp4 = Path.Combine(files, "b.mp4");
                var noExt = Path.Combine(files, "readme");
                File.WriteAllText(jpg, "jpg");
                File.WriteAllText(mp4, "video");
                File.WriteAllText(noExt, "text");
                using (var connection = new SqliteConnection("Data Source=" + mdb))
                {
                    connection.Open();
                    var command = connection.CreateCommand();
                    // Four rows: two real files, one path that does not exist and one file without
                    // an extension; parameters carry the paths as they are.
                    command.CommandText = "CREATE TABLE Asset (Id INTEGER PRIMARY KEY, SmallIco TEXT); INSERT INTO Asset (SmallIco) VALUES ($a), ($b), ($c), ($d);";
                    command.Parameters.AddWithValue("$a", jpg);
                    command.Parameters.AddWithValue("$b", mp4);
                    command.Parameters.AddWithValue("$c", Path.Combine(files, "missing.png"));
                    command.Parameters.AddWithValue("$d", noExt);
                    command.ExecuteNonQuery();
                }

                QQData.Init();
                var items = new AssetService().List(new SearchModel()).OrderBy(m => m.Path).ToList();
                // missing.png and the extensionless readme are expected to be skipped; sorting by
                // Path puts a.jpg before b.mp4.
                Assert.Equal(new[] { jpg, mp4 }, items.Select(m => m.Path));
                Assert.Equal(new int?[] { (int)FileTypes.Image, (int)FileTypes.Video }, items.Select(m => m.Tid));
                Assert.Equal(new[] { ".jpg", ".mp4" }, items.Select(m => m.Ext));
                // Sizes are the byte lengths of the text written: "jpg" is 3 and "video" is 5.
                Assert.Equal(new long?[] { 3, 5 }, items.Select(m => m.Size));
                Assert.All(items, m => Assert.True(m.IsEnabled));
                // The first import leaves the marker file in the program folder.
                Assert.True(File.Exists(marker));

                QQData.Init();
                // A second Init adds nothing, so the count stays at two.
                Assert.Equal(2, new AssetService().List(new SearchModel()).Count);
            }
            finally
            {
                // The working directory is put back before the files in the program folder and the
                // temp folder are deleted.
                Directory.SetCurrentDirectory(workingDir);
                File.Delete(marker);
                File.Delete(mdb);
                Directory.Delete(files, true);
            }
        }
    }
}
