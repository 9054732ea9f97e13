using System;
using System.IO;
using WeltaRa.Service;
using Xunit;

namespace WeltaRa.Tests
{
    // AppDbContext's connection string is one static, so the database tests share a collection
    // and never run in parallel.
    [CollectionDefinition("db", DisableParallelization = true)]
    public class DbCollection
    {
    }

    /// <summary>
    /// Each test gets a fresh temporary SQLite file, set up as the program does.
    /// </summary>
    [Collection("db")]
    public abstract class DbTest : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");

        protected DbTest()
        {
            AppDbContext.DB_CONNECTION_STRING = "Data Source=" + _file;
            AppDbContext.Init();
            BindConfig.Init();
        }

        public void Dispose()
        {
            File.Delete(_file);
        }
    }
}
