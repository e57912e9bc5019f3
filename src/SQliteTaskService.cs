/*
 * Stores attendees, check-in records, checkpoint bindings, checkpoint-to-template scopes and
 * picture URLs for one task in a local SQLite file, so check-ins can be looked up and recorded on
 * the device. Constructing the service picks the file for the task, creates all five tables when
 * the file is new, and adds the ticket columns to an older UserData table. Attendees, bindings and
 * scopes are loaded in bulk through one parameterised statement run once per item, and each of
 * these three tables has a method that empties it. Each check-in appends a CheckData row that is
 * not yet uploaded. QueryAllNeedUploadCheckInRecord reads the pending rows and UpdateCheckInRecord
 * later flags those same rows by CheckDataId. SQL text is built from the public name constants,
 * except a few statements that spell table or column names out.
 */
using ValroZo.pmClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Data;
using ValroZo.Models.CheckInHelperModels;
using ValroZo.Models;
using Newtonsoft.Json;
using System.IO;
using Topic = ValroZo.Models.Topic;

namespace ValroZo
{
    public class SQliteTaskService
    {
        /// <summary>
        /// Helper bound to _dbPath in the constructor and used by every query; all reads and writes
        /// go through it.
        /// </summary>
        SQLiteDBHelper _db;
        /// <summary>
        /// Relative path of this task's database file, so it resolves against the process working
        /// directory.
        /// </summary>
        String _dbPath;
        /// <summary>
        /// Task whose file this instance works on; it is fixed at construction and is only used to
        /// build the file name.
        /// </summary>
        public readonly int TaskId;

        /// <summary>
        /// Table and column names for the attendee table; the constants are spliced into SQL text,
        /// so renaming one renames the column in new databases but not in files that already exist.
        /// </summary>
        public const string TaskUserData = "UserData";
        public const string Id = "Id";
        public const string TicketId = "TicketId";
        public const string TicketTitle = "TicketTitle";
        public const string Name = "Name";
        public const string Datas = "Datas";
        public const string Source = "Source";

        /// <summary>
        /// Names for the check-in record table; CheckCode and Tel are reused from the attendee
        /// names because both tables share those columns, and the join in QueryAllCheckInRecord
        /// relies on that.
        /// </summary>
        public const string TaskCheckData = "CheckData";
        public const string CheckDataId = "CheckDataId";
        public const string CheckCode = "CheckCode";
        public const string Tel = "Tel";
        public const string CheckPointId = "CheckPointId";
        public const string Direction = "Direction";
        public const string IsUpload = "IsUpload";
        public const string CreateTime = "CreateTime";

        /// <summary>
        /// Lower-case names for the binding table; the CREATE statement in InitTaskDataBase writes
        /// attendeeid, checkpointid and tmplid as literal text, so changing these values also needs
        /// that statement changed.
        /// </summary>
        public const string CheckPointBind = "CheckPointBind";
        public const string code = "code";
        public const string attendeeId = "attendeeid";
        public const string checkPointId = "checkpointid";
        public const string tmplId = "tmplid";

        /// <summary>
        /// Names for the scope table; the table name is also written out literally in the CREATE,
        /// delete and select statements for it.
        /// </summary>
        public const string CheckPointScope = "CheckPointScope";
        public const string checkPointCode = "checkPointCode";
        public const string tmplCode = "tmplCode";
        public const string tmplName = "tmplName";

        public const string PictureTable = "Picture";
        /// <summary>
        /// Same text as Id, but kept separate so the Picture table's column can change without
        /// touching UserData.
        /// </summary>
        public const string PictureId = "Id";
        public const string PictureUrl = "Url";

        public SQliteTaskService(int taskId)
        {
            // The server configuration is part of the file name, so different servers get separate
            // databases for the same task id.
            string serverCode = SQLiteDBHelper.GetServiceConfig();
            // For example, task 42 gives ".\DataBase\" + the filtered server code +
            // "Task_42.sqlite"; FilterInvalidFileName runs first because the server code becomes
            // part of a path.
            _dbPath = ".\\DataBase\\" + SQLiteDBHelper.FilterInvalidFileName(serverCode) + "Task_" + taskId + ".sqlite";
            TaskId = taskId;
            _db = new SQLiteDBHelper(_dbPath);
            // Runs last because it needs _dbPath and _db set; once the constructor returns, the
            // tables exist for a new file.
            InitTaskDataBase();
        }

        /// <summary>
        /// Creates the schema only when the file is missing, then runs the column check every time,
        /// so an existing file with the older UserData layout is upgraded on open.
        /// </summary>
        private void InitTaskDataBase()
        {
            if (!File.Exists(_dbPath))
            {
                // The file check happens before this call, so the tables below are created only
                // for a file that did not exist yet; an existing file is never recreated.
                SQLiteDBHelper.CreateDB(_dbPath);
                // Id is the primary key, so inserting an attendee whose Id is already stored
                // violates the constraint; CheckCode has no unique constraint.
                string creatUserSql = "CREATE TABLE " + TaskUserData + "(" + Id + " varchar(50)" +
                    " NOT NULL PRIMARY KEY," + CheckCode + " varchar(20)," + TicketId + " varchar(50)," + TicketTitle + " varchar(500), " +
                     Tel + " varchar(11)," + Name + " varchar(50)," + Datas + " varchar(5000)," + Source + " integer default(0))";
                _db.ExecuteNonQuery(creatUserSql, null);
                // CheckDataId is an autoincrement key; it is the Id that getCheckinRecordObj
                // returns and that UpdateCheckInRecord matches on.
                string creatRecordsSql = "CREATE TABLE " + TaskCheckData + "(" + CheckDataId + " integer NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE," +
                    CheckCode + " varchar(20)," + Tel + " varchar(11)," + CheckPointId + "  varchar(50)," +
                    Direction + " varchar(10)," + IsUpload + " bool, " + CreateTime + " datetime)";
                _db.ExecuteNonQuery(creatRecordsSql, null);

                // The autoincrement key is the only unique column, so the same attendee,
                // checkpoint and template can be bound more than once; tmplid is NOT NULL, so a
                // binding without a template is rejected.
                creatRecordsSql = "create table " + CheckPointBind + " (" +
                    "        " + code + " integer PRIMARY KEY autoincrement," +
                    "attendeeid  varchar(32)  " +
                    ",      checkpointid  varchar(32)   " +
                    ",   tmplid varchar(32)  not null     )";

                _db.ExecuteNonQuery(creatRecordsSql, null);

                // The primary key is the pair of checkpoint and template, so the same pair cannot
                // be stored twice, while one checkpoint can have many templates.
                creatRecordsSql = "create table CheckPointScope( " +
                     checkPointCode + " varchar(32) ," +
                     "    " + tmplCode + " varchar(32)," +
                     "           " + tmplName + " varchar(120)," +
                     "             primary   key (" +
                     checkPointCode + "," + tmplCode + "))";

                _db.ExecuteNonQuery(creatRecordsSql, null);

                // Picture ids are the primary key, so InsertPicture fails for an id already
                // present and UpdatePicture is the way to change its URL.
                creatRecordsSql = "CREATE TABLE " + PictureTable + "(" + PictureId + " varchar(300)" +
                    " NOT NULL PRIMARY KEY, " + PictureUrl + " varchar(200) )";
                _db.ExecuteNonQuery(creatRecordsSql, null);
            }


            // Looks for the UserData CREATE text containing TicketId; SQLite LIKE ignores ASCII
            // case, and a new file always matches because its CREATE already has the column.
            string querySql = "select * from sqlite_master where name='UserData' and sql like '%TicketId%'";
            using (SQLiteDataReader rdr = _db.ExecuteReader(querySql, null))
            {
                // The check looks only for TicketId, so the two ticket columns are added together
                // as a pair.
                if (!rdr.HasRows)
                {
                    //判断订单字段是否已添加
                    string updateSql = "alter table UserData add column " + TicketId + " varchar(50)";
                    _db.ExecuteNonQuery(updateSql, null);

                    updateSql = "alter table UserData add column " + TicketTitle + " varchar(500)";
                    _db.ExecuteNonQuery(updateSql, null);
                }
            }
        }

        /// <summary>
        /// Builds one insert with named placeholders, then one parameter set per attendee, and
        /// hands the statement and all sets to the batch helper.
        /// </summary>
        public Boolean InsertUsers(AttendeeObj[] attendeeObjs)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(" insert into {0} ( ", TaskUserData);
            sql.AppendFormat("{0}, ", Id);
            sql.AppendFormat("{0}, ", CheckCode);
            sql.AppendFormat("{0}, ", TicketId);
            sql.AppendFormat("{0}, ", TicketTitle);
            sql.AppendFormat("{0}, ", Tel);
            sql.AppendFormat("{0}, ", Name);
            sql.AppendFormat("{0}, ", Datas);
            sql.AppendFormat("{0} ", Source);
            sql.AppendFormat(" ) values ( ");
            sql.AppendFormat("{0}{1},", "@", Id);
            sql.AppendFormat("{0}{1},", "@", CheckCode);
            sql.AppendFormat("{0}{1},", "@", TicketId);
            sql.AppendFormat("{0}{1},", "@", TicketTitle);
            sql.AppendFormat("{0}{1},", "@", Tel);
            sql.AppendFormat("{0}{1},", "@", Name);
            sql.AppendFormat("{0}{1},", "@", Datas);
            sql.AppendFormat("{0}{1})", "@", Source);

            List<SQLiteParameter[]> paramsList = new List<SQLiteParameter[]>();

            foreach (AttendeeObj attendeeObj in attendeeObjs)
            {
                List<SQLiteParameter> prms = new List<SQLiteParameter>();
                // A fresh parameter array is made for each attendee because each set is kept in
                // paramsList until the batch runs.
                prms.Add(new SQLiteParameter(Id, DbType.String));
                prms.Add(new SQLiteParameter(CheckCode, DbType.String));
                prms.Add(new SQLiteParameter(TicketId, DbType.String));
                prms.Add(new SQLiteParameter(TicketTitle, DbType.String));
                prms.Add(new SQLiteParameter(Tel, DbType.String));
                prms.Add(new SQLiteParameter(Name, DbType.String));
                prms.Add(new SQLiteParameter(Datas, DbType.String));
                prms.Add(new SQLiteParameter(Source, DbType.String));

                prms[0].Value = attendeeObj.Id;
                prms[1].Value = attendeeObj.CheckCode;
                prms[2].Value = attendeeObj.TicketId;
                prms[3].Value = attendeeObj.TicketTitle;
                prms[4].Value = attendeeObj.Tel;
                prms[5].Value = attendeeObj.Name;
                // The Datas dictionary is stored as JSON text; QueryAttendeeObj searches that text
                // with a LIKE pattern, and the readers turn it back into a dictionary.
                prms[6].Value = JsonConvert.SerializeObject(attendeeObj.Datas);
                prms[7].Value = attendeeObj.Source;
                paramsList.Add(prms.ToArray());
            }

            // With an empty array no parameter sets are passed; the result is true only when the
            // helper reports a count above zero.
            return _db.ExecuteBatchNonQuery(sql.ToString(), paramsList) > 0;
        }

        /// <summary>
        /// Returns every attendee whose check code or name equals the input, whose phone matches
        /// it, or, when the event has an ID-card question, whose answer to that question equals it;
        /// one code can therefore return several attendees.
        /// </summary>
        public List<AttendeeObj> QueryAttendeeObj(string code)
        {
            List<AttendeeObj> list = new List<AttendeeObj>();
            StringBuilder sql = new StringBuilder();
            List<Models.NewTopic> topics = PmSys.CurrentEvent.Topics;
            var id = "";
            // Only the first single blank-filling topic of ID-card type is used; with none, the
            // Datas clause and its parameter are both left out.
            foreach (var topic in topics)
            {
                if (topic.Type == Topic.NewTopicType.SingleBlankFilling && topic.TopicBody.BlankFillingType == Topic.BlankFillingType.IdCard)
                {
                    id = topic.Id;
                    break;
                }
            }
            sql.AppendFormat(" select * from {0} ", TaskUserData);
            sql.AppendFormat(" where {0}={1}{0}", CheckCode, "@");
            // COLLATE NOCASE makes the name match ignore ASCII case, unlike the check-code match
            // on the line before.
            sql.AppendFormat(" or ({0}={1}{0} COLLATE NOCASE) ", Name, "@");
            sql.AppendFormat(" or {0} like {1}{0}", Tel, "@");
            if (!string.IsNullOrEmpty(id))
            {
                sql.AppendFormat(" or {0} like {1}{0}", Datas, "@");
            }

            List<SQLiteParameter> prms = new List<SQLiteParameter>();
            prms.Add(new SQLiteParameter(CheckCode, DbType.String));
            prms.Add(new SQLiteParameter(Name, DbType.String));
            prms.Add(new SQLiteParameter(Tel, DbType.String));

            prms[0].Value = code;
            prms[1].Value = code;
            // A four-character code becomes a suffix pattern, so "5678" matches a stored phone
            // "13800005678"; any other length is used as a LIKE pattern with no wildcard added,
            // and a % or _ inside the code acts as a wildcard.
            prms[2].Value = code.Length == 4 ? '%' + code : code;
            if (!string.IsNullOrEmpty(id))
            {
                // Added only on the same branch that appended the Datas clause, so the placeholder
                // and parameter counts stay in step, and index 3 is the parameter just added.
                prms.Add(new SQLiteParameter(Datas, DbType.String));
                // For topic id "t7" and code "110101" the pattern is %"t7":"110101"%, which
                // matches the default compact JSON that InsertUsers writes for that dictionary
                // entry.
                prms[3].Value = new StringBuilder().Append("%\"")
                                                   .Append(id).Append("\":\"")
                                                   .Append(code).Append("\"%").ToString();
            }

            using (SQLiteDataReader rdr = _db.ExecuteReader(sql.ToString(), prms.ToArray()))
            {
                if (rdr != null)
                {
                    while (rdr.Read())
                    {
                        AttendeeObj obj = new AttendeeObj();
                        obj.Id = rdr["Id"].ToString();
                        obj.CheckCode = rdr[CheckCode].ToString();
                        obj.TicketId = rdr[TicketId].ToString();
                        obj.TicketTitle = rdr[TicketTitle].ToString();
                        obj.Tel = rdr[Tel].ToString();
                        obj.Name = rdr[Name].ToString();
                        // JSON text "null", which SerializeObject writes for a null dictionary,
                        // reads back as a null Datas.
                        obj.Datas = JsonConvert.DeserializeObject(rdr[Datas].ToString(), typeof(Dictionary<String, String>)) as Dictionary<String, String>;
                        obj.Source = Convert.ToInt32(rdr[Source]);
                        list.Add(obj);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Same code and phone matching as QueryAttendeeObj but with no name or ID-card match, and
        /// only for attendees bound to pointId in CheckPointBind.
        /// </summary>
        public List<AttendeeObj> QueryAttendeeObjByFilter(string code, string pointId)
        {
            List<AttendeeObj> list = new List<AttendeeObj>();
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(" select * from {0} as TA", TaskUserData);
            // The join yields one row per binding, so an attendee bound to the same checkpoint
            // under two templates is returned twice.
            sql.AppendFormat("  inner join {0} as TB", CheckPointBind);
            sql.AppendFormat(" on TA.{0}=TB.{1} and TB.{2}={3}{2}", "Id", attendeeId,
                             checkPointId, "@");
            sql.AppendFormat(" and (TA.{0}={1}{0}", CheckCode, "@");
            sql.AppendFormat(" or {0} like {1}{0})", Tel, "@");

            List<SQLiteParameter> prms = new List<SQLiteParameter>();
            prms.Add(new SQLiteParameter(CheckCode, DbType.String));
            prms.Add(new SQLiteParameter(Tel, DbType.String));
            // Parameters are bound by name, so their order here need not follow the placeholder
            // order in the SQL.
            prms.Add(new SQLiteParameter(checkPointId, DbType.String));

            prms[0].Value = code;
            prms[1].Value = code.Length == 4 ? '%' + code : code;
            prms[2].Value = pointId;

            using (SQLiteDataReader rdr = _db.ExecuteReader(sql.ToString(), prms.ToArray()))
            {
                if (rdr != null)
                {
                    while (rdr.Read())
                    {
                        AttendeeObj obj = new AttendeeObj();
                        // CheckPointBind has no column named like any UserData column, so the name
                        // lookups in this loop read the attendee's own fields.
                        obj.Id = rdr["Id"].ToString();
                        obj.CheckCode = rdr[CheckCode].ToString();
                        obj.TicketId = rdr[TicketId].ToString();
                        obj.TicketTitle = rdr[TicketTitle].ToString();
                        obj.Tel = rdr[Tel].ToString();
                        obj.Name = rdr[Name].ToString();
                        obj.Datas = JsonConvert.DeserializeObject(rdr[Datas].ToString(), typeof(Dictionary<String, String>)) as Dictionary<String, String>;
                        obj.Source = Convert.ToInt32(rdr[Source]);
                        list.Add(obj);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// 按二维码查询本地签到人员
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public AttendeeObj QueryLocalAttendeeObj(String code)
        {
            // Created before the query runs, so when nothing matches the caller gets an object
            // with default field values, never null.
            AttendeeObj obj = new AttendeeObj();
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(" select * from {0} ", TaskUserData);
            sql.AppendFormat(" where {0}={1}{0}", CheckCode, "@");

            List<SQLiteParameter> prms = new List<SQLiteParameter>();
            prms.Add(new SQLiteParameter(CheckCode, DbType.String));

            prms[0].Value = code;

            using (SQLiteDataReader rdr = _db.ExecuteReader(sql.ToString(), prms.ToArray()))
            {
                if (rdr != null)
                {
                    // Each row overwrites the same object, so when several attendees share a check
                    // code the last row read is returned.
                    while (rdr.Read())
                    {
                        obj.Id = rdr["Id"].ToString();
                        obj.CheckCode = rdr[CheckCode].ToString();
                        obj.TicketId = rdr[TicketId].ToString();
                        obj.TicketTitle = rdr[TicketTitle].ToString();
                        obj.Tel = rdr[Tel].ToString();
                        obj.Name = rdr[Name].ToString();
                        obj.Datas = JsonConvert.DeserializeObject(rdr[Datas].ToString(), typeof(Dictionary<String, String>)) as Dictionary<String, String>;
                        obj.Source = Convert.ToInt32(rdr[Source]);
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Reads the whole attendee table with no filter or order and maps each row the same way as
        /// the other attendee queries.
        /// </summary>
        public List<AttendeeObj> QueryAllAttendeeObj()
        {
            List<AttendeeObj> list = new List<AttendeeObj>();
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(" select * from {0} ", TaskUserData);

            using (SQLiteDataReader rdr = _db.ExecuteReader(sql.ToString(), null))
            {
                if (rdr != null)
                {
                    while (rdr.Read())
                    {
                        AttendeeObj obj = new AttendeeObj();
                        obj.Id = rdr["Id"].ToString();
                        obj.CheckCode = rdr[CheckCode].ToString();
                        obj.TicketId = rdr[TicketId].ToString();
                        obj.TicketTitle = rdr[TicketTitle].ToString();
                        obj.Tel = rdr[Tel].ToString();
                        obj.Name = rdr[Name].ToString();
                        obj.Datas = JsonConvert.DeserializeObject(rdr[Datas].ToString(), typeof(Dictionary<String, String>)) as Dictionary<String, String>;
                        obj.Source = Convert.ToInt32(rdr[Source]);
                        list.Add(obj);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// 清空所有的本地签到人员信息
        /// </summary>
        /// <returns></returns>
        public Boolean DeleteUsers()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("delete  from {0}", TaskUserData);
            // The result is true only when the helper reports a count above zero, so emptying an
            // already empty table gives false.
            return _db.ExecuteNonQuery(sql.ToString(), null) > 0;
        }

        /// <summary>
        /// 签到记录数
        /// </summary>
        /// <returns></returns>
        public Int32 GetCount()
        {
            StringBuilder sql = new StringBuilder();
            // Counts distinct check codes in the record table, not rows: codes A, A and B give 2,
            // so repeat check-ins by one attendee count once.
            sql.AppendFormat(" select count(distinct {0}) num from {1} ", CheckCode, TaskCheckData);

            using (SQLiteDataReader rdr = _db.ExecuteReader(sql.ToString(), null))
            {
                if (rdr != null)
                {
                    // An aggregate query returns exactly one row, so the first read returns the
                    // count and the final 0 is reached only when the reader is null.
                    while (rdr.Read())
                    {
                        int count = Convert.ToInt32(rdr["num"].ToString());
                        return count;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// 所有签到记录
        /// </summary>
        /// <returns></returns>
        public List<CheckinRecordLocalObj> QueryAllCheckInRecord(string search = "")
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(" select c.*,u.{1} from {0} c", TaskCheckData, Name);
            sql.AppendFormat(" INNER JOIN {0} u ON (c.{1} = u.{1}) ", TaskUserData, CheckCode);
            if (!string.IsNullOrEmpty(search))
            {
                // The search terms go into the ON clause, which for an inner join filters rows the
                // same way a WHERE clause would.
                sql.AppendFormat(" and (u.{0} like {1}{0} ", Name, "@");
                sql.AppendFormat(" or c.{0} like {1}{0} ", Tel, "@");
                sql.AppendFormat(" or c.{0} like {1}{0} ) ", CheckCode, "@");
            }
            // CreateTime is written as "yyyy-MM-dd HH:mm:ss" text, so sorting it orders rows by
            // time.
            sql.AppendFormat(" order by c.{0} desc", CreateTime);

            List<SQLiteParameter> prms = new List<SQLiteParameter>();
            if (!string.IsNullOrEmpty(search))
            {
                prms.Add(new SQLiteParameter(Name, DbType.String));
                // Each field gets its own copy of the pattern, so "138" matches a name, phone or
                // check code containing 138 anywhere.
                prms[0].Value = "%" + search + "%";
                prms.Add(new SQLiteParameter(Tel, DbType.String));
                prms[1].Value = "%" + search + "%";
                prms.Add(new SQLiteParameter(CheckCode, DbType.String));
                prms[2].Value = "%" + search + "%";
            }

            // Passes an empty parameter list when there is no search, which the helper receives as
            // an empty array.
            return getCheckinRecordLocalObjs(sql.ToString(), prms);
        }

        /// <summary>
        /// 需要上传的签到记录
        /// </summary>
        /// <returns></returns>
        public List<CheckinRecordObj> QueryAllNeedUploadCheckInRecord()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(" select * from {0} ", TaskCheckData);
            sql.AppendFormat(" where {0}={1}{0}", IsUpload, "@");
            sql.AppendFormat(" order by {0} desc", CreateTime);

            List<SQLiteParameter> prms = new List<SQLiteParameter>();
            prms.Add(new SQLiteParameter(IsUpload, DbType.Boolean));

            // System.Data.SQLite stores a Boolean parameter as 0 or 1, the same values
            // UpdateCheckInRecord compares IsUpload against.
            prms[0].Value = false;

            return getCheckinRecordObj(sql.ToString(), prms);
        }

        /// <summary>
        /// 修改签到记录上传状态
        /// </summary>
        /// <returns></returns>
        public Boolean UpdateCheckInRecord(List<CheckinRecordObj> records)
        {
            // Only the rows returned by the earlier QueryAllNeedUploadCheckInRecord call, matched
            // by Id, are marked as uploaded; rows recorded since stay pending. Returns false when
            // nothing was pending.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(" update {0} set ", TaskCheckData);
            sql.AppendFormat(" {0}=1", IsUpload);
            sql.AppendFormat(" where {0}=0 and {1}=@{1}", IsUpload, CheckDataId);
            // Record ids are the text of CheckDataId; the column's integer affinity converts "15"
            // to 15 before comparing, so the match still works.
            List<SQLiteParameter[]> paramsList = records.Select(record => new[] { new SQLiteParameter(CheckDataId, record.Id) }).ToList();
            return _db.ExecuteBatchNonQuery(sql.ToString(), paramsList) > 0;
        }

        /// <summary>
        /// 插入签到记录
        /// </summary>
        /// <param name="checkCode"></param>
        /// <param name="tel"></param>
        /// <param name="checkPointId"></param>
        /// <param name="direction"></param>
        /// <param name="isUpload"></param>
        /// <returns></returns>
        public Boolean CheckIn(String checkCode, String tel, String checkPointId, Topic.CheckinDirection direction,
            Boolean isUpload = false)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(" insert into {0} ( ", TaskCheckData);
            sql.AppendFormat("{0}, ", CheckCode);
            sql.AppendFormat("{0}, ", Tel);
            sql.AppendFormat("{0}, ", CheckPointId);
            sql.AppendFormat("{0}, ", Direction);
            sql.AppendFormat("{0}, ", IsUpload);
            sql.AppendFormat("{0} ", CreateTime);
            sql.AppendFormat(" ) values ( ");
            sql.AppendFormat("{0}{1},", "@", CheckCode);
            sql.AppendFormat("{0}{1},", "@", Tel);
            sql.AppendFormat("{0}{1},", "@", CheckPointId);
            sql.AppendFormat("{0}{1},", "@", Direction);
            sql.AppendFormat("{0}{1},", "@", IsUpload);
            sql.AppendFormat("{0}{1} )", "@", CreateTime);

            // Local time is stored as text in a sortable format, which the newest-first ordering
            // in the record queries depends on.
            string createTimeStr = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            List<SQLiteParameter> prms = new List<SQLiteParameter>();
            prms.Add(new SQLiteParameter(CheckCode, DbType.String));
            prms.Add(new SQLiteParameter(Tel, DbType.String));
            prms.Add(new SQLiteParameter(CheckPointId, DbType.String));
            prms.Add(new SQLiteParameter(Direction, DbType.String));
            prms.Add(new SQLiteParameter(IsUpload, DbType.Boolean));
            prms.Add(new SQLiteParameter(CreateTime, DbType.DateTime));

            prms[0].Value = checkCode;
            prms[1].Value = tel;
            prms[2].Value = checkPointId;
            // The enum is stored by member name, and both record readers parse it back with
            // Enum.Parse, so renaming a member makes older rows fail to parse.
            prms[3].Value = direction.ToString();
            prms[4].Value = isUpload;
            prms[5].Value = createTimeStr;

            return _db.ExecuteNonQuery(sql.ToString(), prms.ToArray()) > 0;
        }

        /// <summary>
        /// Expects the query to supply a Name column, which only the join in QueryAllCheckInRecord
        /// provides; the record key is not read.
        /// </summary>
        private List<CheckinRecordLocalObj> getCheckinRecordLocalObjs(string sql, List<SQLiteParameter> parameters)
        {
            List<CheckinRecordLocalObj> list = new List<CheckinRecordLocalObj>();
            using (SQLiteDataReader rdr = _db.ExecuteReader(sql, parameters.ToArray()))
            {
                if (rdr != null)
                {
                    while (rdr.Read())
                    {
                        CheckinRecordLocalObj obj = new CheckinRecordLocalObj();
                        obj.CheckCode = rdr[CheckCode].ToString();
                        obj.Name = rdr[Name].ToString();
                        obj.Tel = rdr[Tel].ToString();
                        obj.CheckPointId = rdr[CheckPointId].ToString();
                        // Enum.Parse throws when the stored text is not a member name of
                        // CheckinDirection, which ends the whole read.
                        obj.Direction = (Topic.CheckinDirection)Enum.Parse(typeof(Topic.CheckinDirection), rdr[Direction].ToString());
                        obj.CreateTime = rdr[CreateTime].ToString();
                        list.Add(obj);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Works on plain CheckData rows and, unlike the local variant, keeps CheckDataId as Id so
        /// the records can be marked uploaded afterwards.
        /// </summary>
        private List<CheckinRecordObj> getCheckinRecordObj(string sql, List<SQLiteParameter> parameters)
        {
            List<CheckinRecordObj> list = new List<CheckinRecordObj>();
            using (SQLiteDataReader rdr = _db.ExecuteReader(sql, parameters.ToArray()))
            {
                if (rdr != null)
                {
                    while (rdr.Read())
                    {
                        CheckinRecordObj obj = new CheckinRecordObj();
                        obj.Id = rdr[CheckDataId].ToString();
                        obj.CheckCode = rdr[CheckCode].ToString();
                        obj.Tel = rdr[Tel].ToString();
                        obj.CheckPointId = rdr[CheckPointId].ToString();
                        obj.Direction = (Topic.CheckinDirection)Enum.Parse(typeof(Topic.CheckinDirection), rdr[Direction].ToString());
                        obj.CreateTime = rdr[CreateTime].ToString();
                        list.Add(obj);
                    }
                }
            }

            return list;
        }


        /// <summary>
        /// 是否是复签
        /// </summary>
        /// <param name="code"></param>
        /// <param name="checkPointId"></param>
        /// <returns></returns>
        public int IsReCheck(string code, string checkPointId)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendFormat("select count(*) from {0} where {1}={2}{1}  and  {3}={2}{3}", TaskCheckData, CheckCode, "@", CheckPointId);

            SQLiteParameter[] parameters ={
            
                new SQLiteParameter() {ParameterName= CheckCode, DbType = DbType.String, Value =code},
                new SQLiteParameter() {ParameterName= CheckPointId, DbType = DbType.String, Value =checkPointId}
            };

            // The scalar from count(*) is converted to int; the other count helpers convert to
            // long and compare with zero instead.
            return Convert.ToInt32(_db.ExecuteScalarExtend(sql.ToString(), parameters));
        }

        /// <summary>
        /// 添加签到绑定数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool InsertCheckPointBindData(List<CheckPointBindData> data)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(" insert into {0} ( ", CheckPointBind);
            sql.AppendFormat("{0}, ", attendeeId);
            sql.AppendFormat("{0}, ", checkPointId);
            sql.AppendFormat("{0}", tmplId);
            sql.AppendFormat(" ) values ( ");
            sql.AppendFormat("{0}{1},", "@", attendeeId);
            sql.AppendFormat("{0}{1},", "@", checkPointId);
            sql.AppendFormat("{0}{1})", "@", tmplId);


            List<SQLiteParameter[]> paramsList = new List<SQLiteParameter[]>();

            foreach (CheckPointBindData _data in data)
            {
                List<SQLiteParameter> prms = new List<SQLiteParameter>();
                prms.Add(new SQLiteParameter(attendeeId, DbType.String));
                prms.Add(new SQLiteParameter(checkPointId, DbType.String));
                prms.Add(new SQLiteParameter(tmplId, DbType.String));

                prms[0].Value = _data.AttendeeId;
                prms[1].Value = _data.CheckPointId;
                prms[2].Value = _data.TmplId;
                paramsList.Add(prms.ToArray());
            }

            return _db.ExecuteBatchNonQuery(sql.ToString(), paramsList) > 0;
        }

        /// <summary>
        /// Reads every binding in table order with no filter; unlike most readers here, it does not
        /// check the reader for null.
        /// </summary>
        public List<CheckPointBindData> QueryCheckPointBindData()
        {
            string sql = "select * from CheckPointBind";

            List<CheckPointBindData> list = new List<CheckPointBindData>();
            using (SQLiteDataReader rdr = _db.ExecuteReader(sql, null))
            {
                while (rdr.Read())
                {
                    list.Add(new CheckPointBindData()
                    {
                        AttendeeId = rdr[attendeeId].ToString(),
                        CheckPointId = rdr[checkPointId].ToString(),
                        TmplId = rdr[tmplId].ToString()
                    });
                }
            }

            return list;
        }

        /// <summary>
        /// Empties the binding table, so QueryAttendeeObjByFilter finds no one until bindings are
        /// inserted again.
        /// </summary>
        public bool RemoveAllForCheckPointBind()
        {
            string sql = "delete from CheckPointBind";

            return _db.ExecuteNonQuery(sql, null) > 0;
        }

        /// <summary>
        /// Returns true when at least one binding row links userId to pointId, whatever template it
        /// carries.
        /// </summary>
        public bool TryCheckHasAttendee(string userId, string pointId)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("select count(*) from {0} where {1}={2}{1} and {3}={2}{3}", CheckPointBind, attendeeId, "@", checkPointId);
            SQLiteParameter[] parameters ={
            
                new SQLiteParameter() {ParameterName= attendeeId, DbType = DbType.String, Value =userId},
                new SQLiteParameter() {ParameterName= checkPointId, DbType = DbType.String, Value =pointId}
            };
          
            return Convert.ToInt64(_db.ExecuteScalarExtend(sql.ToString(), parameters)) > 0;
            
        }

        /// <summary>
        /// Stores each item's CheckPointId under checkPointCode and its TmplId under tmplCode; no
        /// (CheckPointId, TmplId) pair may already be in the table, because that pair is the
        /// primary key.
        /// </summary>
        public bool InsertLinkCheckPointTmpl(List<LinkCheckPointTmpl> data)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(" insert into {0} ( ", CheckPointScope);
            sql.AppendFormat("{0}, ", checkPointCode);
            sql.AppendFormat("{0}, ", tmplCode);
            sql.AppendFormat("{0} ", tmplName);
            sql.AppendFormat(" ) values ( ");
            sql.AppendFormat("{0}{1},", "@", checkPointCode);
            sql.AppendFormat("{0}{1},", "@", tmplCode);
            sql.AppendFormat("{0}{1})", "@", tmplName);


            List<SQLiteParameter[]> paramsList = new List<SQLiteParameter[]>();

            foreach (LinkCheckPointTmpl _data in data)
            {
                List<SQLiteParameter> prms = new List<SQLiteParameter>();
                prms.Add(new SQLiteParameter(checkPointCode, DbType.String));
                prms.Add(new SQLiteParameter(tmplCode, DbType.String));
                prms.Add(new SQLiteParameter(tmplName, DbType.String));

                prms[0].Value = _data.CheckPointId;
                prms[1].Value = _data.TmplId;
                prms[2].Value = _data.TmplName;
                paramsList.Add(prms.ToArray());
            }

            return _db.ExecuteBatchNonQuery(sql.ToString(), paramsList) > 0;
        }

        /// <summary>
        /// Clearing this table makes IsUseCheckPointScope return false for every checkpoint.
        /// </summary>
        public bool RemoveAllForLinkCheckPointTmpl()
        {
            string sql = "delete from CheckPointScope";

            return _db.ExecuteNonQuery(sql, null) > 0;
        }

        /// <summary>
        /// Maps the stored columns back to the property names InsertLinkCheckPointTmpl read from,
        /// so a round trip returns the same values.
        /// </summary>
        public List<LinkCheckPointTmpl> QueryLinkCheckPointTmpls(string checkPointId)
        {
            string sql = "select * from CheckPointScope where " + checkPointCode + "=@" + checkPointCode;

            List<LinkCheckPointTmpl> list = new List<LinkCheckPointTmpl>();
            using (SQLiteDataReader rdr = _db.ExecuteReader(sql, new[] { new SQLiteParameter(checkPointCode, checkPointId) }))
            {
                while (rdr.Read())
                {
                    list.Add(new LinkCheckPointTmpl()
                    {
                        CheckPointId = rdr[checkPointCode].ToString(),
                        TmplId = rdr[tmplCode].ToString(),
                        TmplName = rdr[tmplName].ToString()
                    });
                }
            }

            return list;
        }

        /// <summary>
        /// 检查是否使用通用二维码里的签到点
        /// </summary>
        /// <param name="pointId"></param>
        /// <returns></returns>
        public bool IsUseCheckPointScope(string pointId)
        {
            string sql = string.Format("select count(*)  from {0} where {1}={2}{1} ", CheckPointScope, checkPointCode, "@");
            SQLiteParameter[] parameters ={   
                new SQLiteParameter() {ParameterName= checkPointCode, DbType = DbType.String, Value =pointId}
            };

            return Convert.ToInt64(_db.ExecuteScalarExtend(sql, parameters)) > 0;
        }

        #region Picture

        /// <summary>
        /// 插入图片
        /// </summary>
        /// <param name="pictureId"></param>
        /// <param name="pictureUrl"></param>
        /// <returns></returns>
        public bool InsertPicture(string pictureId, string pictureUrl)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(" insert into {0} ( ", PictureTable);
            sql.AppendFormat("{0}, ", PictureId);
            sql.AppendFormat("{0} ", PictureUrl);
            sql.AppendFormat(" ) values ( ");
            sql.AppendFormat("{0}{1}, ", "@", PictureId);
            sql.AppendFormat("{0}{1}) ", "@", PictureUrl);

            List<SQLiteParameter> prms = new List<SQLiteParameter>();
            prms.Add(new SQLiteParameter(PictureId, DbType.String));
            prms.Add(new SQLiteParameter(PictureUrl, DbType.String));

            prms[0].Value = pictureId;
            prms[1].Value = pictureUrl;

            return _db.ExecuteNonQuery(sql.ToString(), prms.ToArray()) > 0;
        }
        /// <summary>
        /// 更新图片
        /// </summary>
        /// <param name="pictureId"></param>
        /// <param name="pictureUrl"></param>
        /// <returns></returns>
        public bool UpdatePicture(string pictureId, string pictureUrl)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(" update {0} set ", PictureTable);
            sql.AppendFormat("{0}={1}{0} ", PictureUrl, "@");
            sql.AppendFormat(" where ");
            sql.AppendFormat("{0}={1}{0} ", PictureId, "@");

            List<SQLiteParameter> prms = new List<SQLiteParameter>();
            prms.Add(new SQLiteParameter(PictureId, DbType.String));
            prms.Add(new SQLiteParameter(PictureUrl, DbType.String));

            prms[0].Value = pictureId;
            prms[1].Value = pictureUrl;

            return _db.ExecuteNonQuery(sql.ToString(), prms.ToArray()) > 0;
        }
        /// <summary>
        /// 查询所有图片
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> QueryPictures()
        {
            Dictionary<string, string> pictures = new Dictionary<string, string>();
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(" select * from {0} ", PictureTable);
            using (SQLiteDataReader rdr = _db.ExecuteReader(sql.ToString(), null))
            {
                if (rdr != null)
                {
                    while (rdr.Read())
                    {
                        string id = rdr[PictureId].ToString();
                        string url = rdr[PictureUrl].ToString();
                        if (!pictures.ContainsKey(id))
                        {
                            pictures.Add(id, url);
                        }
                    }
                }
            }

            return pictures;
        } 
        #endregion
    }
}
