/*
 * Copies asset records from a password-protected Access database file into the asset store through
 * AssetService.Add, at most once. Only the small-icon path column is read, and each file's
 * extension, type id and size come from the file on disk. A marker file written after the loop
 * makes later calls return at once. If the database file is absent, nothing is imported and no
 * marker is written. Any exception is logged and not rethrown, so a failure partway leaves earlier
 * rows added but no marker, and the next call starts the import again.
 */
using System;
using System.Collections.Generic;
using WeltaRa.Util;
using System.IO;
using WeltaRa.Entity;
using SqlSugar;
using WeltaRa.Model;
using Nelibur.ObjectMapper;

namespace WeltaRa.Service
{
    public class QQData
    {
        public static void Init()
        {
            string sqlFile = "";
            try
            {
                // The marker is checked first so a finished import skips opening the database
                // entirely.
                if (File.Exists("初始化数据"))
                {
                    return;
                }
                sqlFile = "WeltaRa.mdb";
                if (!File.Exists(sqlFile))
                {
                    return;
                }
                string dbPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sqlFile);
                SqlSugarClient sqlSugarClient = new SqlSugarClient(new ConnectionConfig
                {
                    ConnectionString = string.Format("Data Source={0};Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=True;Jet OLEDB:Database Password=love;user id=;password=;", dbPath),
                    DbType = DbType.Access,
                    IsAutoCloseConnection = true
                });
                // The column is aliased to Path so it lands in the Asset property of that name.
                // Other Asset fields stay at their defaults, which is why AddTime is filled in
                // below.
                string sql = "Select [SmallIco] as Path From  [Asset]";
                List<Asset> assets = sqlSugarClient.Ado.SqlQuery<Asset>(sql);
                if (assets == null || assets.Count == 0) return;
                int tid = 0;
                string fileExt = null;
                AssetService svc = new AssetService();
                var assetModels = TinyMapper.Map<List<AssetModel>>(assets);
                foreach (var item in assetModels)
                {
                    // Rows whose file no longer exists on disk are skipped, not imported.
                    if (!File.Exists(item.Path)) continue;
                    // Lowercasing makes the extension match case-insensitively, e.g. "Pic.PNG"
                    // gives ".png".
                    string ext = Path.GetExtension(item.Path).ToLower();
                    if (string.IsNullOrWhiteSpace(ext)) continue;
                    FileExts.Parse(ext, ref tid, ref fileExt);
                    if (!item.AddTime.HasValue)
                        item.AddTime = DateTime.Now;
                    item.Cid = 0;
                    item.Tid = tid;
                    item.Ext = ext;
                    item.Hash = "";
                    // Size is read from the file itself, which exists because of the check above.
                    item.Size = new FileInfo(item.Path).Length;
                    item.EditTime = item.AddTime;
                    item.IsEnabled = true;
                    item.IsDeleted = false;
                    svc.Add(item);

                }
                // Dispose closes the handle File.Create returns, leaving an empty marker file.
                File.Create("初始化数据").Dispose();
            }
            catch (Exception ex)
            {
                LogHelper.GetLogger("Model.QQData").Error(ex);
            }
        }
    }
}
