/*
 * Keeps a per-service SQLite database of tasks, users, per-task checkpoint choices and key/value
 * settings, with insert, update, delete and query methods over it. The constructor reads the
 * service address from the XML config, creating that config first when it is missing, and derives
 * the database path from the address. On the first construction in the process it creates the four
 * tables if the database file is absent. The address sits in a static field, so every instance
 * shares it and the last constructor to run sets the value that inserts and the task-list filter
 * use. Each method builds its SQL from the table and column constants, binds values as
 * SQLiteParameter objects and passes both to the SQLiteDBHelper instance; writes report success as
 * a positive affected-row count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using ValroZo.Models.CheckInHelperModels;
using ValroZo.Entity;

namespace ValroZo
{
    /// <summary>
    /// Each instance owns its own SQLiteDBHelper, but the service address and the init flag are
    /// static and shared by all instances.
    /// </summary>
    public class SQliteGlobalService
    {
        /// <summary>
        /// db服务
        /// </summary>
        private SQLiteDBHelper _db;
        /// <summary>
        /// db路径
        /// </summary>
        private string _dbPath;
        /// <summary>
        /// 配置路径
        /// </summary>
        private string _configPath;

        /// <summary>
        /// Config key that InitGlobalDataBase seeds with "0". Unlike the table and column names
        /// below, it is a writable static field rather than a const.
        /// </summary>
        public static string ModelType = "ModelType";
        /// <summary>
        /// 是否初始化数据
        /// </summary>
        private static bool _isInit = true;

        /// <summary>
        /// 表全局任务
        /// </summary>
        public const string GlobalTask = "GlobalTask";
        /// <summary>
        /// 表全局用户
        /// </summary>
        public const string GlobalUser = "GlobalUser";

        //任务字段
        public const string TaskId = "TaskId";
        public const string Password = "Password";
        public const string TsakName = "TsakName";
        public const string AddTime = "AddTime";
        public const string UpdateTime = "UpdateTime";
        /// <summary>
        /// The constant's name differs from its value: it names the Comments column, which holds
        /// the whole Event serialized as JSON.
        /// </summary>
        public const string Contents = "Comments";
        public const string ServiceAddress = "ServiceAddress";

        //用户定制化字段
        public const string UserPersonalized = "UserPersonalized";
        public const string CheckPointId = "CheckPointId";
        public const string Time = "Time";

        /// <summary>
        /// The order matters: the config file must exist before GetServiceConfig reads the address,
        /// the address must be set before the path is built, and the path must be set before the
        /// helper and InitGlobalDataBase use it.
        /// </summary>
        public SQliteGlobalService()
        {
            if (!System.IO.File.Exists(SQLiteDBHelper.ConfigPath))
            {
                SQLiteDBHelper.CreateXmlConfig();
            }
            _serviceAddress = SQLiteDBHelper.GetServiceConfig();
            // The file sits directly under .\DataBase, named after the filtered address with
            // "Global.sqlite" appended, so each service address gets its own database.
            _dbPath = @".\DataBase\" + SQLiteDBHelper.FilterInvalidFileName(_serviceAddress) + "Global.sqlite";
            _db = new SQLiteDBHelper(_dbPath);
            // The flag is read and cleared without a lock, and it is cleared only after
            // InitGlobalDataBase returns.
            if (_isInit)
            {
                InitGlobalDataBase();
                _isInit = false;
            }
        }

        /// <summary>
        /// 初始化全局数据库
        /// </summary>
        private void InitGlobalDataBase()
        {
            // Tables are created only when the file is missing. An existing file is used as it is,
            // with no check of its schema.
            if (!System.IO.File.Exists(_dbPath))
            {
                string directoryPath = @".\DataBase\" + SQLiteDBHelper.FilterInvalidFileName(_serviceAddress);
                if (!System.IO.Directory.Exists(directoryPath))
                {
                    System.IO.Directory.CreateDirectory(directoryPath);
                }
                SQLiteDBHelper.CreateDB(_dbPath);
                // TaskId is a plain integer key with no autoincrement, so the caller supplies it
                // through Event.Id.
                string sql = "CREATE TABLE GlobalTask(TaskId integer NOT NULL PRIMARY KEY,TsakName varchar(200),Password varchar(200),AddTime datetime,UpdateTime datetime,Comments varchar(5000),ServiceAddress varchar(200) )";
                _db.ExecuteNonQuery(sql, null);
                // GlobalUser's column names are lowercase literals rather than the constants
                // above. Because code is the primary key, QueryUser can match at most one row.
                sql = "CREATE TABLE GlobalUser(code varchar(50) NOT NULL PRIMARY KEY,role integer NOT NULL,pwd  varchar(50) ,taskid integer NOT NULL,pointid varchar(50))";
                _db.ExecuteNonQuery(sql, null);
                // TaskId is the primary key here, so each task has at most one personalization
                // row.
                sql = "CREATE TABLE UserPersonalized(TaskId integer NOT NULL PRIMARY KEY,CheckPointId  varchar(50),Time datetime)";
                _db.ExecuteNonQuery(sql, null);
                // ConfigKey carries no UNIQUE constraint; only the autoincrement ConfigId is
                // unique.
                sql = "CREATE TABLE ServiceConfig(ConfigId integer NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE,ConfigKey varchar(200),ConfigContent  varchar(200))";
                _db.ExecuteNonQuery(sql, null);
                // Seeds the ModelType setting once, when the tables are created. Later changes to
                // it go through UpdateConfig.
                InsertConfig(ModelType,"0");
            }
        }

        #region 配置字段

        public const string ServiceConfig = "ServiceConfig";
        public const string ConfigId = "ConfigId";
        public const string ConfigKey = "ConfigKey";
        public const string ConfigContent = "ConfigContent";

        #endregion

        #region 数据库操作方法

        /// <summary>
        /// 服务地址
        /// </summary>
        public static string _serviceAddress;

        /// <summary>
        /// 保存event
        /// </summary>
        /// <param name="event"></param>
        /// <returns></returns>
        public bool InsertGlobalTask(Event @event)
        {
            //插入数据
            StringBuilder sbSql = new StringBuilder();
            // Each parameter name matches a placeholder in the SQL, so the values bind by name
            // rather than by their position in this list.
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            //写入固定部分
            sbSql.AppendFormat(" insert into {0} ( ", GlobalTask);
            sbSql.AppendFormat("{0}, ", TaskId);
            sbSql.AppendFormat("{0}, ", TsakName);
            sbSql.AppendFormat("{0}, ", AddTime);
            sbSql.AppendFormat("{0}, ", Password);
            sbSql.AppendFormat("{0}, ", Contents);
            sbSql.AppendFormat("{0} ", ServiceAddress);
            sbSql.AppendFormat(" ) values ( ");
            sbSql.AppendFormat("{0}{1},", "@", TaskId);
            sbSql.AppendFormat("{0}{1},", "@", TsakName);
            sbSql.AppendFormat("{0}{1},", "@", AddTime);
            sbSql.AppendFormat("{0}{1},", "@", Password);
            sbSql.AppendFormat("{0}{1},", "@", Contents);
            sbSql.AppendFormat("{0}{1} )", "@", ServiceAddress);
            // The "yyyy-MM-dd HH:mm:ss" text sorts alphabetically in time order, which is what the
            // max(Time) lookup further down relies on for UserPersonalized.
            string currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            parameters.Add(new SQLiteParameter(TaskId, DbType.Int32));
            parameters.Add(new SQLiteParameter(TsakName, DbType.String));
            parameters.Add(new SQLiteParameter(AddTime, DbType.DateTime));
            parameters.Add(new SQLiteParameter(Password, DbType.String));
            parameters.Add(new SQLiteParameter(Contents, DbType.String));
            parameters.Add(new SQLiteParameter(ServiceAddress, DbType.String));
            parameters[0].Value = @event.Id;
            parameters[1].Value = @event.Title;
            parameters[2].Value = currentTime;
            parameters[3].Value = @event.Password;
            // The serialized event still contains its password. The Password column is written
            // separately as well, and QueryGlobalTaskByTaskId reads the password from the column.
            parameters[4].Value = JsonConvert.SerializeObject(@event);
            // Stamps the row with the current shared address so that QueryGlobalTasks lists it
            // while this address is active.
            parameters[5].Value = _serviceAddress;
            // TaskId is the primary key, so inserting an event whose Id is already stored breaks
            // the key constraint. Existing events go through UpdateGlobalTask instead.
            return _db.ExecuteNonQuery(sbSql.ToString(), parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 根据eventID删除event
        /// </summary>
        /// <param name="eventId"></param>
        /// <returns></returns>
        public bool DeleteGlobalTask(int eventId)
        {
            StringBuilder sbSql = new StringBuilder();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sbSql.AppendFormat(" delete from {0} ", GlobalTask);
            // Produces " where TaskId=@TaskId", which binds to the single parameter below.
            sbSql.AppendFormat(" where {0}={1}{0}", TaskId, "@");
            parameters.Add(new SQLiteParameter(TaskId, DbType.Int32));
            parameters[0].Value = eventId;
            // Returns false when no row has that id. Rows in UserPersonalized or GlobalUser that
            // hold the same task id are left in place.
            return _db.ExecuteNonQuery(sbSql.ToString(), parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 查找任务字典
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, string> QueryGlobalTasks()
        {
            Dictionary<int, string> targetDic = new Dictionary<int, string>();
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat("select {0},{1} from {2}", TaskId, TsakName, GlobalTask);
            // Only tasks stored under the current service address are listed, even though every
            // address writes to its own file.
            sbSql.AppendFormat(" where {0}={1}{0} ", ServiceAddress, "@");
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new SQLiteParameter(ServiceAddress, DbType.String));
            parameters[0].Value = _serviceAddress;
            using (SQLiteDataReader reader = _db.ExecuteReader(sbSql.ToString(), parameters.ToArray()))
            {
                // A null reader counts as no rows, so the caller gets an empty dictionary.
                if (reader == null) return targetDic;
                while (reader.Read())
                {
                    int taskId = Convert.ToInt32(reader[TaskId].ToString());
                    string taskName = reader[TsakName].ToString();
                    // TaskId is the primary key, so Add never sees the same key twice within one
                    // read.
                    targetDic.Add(taskId, taskName);
                }
            }
            return targetDic;
        }

        /// <summary>
        /// 根据taskId查找全局任务
        /// </summary>
        /// <param name="id"></param>
        /// <returns>event对象</returns>
        public Event QueryGlobalTaskByTaskId(int id)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat(" select * from {0}", GlobalTask);
            // The integer id is written straight into the SQL text. Unlike QueryGlobalTasks, there
            // is no ServiceAddress filter, so a row stored under any address is found.
            sbSql.AppendFormat(" where  {0}={1}", TaskId, id);
            using (SQLiteDataReader reader = _db.ExecuteReader(sbSql.ToString(), null))
            {
                if (reader != null)
                {
                    // The primary key allows at most one row, and the loop returns on the first
                    // one it reads.
                    while (reader.Read())
                    {
                        string content = reader[Contents].ToString();
                        Event @event = JsonConvert.DeserializeObject<Event>(content);
                        // The Password column overrides the value in the JSON, because
                        // UpdateGlobalTaskPassword changes only the column and leaves Comments as
                        // it was.
                        @event.Password = reader[Password].ToString();
                        return @event;
                    }
                }
            }
            // Reached when the reader is null or no task has the id.
            return null;
        }

        /// <summary>
        /// 更新全局任务
        /// </summary>
        /// <param name="event"></param>
        /// <returns></returns>
        public bool UpdateGlobalTask(Event @event)
        {
            StringBuilder sbSql = new StringBuilder();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            string currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            
            sbSql.AppendFormat(" update {0} set ", GlobalTask);
            sbSql.AppendFormat("{1}={0}{1},", "@", TsakName);
            sbSql.AppendFormat("{1}={0}{1},", "@", UpdateTime);
            // An empty or null password leaves the stored column as it was. For example, an Event
            // with Password "" yields SET TsakName, UpdateTime, Comments and four parameters,
            // while a non-empty password adds Password and a fifth parameter.
            if (!string.IsNullOrEmpty(@event.Password))
            {
                sbSql.AppendFormat("{1}={0}{1},", "@", Password);
            }
            sbSql.AppendFormat("{1}={0}{1} ", "@", Contents);
            sbSql.AppendFormat(" where {0}={1}{0}", TaskId, "@");
            parameters.Add(new SQLiteParameter(TaskId, DbType.Int32));
            parameters.Add(new SQLiteParameter(TsakName, DbType.String));
            parameters.Add(new SQLiteParameter(UpdateTime, DbType.DateTime));
            parameters.Add(new SQLiteParameter(Contents, DbType.String));
            // The parameter list mirrors the SET clause, so index 4 exists only when the password
            // clause was written.
            if (!string.IsNullOrEmpty(@event.Password))
            {
                parameters.Add(new SQLiteParameter(Password, DbType.String));
            }
            parameters[0].Value = @event.Id;
            parameters[1].Value = @event.Title;
            parameters[2].Value = currentTime;
            // Comments is always rewritten with the full JSON, including an empty password.
            // QueryGlobalTaskByTaskId then restores the password from the column.
            parameters[3].Value = JsonConvert.SerializeObject(@event);
            if (!string.IsNullOrEmpty(@event.Password))
            {
                parameters[4].Value = @event.Password;
            }
            // Returns false when no row has the event's Id; this method never inserts a missing
            // task.
            return _db.ExecuteNonQuery(sbSql.ToString(), parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 更新全局任务的Password
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool UpdateGlobalTaskPassword(int eventId, string password)
        {
            StringBuilder sbSql = new StringBuilder();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            string currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            sbSql.AppendFormat(" update {0} set ", GlobalTask);
            sbSql.AppendFormat("{1}={0}{1},", "@", UpdateTime);
            // Comments is not touched, so the JSON keeps the old password. Readers must take the
            // password from this column.
            sbSql.AppendFormat("{1}={0}{1} ", "@", Password);
            sbSql.AppendFormat(" where {0}={1}{0}", TaskId, "@");
            parameters.Add(new SQLiteParameter(TaskId, DbType.Int32));
            parameters.Add(new SQLiteParameter(Password, DbType.String));
            parameters.Add(new SQLiteParameter(UpdateTime, DbType.DateTime));
            parameters[0].Value = eventId;
            parameters[1].Value = password;
            parameters[2].Value = currentTime;
            // Returns false when eventId matches no row.
            return _db.ExecuteNonQuery(sbSql.ToString(), parameters.ToArray()) > 0;
        }

        //用户定制化 
        #region 添加用户定制化
        /// <summary>
        /// 添加用户定制化
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="checkPointId"></param>
        /// <returns></returns>
        public bool InsertUserPersonalized(int taskId, string checkPointId)
        {
            //插入数据
            StringBuilder sbSql = new StringBuilder();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            //写入固定部分
            sbSql.AppendFormat(" insert into {0} ( ", UserPersonalized);
            // This does not check whether a row already exists. A second insert for the same
            // TaskId breaks the primary key, so existing rows go through UpdateUserPersonalized.
            sbSql.AppendFormat("{0}, ", TaskId);
            sbSql.AppendFormat("{0}, ", CheckPointId);
            sbSql.AppendFormat("{0} ", Time);
            sbSql.AppendFormat(" ) values ( ");
            sbSql.AppendFormat("{0}{1},", "@", TaskId);
            sbSql.AppendFormat("{0}{1},", "@", CheckPointId);
            sbSql.AppendFormat("{0}{1} )", "@", Time);
            string currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            parameters.Add(new SQLiteParameter(TaskId, DbType.Int32));
            parameters.Add(new SQLiteParameter(CheckPointId, DbType.String));
            parameters.Add(new SQLiteParameter(Time, DbType.DateTime));
            parameters[0].Value = taskId;
            parameters[1].Value = checkPointId;
            // Time is stored as the same sortable text, so this new row becomes the latest one for
            // QueryUserPersonalizedByTime unless another write lands in the same second.
            parameters[2].Value = currentTime;
            return _db.ExecuteNonQuery(sbSql.ToString(), parameters.ToArray()) > 0;
        } 
        #endregion

        #region 根据任务ID查询用户定制化
        /// <summary>
        /// 查询用户定制化
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        public Models.UserPersonalized QueryUserPersonalizedByTaskId(int taskId)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat(" select * from {0} ", UserPersonalized);
            sbSql.AppendFormat("where {0}={1}{0}", TaskId, "@");
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new SQLiteParameter(TaskId, DbType.Int32));
            parameters[0].Value = taskId;
            using (SQLiteDataReader reader = _db.ExecuteReader(sbSql.ToString(), parameters.ToArray()))
            {
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        // Only TaskId and CheckPointId are copied; the Time column is not read
                        // into the model.
                        Models.UserPersonalized userPersonalized = new Models.UserPersonalized();
                        userPersonalized.TaskId = Convert.ToInt32(reader[TaskId].ToString());
                        userPersonalized.CheckPointId = reader[CheckPointId].ToString();
                        return userPersonalized;
                    }
                }
            }
            // Null means the task has no personalization row, or the reader was null.
            return null;
        } 
        #endregion

        #region 根据最近时间查询用户定制化
        /// <summary>
        /// 查询用户定制化
        /// </summary>
        /// <returns></returns>
        public Models.UserPersonalized QueryUserPersonalizedByTime()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat(" select * from {0} a ", UserPersonalized);
            // Picks the rows whose Time equals the largest Time. For rows at 10:00:05 and
            // 10:00:09, it returns the 10:00:09 row. On an empty table max() is NULL, no row
            // matches, and the method returns null.
            sbSql.AppendFormat(" where {0}=( select max({0}) from {1} b )", Time, UserPersonalized, TaskId);
            using (SQLiteDataReader reader = _db.ExecuteReader(sbSql.ToString(), null))
            {
                if (reader != null)
                {
                    // Several rows can share the largest Time when they were written in the same
                    // second; only the first one the reader yields is returned.
                    while (reader.Read())
                    {
                        Models.UserPersonalized userPersonalized = new Models.UserPersonalized();
                        userPersonalized.TaskId = Convert.ToInt32(reader[TaskId].ToString());
                        userPersonalized.CheckPointId = reader[CheckPointId].ToString();
                        return userPersonalized;
                    }
                }
            }
            return null;
        } 
        #endregion

        /// <summary>
        /// 更新用户定制化
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="checkPointId"></param>
        /// <returns></returns>
        public bool UpdateUserPersonalized(int taskId, string checkPointId)
        {
            StringBuilder sbSql = new StringBuilder();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            string currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            sbSql.AppendFormat(" update {0} set ", UserPersonalized);
            // Sets both the checkpoint and the timestamp, so the task also becomes the most recent
            // for QueryUserPersonalizedByTime.
            sbSql.AppendFormat("{1}={0}{1},", "@", CheckPointId);
            sbSql.AppendFormat("{1}={0}{1} ", "@", Time);
            sbSql.AppendFormat(" where {0}={1}{0}", TaskId, "@");
            parameters.Add(new SQLiteParameter(TaskId, DbType.Int32));
            parameters.Add(new SQLiteParameter(CheckPointId, DbType.String));
            parameters.Add(new SQLiteParameter(Time, DbType.DateTime));
            parameters[0].Value = taskId;
            parameters[1].Value = checkPointId;
            parameters[2].Value = currentTime;
            // Returns false when the task has no row; nothing is inserted in that case.
            return _db.ExecuteNonQuery(sbSql.ToString(), parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 更新用户定制化的时间
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        public bool UpdateUserPersonalizedTime(int taskId)
        {
            StringBuilder sbSql = new StringBuilder();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            string currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            sbSql.AppendFormat(" update {0} set ", UserPersonalized);
            // Touching only Time makes this task the one QueryUserPersonalizedByTime returns, while
            // its checkpoint stays the same.
            sbSql.AppendFormat("{1}={0}{1} ", "@", Time);
            sbSql.AppendFormat(" where {0}={1}{0}", TaskId, "@");
            parameters.Add(new SQLiteParameter(TaskId, DbType.Int32));
            parameters.Add(new SQLiteParameter(Time, DbType.DateTime));
            parameters[0].Value = taskId;
            parameters[1].Value = currentTime;
            // Returns false when no row exists for taskId.
            return _db.ExecuteNonQuery(sbSql.ToString(), parameters.ToArray()) > 0;
        }

        #region 更新配置
        /// <summary>
        /// 插入配置
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool InsertConfig(string key, string value)
        {
            //插入数据
            StringBuilder sbSql = new StringBuilder();
            // No check for an existing key is made, so a repeated insert adds a second row with
            // the same ConfigKey.
            sbSql.AppendFormat(" insert into {0} (", ServiceConfig);
            sbSql.AppendFormat(" {0}, ", ConfigKey);
            sbSql.AppendFormat(" {0} ) ", ConfigContent);
            sbSql.AppendFormat(" values (");
            sbSql.AppendFormat(" {0}{1}, ", "@", ConfigKey);
            sbSql.AppendFormat(" {0}{1} ) ", "@", ConfigContent);
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new SQLiteParameter(ConfigKey, DbType.String));
            parameters.Add(new SQLiteParameter(ConfigContent, DbType.String));
            //写入实际部分
            parameters[0].Value = key;
            parameters[1].Value = value;
            // ConfigId is filled by SQLite's autoincrement, so only the key and the content are
            // bound.
            return _db.ExecuteNonQuery(sbSql.ToString(), parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 更新配置
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool UpdateConfig(string key, string value)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat(" update {0} set ", ServiceConfig);
            sbSql.AppendFormat(" {0}={1}{0} ", ConfigContent, "@");
            // Every row with this key is changed. The method returns false when the key has no
            // row, and it does not insert one.
            sbSql.AppendFormat(" where {0}={1}{0} ", ConfigKey, "@");
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new SQLiteParameter(ConfigKey, DbType.String));
            parameters.Add(new SQLiteParameter(ConfigContent, DbType.String));
            //写入实际部分
            parameters[0].Value = key;
            parameters[1].Value = value;
            return _db.ExecuteNonQuery(sbSql.ToString(), parameters.ToArray()) > 0;
        }

        /// <summary>
        /// Reads every ServiceConfig row into a key-to-content dictionary.
        /// </summary>
        public Dictionary<string, string> QueryAllConfig()
        {
            Dictionary<string, string> targetDic = new Dictionary<string, string>();
            StringBuilder sbSql = new StringBuilder();
            //写入实际部分
            sbSql.AppendFormat(" select * from {0}", ServiceConfig);
            //读取
            //开启链接
            using (SQLiteDataReader reader = _db.ExecuteReader(sbSql.ToString(), null))
            {
                // A null reader gives an empty dictionary rather than an exception from this
                // method.
                if (reader == null)
                {
                    return targetDic;
                }
                while (reader.Read())
                {
                    string key = reader[ConfigKey].ToString();
                    string value = reader[ConfigContent].ToString();
                    // Dictionary.Add throws if two rows share a ConfigKey, so each key has to be
                    // inserted once and afterwards changed only through UpdateConfig.
                    targetDic.Add(key, value);
                }
            }
            return targetDic;
        } 
        #endregion

        #region 全局用户操作

        /// <summary>
        /// 查询该用户是否存在
        /// </summary>
        /// <param name="code">工号</param>
        /// <returns>用户</returns>
        public LoginModel QueryUser(string code) 
        {
            LoginModel loginModel = null;
            // Matches on the primary key, so at most one user row comes back.
            string sqlInfo = "select * from GlobalUser where code=@code";
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new SQLiteParameter("code", DbType.String));
            parameters[0].Value = code;
            //读取
            using (SQLiteDataReader reader = _db.ExecuteReader(sqlInfo, parameters.ToArray()))
            {
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        loginModel = new LoginModel();
                        // Code is taken from the argument rather than read from the row.
                        loginModel.Code = code;
                        // A NULL pwd or pointid comes back as DBNull, whose ToString gives an
                        // empty string, so these fields are never null here.
                        loginModel.Pwd = reader["pwd"].ToString();
                        // role and taskid are NOT NULL columns, so their text always holds a value
                        // for Convert.ToInt32.
                        loginModel.Role = Convert.ToInt32(reader["role"].ToString());
                        loginModel.TaskId = Convert.ToInt32(reader["taskid"].ToString());
                        loginModel.PointId = reader["pointid"].ToString();
                        return loginModel;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 插入用户
        /// </summary>
        /// <param name="code"></param>
        /// <param name="role"></param>
        /// <param name="taskid"></param>
        /// <param name="pointid"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public bool InsertUser(string code,int role,int taskid,string pointid,string pwd)
        {
            // code is the primary key, so inserting an existing code breaks the constraint.
            // Password changes go through UpdateUser, and task or point changes through
            // UpdateUserTaskIdAndPointId.
            string sqlInfo = "insert into GlobalUser (code,role,taskid,pointid,pwd) VALUES (@code,@role,@taskid,@pointid,@pwd)";
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new SQLiteParameter("code", DbType.String));
            parameters.Add(new SQLiteParameter("role", DbType.Int32));
            parameters.Add(new SQLiteParameter("taskid", DbType.Int32));
            parameters.Add(new SQLiteParameter("pointid", DbType.String));
            parameters.Add(new SQLiteParameter("pwd", DbType.String));
            parameters[0].Value = code;
            parameters[1].Value = role;
            parameters[2].Value = taskid;
            parameters[3].Value = pointid;
            parameters[4].Value = pwd;
            return _db.ExecuteNonQuery(sqlInfo, parameters.ToArray()) >0;
        }

        /// <summary>
        /// 修改用户密码
        /// </summary>
        /// <param name="code"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public bool UpdateUser(string code,string pwd)
        {
            // Changes only the password; it returns false when no user has this code.
            string sqlInfo = "update GlobalUser set  pwd=@pwd where code=@code";
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new SQLiteParameter("pwd", DbType.String));
            parameters.Add(new SQLiteParameter("code", DbType.String));
            //写入实际部分
            parameters[0].Value = pwd;
            parameters[1].Value = code;
            return _db.ExecuteNonQuery(sqlInfo, parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 根据用户code更新该用户的pointId和taskId
        /// </summary>
        /// <param name="code"></param>
        /// <param name="pointId"></param>
        /// <param name="taskId"></param>
        /// <returns></returns>
        public bool UpdateUserTaskIdAndPointId(string code, string pointId,int taskId)
        { 
            // SQLite matches column names without regard to case, so pointId here refers to the
            // pointid column created by InitGlobalDataBase. The method returns false when the code
            // matches no user.
            string sqlInfo = "update GlobalUser set  pointId=@pointId ,taskid=@taskid  where code=@code";
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new SQLiteParameter("pointId", DbType.String));
            parameters.Add(new SQLiteParameter("taskid", DbType.Int32));
            parameters.Add(new SQLiteParameter("code", DbType.String));
            //写入实际部分
            parameters[0].Value = pointId;
            parameters[1].Value = taskId;
            parameters[2].Value = code;
            return _db.ExecuteNonQuery(sqlInfo, parameters.ToArray()) > 0;
        }

        #endregion

        #endregion
    }
}
