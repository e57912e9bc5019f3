/*
 * Wraps SQLite access and the XML file that holds the server address. An instance keeps only a
 * connection string. Each query method opens its own connection, runs one command built by
 * CreateCommand and disposes it, except ExecuteReader, whose connection lives until the returned
 * reader is closed. Static helpers create the database file and its folder, clean file names, and
 * write or read the config file: CreateXmlConfig writes the default address that GetServiceConfig
 * later reads back.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ValroZo
{
    /// <summary>
    /// SQLite 访问帮助类，以及保存服务器地址的 XML 配置（用户改它来选择服务器）
    /// </summary>
    public class SQLiteDBHelper
    {
        /// <summary>
        /// 配置文件不存在时写入的服务器地址
        /// </summary>
        public const string DefaultServiceAddress = "http://checkin-server.example";
        /// <summary>
        /// A relative path, so it resolves against the process's current directory.
        /// </summary>
        public const string ConfigPath = "ServiceConfig.xml";

        private readonly string _connectionString;

        public SQLiteDBHelper(string dbPath)
        {
            // Only the path is stored; no connection is opened until a query method runs.
            _connectionString = "Data Source=" + LocalPath(dbPath);
        }

        /// <summary>
        /// SQLite 不经过 Mono 的路径映射，所以 \ 换成本系统的分隔符
        /// </summary>
        private static string LocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        public static void CreateDB(string dbPath)
        {
            string path = LocalPath(dbPath);
            string directory = Path.GetDirectoryName(path);
            // A bare file name has an empty directory part, and CreateDirectory throws on an empty
            // string, so a folder is created only when the path names one.
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            // Opening a connection to a missing file makes SQLite create an empty database there;
            // the connection is closed straight away.
            using (var connection = new SQLiteConnection("Data Source=" + path))
                connection.Open();
        }

        /// <summary>
        /// 去掉 Windows 文件名不允许的字符，各系统得到同一个文件名
        /// </summary>
        public static string FilterInvalidFileName(string name)
        {
            const string invalid = "<>:\"/\\|?*";
            // Null becomes an empty string, and control characters and the listed reserved
            // characters are dropped, so "a:b?.db" becomes "ab.db".
            return new string((name ?? "").Where(c => c >= ' ' && invalid.IndexOf(c) < 0).ToArray());
        }

        public static void CreateXmlConfig()
        {
            // Overwrites any existing config file with a one-element document holding the default
            // address.
            new XDocument(new XElement("ServiceConfig", new XElement("ServiceAddress", DefaultServiceAddress))).Save(ConfigPath);
        }

        public static string GetServiceConfig()
        {
            // A missing file yields null rather than an exception; a present but malformed file
            // still throws from XDocument.Load.
            if (!File.Exists(ConfigPath))
                return null;
            XElement address = XDocument.Load(ConfigPath).Root.Element("ServiceAddress");
            // A missing ServiceAddress element also yields null, and trimming keeps stray
            // whitespace in the file out of the address.
            return address == null ? null : address.Value.Trim();
        }

        private SQLiteCommand CreateCommand(SQLiteConnection connection, string sql, SQLiteParameter[] parameters)
        {
            SQLiteCommand command = new SQLiteCommand(sql, connection);
            // Null means the SQL takes no parameters.
            if (parameters != null)
                command.Parameters.AddRange(parameters);
            return command;
        }

        public int ExecuteNonQuery(string sql, SQLiteParameter[] parameters)
        {
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (SQLiteCommand command = CreateCommand(connection, sql, parameters))
                    return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 所有参数组在一个事务里执行，返回影响的总行数
        /// </summary>
        public int ExecuteBatchNonQuery(string sql, List<SQLiteParameter[]> parametersList)
        {
            int rows = 0;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    // Every parameter set runs the same SQL on one connection; if any execution
                    // throws, Commit is never reached and disposing the transaction rolls back the
                    // earlier rows.
                    foreach (SQLiteParameter[] parameters in parametersList)
                    {
                        using (SQLiteCommand command = CreateCommand(connection, sql, parameters))
                        {
                            command.Transaction = transaction;
                            // Sums the per-set counts, so three sets that each update 2 rows
                            // return 6.
                            rows += command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
            return rows;
        }

        /// <summary>
        /// 读取器关闭时连接随之关闭
        /// </summary>
        public SQLiteDataReader ExecuteReader(string sql, SQLiteParameter[] parameters)
        {
            // Not wrapped in using, because the connection must stay open while the caller reads;
            // CommandBehavior.CloseConnection closes it when the reader is closed or disposed.
            var connection = new SQLiteConnection(_connectionString);
            connection.Open();
            return CreateCommand(connection, sql, parameters).ExecuteReader(CommandBehavior.CloseConnection);
        }

        public object ExecuteScalarExtend(string sql, SQLiteParameter[] parameters)
        {
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (SQLiteCommand command = CreateCommand(connection, sql, parameters))
                    return command.ExecuteScalar();
            }
        }
    }
}
