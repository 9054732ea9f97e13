/*
 * Sets up the SQLite store used by the services. Init builds a client with attribute-based keys
 * and creates tables for Asset, User and Advert. GetInstance hands out a fresh client on each
 * call, using the same connection string by default.
 */
using System;
using WeltaRa.Entity;
using SqlSugar;

namespace WeltaRa.Service
{
    public class AppDbContext
    {
        /// <summary>
        /// Default connection string, used by Init and by GetInstance whenever its argument is
        /// null, empty or whitespace.
        /// </summary>
        public static string DB_CONNECTION_STRING = "Data Source=WeltaRa.db";

        /// <summary>
        /// 初始化数据库
        /// </summary>
        public static void Init()
        {
            //实例化对象
            var db = new SqlSugarClient(
                new ConnectionConfig()
                {
                    //读取配置路径
                    ConnectionString = DB_CONNECTION_STRING,
                    DbType = DbType.Sqlite,
                    IsAutoCloseConnection = true,
                    InitKeyType = InitKeyType.Attribute
                });
            //初始化实体数据库表
            db.CodeFirst.InitTables(new Type[] {
                typeof(Asset),
                typeof(User),
                typeof(Advert),
            });
        }
        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static SqlSugarClient GetInstance(string connection = null)
        {
            if (string.IsNullOrWhiteSpace(connection)) {
                connection = DB_CONNECTION_STRING;
            }
            //实例化对象
            var db = new SqlSugarClient(
                new ConnectionConfig()
                {
                    //读取配置路径
                    ConnectionString = connection,
                    DbType = DbType.Sqlite,
                    IsAutoCloseConnection = true
                });
            // Opens the connection before returning if it is still closed, so the caller gets a
            // client whose connection is open.
            if (db.Ado.Connection.State == System.Data.ConnectionState.Closed) {
                db.Ado.Open();
            }
            return db;
        }

    }
}
