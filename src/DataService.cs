/*
 * Connects the check-in client's local SQLite stores to a remote HTTP service. A global store is
 * created in every constructor and holds events, configuration, login users and personalisation. A
 * task store per event holds attendees, check-in records, picture mappings and checkpoint
 * bindings. Online paths call the server through GetData (a JSON POST to the base URL plus action
 * and event id) or through HttpGet, then copy the results into the task store. When PmSys.Online
 * is false they fall back to local queries. Attendee photo URLs are downloaded into a localImages
 * folder on a background thread, and ChangeUserImg later swaps cached URLs for local paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ValroZo.Entity;
using ValroZo.Models;
using ValroZo.Models.CheckInHelperModels;
using ValroZo.pmClass;
using Newtonsoft.Json;
using System.Net;
using System.IO;
using Newtonsoft.Json.Linq;
using ThoughtWorks.QRCode.Codec;
using ValroZo.Models.Topic;
using ValroZo.Helper;
using System.Threading;
using System.Data;
using System.Data.SQLite;
using CommonLogger;
using ValroZo.PlugIn;
using System.Security.Cryptography;

namespace ValroZo
{
    /// <summary>
    /// 数据服务接口
    /// </summary>
    public class DataService
    {
        /// <summary>
        /// Static, so every instance shares it. The first constructor fills it when it is empty,
        /// and UploadFile also builds its URL from it.
        /// </summary>
        public static string MasterSiteUrl;
        /// <summary>
        /// Base for every CheckInHelper action, ending in a slash so action names can be appended
        /// directly. It is assigned only in the same constructor branch that assigns MasterSiteUrl.
        /// </summary>
        private static string _getDataUrl;

        /// <summary>
        /// Event-independent store, created by every constructor. Most pass-through methods below
        /// delegate straight to it.
        /// </summary>
        private SQliteGlobalService _globalSQliteService;

        /// <summary>
        /// Store for one event, created lazily. Some methods recreate it when its TaskId differs
        /// from the target event. Others only check for null and so reuse whichever event was
        /// opened last.
        /// </summary>
        private SQliteTaskService _taskSQliteService;

        /// <summary>
        /// Relative path of a placeholder image. A picture mapping that points here counts as "not
        /// yet downloaded", so DownLoadUserImg retries that URL on a later run.
        /// </summary>
        private const string DefaultImg = "images/manheadimg.png";

        public DataService()
        {
            _globalSQliteService = new SQliteGlobalService();
            // The configuration lookup happens only while the shared URL is still empty, so later
            // instances skip it.
            if (string.IsNullOrEmpty(MasterSiteUrl))
            {
                //获取配置
                string url = SQLiteDBHelper.GetServiceConfig();
                // An empty stored service address falls back to
                // SQLiteDBHelper.DefaultServiceAddress.
                MasterSiteUrl = string.IsNullOrEmpty(url)?SQLiteDBHelper.DefaultServiceAddress:url;
                _getDataUrl = MasterSiteUrl + "/Event/CheckInHelper/";
            }

        }
        /// <summary>
        /// 试图验证是否具有角色的检录员
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="clientId"></param>
        /// <returns></returns>
        public ApiResult TryCheckUseRole(string taskId, string clientId)
        {
            // Uses PmSys.ServerUrl rather than MasterSiteUrl. Any failure, in the request or in
            // JSON parsing, becomes data=false with a server-error message.
            try
            {
                string url = string.Format("{0}/task/privilege/client?taskId={1}&clientId={2}", PmSys.ServerUrl, taskId, clientId);
                string result = HttpGet(url, "");
                ApiResult apiResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResult>(result);
                // data is converted to a boolean. False, which includes a null data field, yields
                // the no-permission message. True clears msg.
                apiResult.msg=(!Convert.ToBoolean(apiResult.data)) ? "对不起，你没有权限" : "";
                return apiResult;
            }
            catch (Exception)
            {
                return new ApiResult() {data = false, msg = "服务器异常"};
            }
            
        }

        public ValroZo.Models.CheckInHelperModels.DownloadDatasModel TryAddCheckPoint(int eventId, string checkpointTitle,string pointpwd, string eventPassword)
        {
            // The task store is rebuilt when none exists or when it belongs to another event, so
            // the user inserts below reach this event's tables.
            if (_taskSQliteService == null || _taskSQliteService.TaskId != eventId)
            {
                _taskSQliteService = new SQliteTaskService(eventId);
            }
            //尝试向服务器新增检录点
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("checkpointTitle", checkpointTitle);
            parameters.Add("pwd", pointpwd);
            // GetData returns null on a WebException, and the method then returns null. Other
            // exceptions, such as JSON errors, reach the caller.
            string data = GetData("TryAddCheckPoint", eventId.ToString(), parameters);
            if (!string.IsNullOrEmpty(data))
            {
                DownloadDatasModel model = JsonConvert.DeserializeObject<DownloadDatasModel>(data);
                //填充事情的检录密码
                model.Event.Password = eventPassword;
                // For an event already stored locally, its locally held checkpoints are kept and
                // merged into the server copy.
                Event oldEvent = _globalSQliteService.QueryGlobalTaskByTaskId(eventId);
                if (oldEvent != null)
                {
                    //填充当前会议本地检录点
                    CheckPoint oldPoint = oldEvent.CheckPoints.FirstOrDefault(checkPoint => checkPoint.Title.Equals(checkpointTitle));
                    if (oldPoint != null)
                    {
                        //移除检录点
                        oldEvent.CheckPoints.Remove(oldPoint);
                    }
                    // The remaining local checkpoints are appended after the ones the server
                    // returned, and the merged event overwrites the stored record.
                    model.Event.CheckPoints.AddRange(oldEvent.CheckPoints);
                    //更新会议
                    _globalSQliteService.UpdateGlobalTask(model.Event);
                    // Users are cleared only when the event already existed, so the insert below
                    // replaces the attendee list rather than adding to it.
                    _taskSQliteService.DeleteUsers();
                }
                else
                {
                    //新增会议
                    _globalSQliteService.InsertGlobalTask(model.Event);
                }
                //新增用户
                _taskSQliteService.InsertUsers(model.Attendees);
                // Photos download on a background thread so this call returns at once. ToList
                // hands the thread its own list, and IsBackground lets the process exit without
                // waiting for it.
                Thread downLoadThread = new Thread(() => DownLoadUserImg(model.Attendees.ToList()));
                downLoadThread.IsBackground = true;
                downLoadThread.Start();
                return model;
            }
            else return null;
        }

        

        public DownloadDatasModel DownloadEventData(int eventId)
        {
            try
            {
                if (_taskSQliteService == null || _taskSQliteService.TaskId != eventId)
                {
                    _taskSQliteService = new SQliteTaskService(eventId);
                }
                string data = null;
                // The event id is passed twice, once as taskId and once as _taskId_.
                string url = string.Format("{0}DownloadEventData?taskId={1}&_taskId_={1}", _getDataUrl, eventId);
                data = HttpGet(url, "");
                if (!string.IsNullOrEmpty(data))
                {
                    DownloadDatasModel model = JsonConvert.DeserializeObject<DownloadDatasModel>(data);
                    // The stored event carries an empty password after a full download.
                    // UpdateEventPassword can set it later.
                    model.Event.Password = "";
                    //更新本地会议
                    Event oldEvent = _globalSQliteService.QueryGlobalTaskByTaskId(eventId);
                    // Both configs pass through RalvetecHelper.LocalInit before the event is
                    // stored.
                    model.Event.WelcomConfig = RalvetecHelper.LocalInit(model.Event.WelcomConfig);
                    model.Event.SignConfig = RalvetecHelper.LocalInit(model.Event.SignConfig);
                    if (oldEvent != null)
                    {
                        // On refresh, users, checkpoint bindings and template links are all
                        // cleared, so the inserts that follow replace them.
                        _globalSQliteService.UpdateGlobalTask(model.Event);
                        //清空用户
                        _taskSQliteService.DeleteUsers();
                        _taskSQliteService.RemoveAllForCheckPointBind();
                        _taskSQliteService.RemoveAllForLinkCheckPointTmpl();
                    }
                    else
                    {
                        //新增会议
                        _globalSQliteService.InsertGlobalTask(model.Event);
                    }
                    //获取用户信息图片
                    _taskSQliteService.InsertUsers(model.Attendees);
                    // The image thread starts before the binding inserts finish. It reads topics
                    // from the event PmSys.CurrentTaskId, not from eventId.
                    Thread downLoadThread = new Thread(() => DownLoadUserImg(model.Attendees.ToList()));
                    downLoadThread.IsBackground = true;
                    downLoadThread.Start();
                    _taskSQliteService.InsertCheckPointBindData(model.CheckPointBindModels.ToList());
                    _taskSQliteService.InsertLinkCheckPointTmpl(model.CheckPointTmplRelationModels.ToList());
                    return model;
                }
                else return null;
            }
            catch (Exception ex)
            {
                // Any failure is logged and yields null, as does an empty response, so callers
                // cannot tell the two apart.
                CommonLogger.Logger.INFO("valrozo", "DownloadEventData".PadRight(40), "下载数据失败", ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// 尝试上传检票数据
        /// </summary>
        public bool UploadCheckInData()
        {
            // Returns true when online with nothing pending or when the server accepts the upload.
            // Returns false when offline, on an empty or non-"true" reply, and after any
            // exception.
            try
            {
                if (PmSys.Online)
                {
                    //只有网络畅通才向服务器传送数据
                    if (_taskSQliteService == null)
                    {
                        // Only a null check is made here, so an existing store for another event
                        // is reused.
                        _taskSQliteService = new SQliteTaskService(PmSys.CurrentEvent.Id);
                    }
                    // Records the local store reports as not yet uploaded. All of them are sent in
                    // one POST as the checkinDatas array.
                    List<ValroZo.Models.CheckInHelperModels.CheckinRecordObj> tobeSendRecords = _taskSQliteService.QueryAllNeedUploadCheckInRecord();
                    if (tobeSendRecords.Count > 0)
                    {
                        //有检录记录要向服务器发送
                        Dictionary<string, object> parameters = new Dictionary<string, object>();
                        parameters.Add("checkinDatas", tobeSendRecords.ToArray());
                        string data = GetData("UploadCheckInData", PmSys.CurrentEvent.Id.ToString(), parameters);
                        if (!string.IsNullOrEmpty(data))
                        {
                            // The comparison ignores case, so both "True" and "true" count as
                            // accepted.
                            bool uploaded = data.ToLower().Equals("true");
                            if (uploaded)
                            {
                                // Records are marked uploaded only after the server confirms them.
                                // On failure they stay pending and go out again on the next call.
                                _taskSQliteService.UpdateCheckInRecord(tobeSendRecords);
                            }
                            return uploaded;
                        }
                        else return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                // The exception text is shown to the user, prefixed with "3.", instead of being
                // logged.
                MessageBox.Show("3." + ex.ToString());               
            }
            return false;
        }

        /// <summary>
        /// 获取本地服务器所有总任务
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, string> QueryGlobalTasks()
        {
            // Maps each locally stored event id to a string, straight from the global store.
            return _globalSQliteService.QueryGlobalTasks();
        }

        public ValroZo.Models.CheckInHelperModels.Event QueryGlobalTaskByTaskId(int id)
        {
            return _globalSQliteService.QueryGlobalTaskByTaskId(id);
        }

        public bool DeleteGlobalTaskByTaskId(int id)
        {
            // The task store for this id is opened first so the event's attendees can be removed
            // before the global record goes.
            if (_taskSQliteService == null || _taskSQliteService.TaskId != id)
            {
                _taskSQliteService = new SQliteTaskService(id);
            }
            _taskSQliteService.DeleteUsers();
            // The return value reflects only the global deletion, not the user cleanup.
            return _globalSQliteService.DeleteGlobalTask(id);
        }
        public bool InsertGlobalTask(ValroZo.Models.CheckInHelperModels.Event @event)
        {
            return _globalSQliteService.InsertGlobalTask(@event);
        }
        public bool UpdateEventPassword(int eventId, string password)
        {
            return _globalSQliteService.UpdateGlobalTaskPassword(eventId, password);
        }

        /// <summary>
        /// Verifies an event password offline. The token must be 64 hex characters. It is
        /// DES-decrypted into an event id followed by two 12-character timestamps, and it passes
        /// only for the matching event while the current time lies inside that window.
        /// </summary>
        public static bool CheckEventPassword(int eventId, string password)
        {
            bool flag = false;
            // 64 hex characters decode to 32 bytes, which is four DES blocks. Any other length
            // returns false without decrypting.
            if (password.Length == 64)
            {
                DESCryptoServiceProvider dESCryptoService = new DESCryptoServiceProvider();
                int slength = password.Length / 2;
                byte[] inputByteArray = new byte[slength];
                for (int x = 0; x < slength; x++)
                {
                    // Each pair of hex digits becomes one byte, so "0A" becomes 10. A non-hex pair
                    // throws a FormatException, which is not caught here.
                    int i = Convert.ToInt32(password.Substring(x * 2, 2), 16);
                    inputByteArray[x] = (byte)i;
                }
                // Key and IV are fixed and decoded from Base64 constants. DES needs 8 bytes for
                // each.
                dESCryptoService.Key = Convert.FromBase64String("KeyPlacehld=");
                dESCryptoService.IV = Convert.FromBase64String("IvPlacehold=");
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, dESCryptoService.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock decrypts the last block and strips padding. Wrong data or
                // padding throws a CryptographicException to the caller.
                cs.FlushFinalBlock();
                // Decodes the plain bytes with the system's default ANSI code page.
                string log = System.Text.Encoding.Default.GetString(ms.ToArray());
                // Anything of 24 characters or fewer cannot hold an id plus two timestamps, so it
                // fails.
                if (log.Length > 24)
                {
                    int length = log.Length;
                    // For a 30-character plaintext, startTimeIndex is 6. The id is characters 0–5,
                    // the start time 6–17 and the end time 18–29.
                    int startTimeIndex = length - 24;
                    string evenId = log.Substring(0, startTimeIndex);
                    string startTime = log.Substring(startTimeIndex, 12);
                    string endTime = log.Substring(startTimeIndex + 12, 12);
                    //获取当前时间
                    string now = DateTime.Now.ToString("yyyyMMddhhmm");
                    // Both bounds are inclusive. The comparison is ordinal on equal-length digit
                    // strings. A non-numeric id prefix makes Convert.ToInt32 throw.
                    if (eventId == Convert.ToInt32(evenId) && string.CompareOrdinal(now, startTime) >= 0 && string.CompareOrdinal(now, endTime) <= 0)
                    {
                        flag = true;
                    }
                }
            }
            return flag;
        }

        
        /// <summary>
        /// 插入个性化
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="checkPointId"></param>
        /// <returns></returns>
        public bool InsertUserPersonalized(int taskId,string checkPointId)
        {
            // Records a per-task checkpoint choice in the global store.
            return _globalSQliteService.InsertUserPersonalized(taskId, checkPointId);
        }

        public bool UpdateUserPersonalized(int taskId, string checkPointId)
        {
            return _globalSQliteService.UpdateUserPersonalized(taskId, checkPointId);
        }

        public bool UpdateUserPersonalizedTime(int taskId)
        {
            return _globalSQliteService.UpdateUserPersonalizedTime(taskId);
        }

        /// <summary>
        /// The selection rule lives in the global store. This method only forwards the call.
        /// </summary>
        public UserPersonalized QueryUserPersonalizedByTime()
        {
            return _globalSQliteService.QueryUserPersonalizedByTime();
        }

        public UserPersonalized QueryUserPersonalizedByTaskId(int taskId)
        {
            return _globalSQliteService.QueryUserPersonalizedByTaskId(taskId);
        }

        /// <summary>
        /// 条件过滤查找参会人
        /// </summary>
        /// <param name="code">query</param>
        /// <returns>Attendees</returns>
        public List<AttendeeObj> QueryAttendeeObj(string code)
        {
            // Searches attendees by code. Offline it uses the local store only. Online it merges
            // server results into the local store.
            List<AttendeeObj> attendees = null;
            if (_taskSQliteService == null || _taskSQliteService.TaskId != PmSys.CurrentEvent.Id)
            {
                _taskSQliteService = new SQliteTaskService(PmSys.CurrentEvent.Id);
            }
            // Local matches come first. They are the result when offline or when the server
            // returns nothing usable.
            attendees = _taskSQliteService.QueryAttendeeObj(code);
            if (PmSys.Online)
            {
                attendees = _taskSQliteService.QueryAttendeeObj(code);
                //在线尝试从服务器获取数据
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("searchStr", code);
                string data = GetData("SearchAttendee", PmSys.CurrentEvent.Id.ToString(), parameters);
                // An empty body or "[]" keeps the local list.
                if (!string.IsNullOrEmpty(data)&&!data.Equals("[]"))
                {
                    List<AttendeeObj> attendeesFromServices = JsonConvert.DeserializeObject<List<AttendeeObj>>(data);
                    // The server list replaces the local one only when the counts differ. With
                    // equal counts the local results are returned even if their members differ.
                    if (attendees.Count != attendeesFromServices.Count)
                    {
                        //去重
                        List<AttendeeObj> addAttendeeObjs = new List<AttendeeObj>();
                        foreach (AttendeeObj attendeeObj in attendeesFromServices)
                        {
                            // Only server attendees whose Id is absent locally are inserted. For
                            // example, local ids {1,2} and server ids {1,2,3} insert only 3 and
                            // return the server's three.
                            if (attendees.All(attendee => attendee.Id != attendeeObj.Id))
                            {
                                addAttendeeObjs.Add(attendeeObj);
                            }
                        }
                        _taskSQliteService.InsertUsers(addAttendeeObjs.ToArray());
                        attendees = attendeesFromServices;
                    }
                }
            }
            // Photo URLs in the returned objects are swapped in place for cached local paths.
            ChangeUserImg(attendees);
            return attendees;
        }
        /// <summary>
        /// 试图判断是否含有该签到人
        /// </summary>
        /// <param name="attendeeId"></param>
        /// <param name="checkPointId"></param>
        /// <returns></returns>
        public bool TryCheckAttendee(string attendeeId, string checkPointId)
        {
            // No store is created here. It relies on one an earlier call opened, for whatever
            // event that was.
            return _taskSQliteService.TryCheckHasAttendee(attendeeId, checkPointId);
        }
        public AttendeeObj QueryLocalAttendeeObj(string code)
        {
            if (_taskSQliteService == null)
            {
                _taskSQliteService = new SQliteTaskService(PmSys.CurrentEvent.Id);
            }
            AttendeeObj attendee = _taskSQliteService.QueryLocalAttendeeObj(code);
            // The single result is wrapped in a list so the shared image mapping can run on it.
            ChangeUserImg(new List<AttendeeObj>() { attendee});
            return attendee;
        }
        public List<AttendeeObj> QueryAllLocalAttendeeObj()
        {
            if (_taskSQliteService == null)
            {
                _taskSQliteService = new SQliteTaskService(PmSys.CurrentEvent.Id);
            }
            // Local-only read of every attendee, with photo paths mapped.
            List<AttendeeObj> attendees = _taskSQliteService.QueryAllAttendeeObj();
            ChangeUserImg(attendees);
            return attendees;
        }

        /// <summary>
        /// Online, the server's full list replaces the local table. Offline, or when the server
        /// gives no body, the local list is returned.
        /// </summary>
        public List<AttendeeObj> QueryAllAttendeeObj()
        {
            if (_taskSQliteService == null)
            {
                _taskSQliteService = new SQliteTaskService(PmSys.CurrentEvent.Id);
            }
            //本地获取所有人数据
            List<AttendeeObj> attendees = _taskSQliteService.QueryAllAttendeeObj();
            if (PmSys.Online)
            {
                //在线获取服务端所有数据
                string data = GetData("QueryAllAttendees", PmSys.CurrentEvent.Id.ToString(), null);
                if (!string.IsNullOrEmpty(data))
                {
                    List<AttendeeObj> attendeeObjs = JsonConvert.DeserializeObject<List<AttendeeObj>>(data);
                    // An empty server list does not wipe the local table, yet it is still what the
                    // method returns below.
                    if (attendeeObjs.Count != 0)
                    {
                        _taskSQliteService.DeleteUsers();
                        _taskSQliteService.InsertUsers(attendeeObjs.ToArray());                        
                    }
                    attendees = attendeeObjs;
                }
            }
            ChangeUserImg(attendees);
            return attendees;
        }

        /// <summary>
        /// Works only online. It returns null offline or when the server gives no body. The
        /// attendee as the server returns it is cached locally and returned.
        /// </summary>
        public Attendee InsertAttendee(Attendee attendee)
        {
            Attendee returnAttendee = null;
            if (PmSys.Online)
            {
                if (_taskSQliteService == null)
                {
                    _taskSQliteService = new SQliteTaskService(PmSys.CurrentEvent.Id);
                }
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("attendee", attendee);
                string data = GetData("InsertAttendee", PmSys.CurrentEvent.Id.ToString(), parameters);
                if (!string.IsNullOrEmpty(data))
                {
                    Attendee attendeeServer = JsonConvert.DeserializeObject<Attendee>(data);
                    List<AttendeeObj> addAttendees = new List<AttendeeObj>();
                    AttendeeObj attendeeObj = new AttendeeObj(attendeeServer);
                    addAttendees.Add(attendeeObj);
                    _taskSQliteService.InsertUsers(addAttendees.ToArray());
                    returnAttendee = attendeeServer;
                }

            }
            return returnAttendee;
        }


        /// <summary>
        /// Stores the attendee locally only, wrapped as an AttendeeObj. It never contacts the
        /// server.
        /// </summary>
        public bool InsertLocalAttendee(Attendee attendee)
        {
            if (_taskSQliteService == null)
            {
                _taskSQliteService = new SQliteTaskService(PmSys.CurrentEvent.Id);
            }
            List<AttendeeObj> addAttendees = new List<AttendeeObj>();

            AttendeeObj attendeeObj = new AttendeeObj(attendee);
            addAttendees.Add(attendeeObj);
            return _taskSQliteService.InsertUsers(addAttendees.ToArray());
        }

        /// <summary>
        /// 检票
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="attendeeObj"></param>
        public CheckinRecord CheckIn(Models.Topic.CheckinDirection direction ,AttendeeObj attendeeObj)
        {
            // 签到日志
            Logger.INFO("valrozo", "InitRfid".PadRight(40), string.Format("用户{0}执行签到 签到方向{2} 签到码{1}", attendeeObj.Name, attendeeObj.CheckCode,direction.GetHashCode()), string.Empty);
            
            // Checks an attendee in at the current checkpoint. Online it first confirms the code
            // on the server and then posts the check-in. A local record is written in every case,
            // tagged with whether the server accepted it.
            CheckinRecord record = null;
            if (_taskSQliteService == null || _taskSQliteService.TaskId != PmSys.CurrentEvent.Id)
            {
                _taskSQliteService = new SQliteTaskService(PmSys.CurrentEvent.Id);
            }
            // The checkpoint comes from the shared PmSys state, not from a parameter.
            string checkPointId = PmSys.CurrentCheckPoint.Id;
            bool online = false;
            //离线检票,直接存本地
            if (PmSys.Online)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("searchStr", attendeeObj.CheckCode ?? "");
                // The server search uses the attendee's check code, with null sent as an empty
                // string. The CheckIn action is posted only when this search finds someone.
                string data = GetData("SearchAttendee", PmSys.CurrentEvent.Id.ToString(), parameters);
                if (!string.IsNullOrEmpty(data) && !data.Equals("[]"))
                {
                    Dictionary<string, object> parameters1 = new Dictionary<string, object>();
                    parameters1.Add("checkpointId", checkPointId);
                    // The direction is sent as its enum name.
                    parameters1.Add("direction", direction.ToString());
                    parameters1.Add("attendeeId", attendeeObj.Id);
                    string data1 = GetData("CheckIn", PmSys.CurrentEvent.Id.ToString(), parameters1);
                    if (!string.IsNullOrEmpty(data1))
                    {
                        record = JsonConvert.DeserializeObject<CheckinRecord>(data1);

                        // online becomes true only when the server returned a record body.
                        online = true;
                    }
                }
            }
            // Runs whether or not the server step succeeded. The online flag is stored with the
            // record.
            _taskSQliteService.CheckIn(attendeeObj.CheckCode, attendeeObj.Tel, checkPointId, direction, online);
            // An existing screen tool instance is also notified of the check-in.
            var screenToolControl = ScreenToolControl.CreateInstance();
            if (screenToolControl != null)
                screenToolControl.CheckIn(attendeeObj);
            // Null when offline or when either server call gave no body, even though the local
            // record was written.
            return record;
        }

        public int GetCount()
        {
            if (_taskSQliteService == null)
            {
                _taskSQliteService = new SQliteTaskService(PmSys.CurrentEvent.Id);
            }
            // The count comes from the task store, which is opened with a null check only.
            return _taskSQliteService.GetCount();
        }

        /// <summary>
        /// 条件过滤查找检录记录
        /// </summary>
        /// <param name="search">query</param>
        /// <returns>CheckinRecords</returns>
        public List<CheckinRecordLocalObj> QueryAllCheckInRecord(string search="")
        {
            // Opened with a null check only, so it may still point at an earlier event's store.
            if (_taskSQliteService == null)
            {
                _taskSQliteService = new SQliteTaskService(PmSys.CurrentEvent.Id);
            }
            // An empty search string is the default and is passed through to the store unchanged.
            return _taskSQliteService.QueryAllCheckInRecord(search);
        }
        public int IsReCheck(string code)
        {
            // Returns the integer the server or the local store reports for this code at the
            // current checkpoint. It stays 0 when online and the reply body is empty.
            int obj = 0;
            if (PmSys.Online)
            {
                //TryCheckSignIn
                string data = null;
                // Online uses PmSys.CurrentTaskId, while the offline path opens the store for
                // PmSys.CurrentEvent.Id. A non-numeric reply makes Convert.ToInt32 throw.
                string url = string.Format("{0}TryCheckSignIn?taskId={1}&_taskId_={1}&checkCode={2}&checkPointId={3}", _getDataUrl, PmSys.CurrentTaskId, code, PmSys.CurrentCheckPoint.Id);
                data = HttpGet(url, "");
                if (!string.IsNullOrEmpty(data))
                {
                    obj = Convert.ToInt32(data);
                }
            }
            else
            {
                if (_taskSQliteService == null)
                {
                    _taskSQliteService = new SQliteTaskService(PmSys.CurrentEvent.Id);
                }
                obj = _taskSQliteService.IsReCheck(code, PmSys.CurrentCheckPoint.Id);
            }
            
            return obj;            
        }

        public bool InsertConfig(string key,string value)
        {
            // Key/value configuration lives in the global store, not the per-event one.
            return _globalSQliteService.InsertConfig(key,value);
        }
        public bool UpdateConfig(string key, string value)
        {
            return _globalSQliteService.UpdateConfig(key, value);
        }
        public Dictionary<string,string> QueryAllConfig()
        {
            return _globalSQliteService.QueryAllConfig();
        }

        public LoginModel QueryUser(string code)
        {
            // Looks up a locally stored login record by code.
            return _globalSQliteService.QueryUser(code);
        }

        public bool InsertUser(string code, int role, int taskid,string pointid, string pwd)
        {
            // Saves a login record together with its role, task and checkpoint.
            return _globalSQliteService.InsertUser(code, role, taskid, pointid, pwd);
        }

        public bool UpdateUser(string code, string pwd)
        {
            return _globalSQliteService.UpdateUser(code, pwd);
        }

        public bool UpdateUserTaskIdAndPointId(string code, string pointId, int taskId)
        {
            return _globalSQliteService.UpdateUserTaskIdAndPointId(code, pointId, taskId);
        }

        #region 私有方法

        /// <summary>
        /// 数据交互
        /// </summary>
        /// <param name="actionName"></param>
        /// <param name="eventId"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private string GetData(string actionName,string eventId, IDictionary<string, object> parameters)
        {
            // Sends every POST action. The URL is the base plus action plus "/" plus event id, for
            // example ".../Event/CheckInHelper/CheckIn/12". Any WebException, including
            // non-success HTTP statuses, yields null. Other exceptions propagate.
            string data = null;
            try
            {
                //创建连接
                Uri uri = new Uri(_getDataUrl + actionName + "/" + eventId);
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(uri);
                // Timeout is 120000 ms, which is two minutes.
                webRequest.Timeout = 120000;
                webRequest.Method = "Post";
                webRequest.ContentType = "application/json";

                HttpWebResponse webResponse;


                // No body is written when parameters is null or empty. QueryAllAttendees relies on
                // this by passing null.
                if (parameters != null && parameters.Count != 0)
                {
                    //parameters转成json
                    string json = JsonConvert.SerializeObject(parameters);
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(json);

                    // ContentLength is the UTF-8 byte count, not the character count, so non-ASCII
                    // text is sized correctly.
                    webRequest.ContentLength = bytes.Length;
                    //写入Request
                    using (Stream requestStream = webRequest.GetRequestStream())
                    {
                        requestStream.Write(bytes, 0, bytes.Length);
                    }
                }

                //发送请求并获取相应回应数据
                webResponse = (HttpWebResponse)webRequest.GetResponse();
                using (StreamReader responseStream = new StreamReader(webResponse.GetResponseStream()))
                {
                    //直到request.GetResponse()程序才开始向目标网页发送Post请求
                    data = responseStream.ReadToEnd();
                }
            }
            catch (WebException) { }
            return data;
        }
        /// <summary>
        /// 下载远程图片
        /// </summary>
        /// <param name="users"></param>
        /// <returns></returns>
        private int DownLoadUserImg(List<AttendeeObj> users)
        {
            // Downloads every attendee photo URL not yet cached locally. It returns how many
            // attendees ended with all their photo topics available. It runs on the background
            // thread started by the download methods.
            int count = 0;
            // Topics come from the stored event for PmSys.CurrentTaskId. If that event is not
            // stored locally, the result is null and accessing Topics throws.
            List<NewTopic> topics = QueryGlobalTaskByTaskId(PmSys.CurrentTaskId).Topics;
            //第一步从本地图片缓存中获取本地图片
            Dictionary<string, string> localImgDictionary = _taskSQliteService.QueryPictures();
            //第二步将信息添加到users
            foreach (AttendeeObj attendeeObj in users)
            {
                bool haveImg = true;
                foreach (NewTopic topic in topics)
                {
                    string topicId = topic.Id;
                    // Only photograph-type topics for which the attendee holds a value are
                    // considered.
                    if ((topic.Type == NewTopicType.Photographs) && attendeeObj.Datas.ContainsKey(topicId))
                    {
                        string imgUrl = attendeeObj.Datas[topicId];
                        // A download happens when the URL is uncached or when it is mapped to the
                        // placeholder. For example, a URL mapped to DefaultImg is retried.
                        if ( !string.IsNullOrEmpty(imgUrl)&&(!localImgDictionary.ContainsKey(imgUrl) || localImgDictionary[imgUrl].Equals(DefaultImg)))
                        {
                            //没有找到该图片 下载远程图片
                            string localImgPath = DownLoadImg(imgUrl);
                            if (!string.IsNullOrEmpty(localImgPath))
                            {
                                // An existing placeholder mapping is updated in the store to the
                                // new file.
                                if (localImgDictionary.ContainsKey(imgUrl))
                                {
                                    //更新
                                    _taskSQliteService.UpdatePicture(imgUrl, localImgPath);

                                }
                                else//插入
                                {
                                    _taskSQliteService.InsertPicture(imgUrl, localImgPath);
                                    localImgDictionary.Add(imgUrl, localImgPath);
                                }
                                // The attendee's value switches from the remote URL to the
                                // relative local path.
                                attendeeObj.Datas[topicId] = localImgPath;
                            }
                            else
                            {
                                // Failure counts against this attendee. The placeholder is
                                // recorded only the first time the URL is seen.
                                haveImg = false;
                                if (!localImgDictionary.ContainsKey(imgUrl))
                                {
                                    //插入默认占位图片
                                    _taskSQliteService.InsertPicture(imgUrl, DefaultImg);
                                    localImgDictionary.Add(imgUrl, DefaultImg);
                                    attendeeObj.Datas[topicId] = DefaultImg;
                                }
                            }
                        }
                    }
                }
                // An attendee with no photo topics still counts, because haveImg starts true.
                if (haveImg) count++;
            }
            return count;
        }
        /// <summary>
        /// Maps photo URLs to cached local paths synchronously without downloading. URLs not in the
        /// picture table are left unchanged. Topics come from PmSys.CurrentTaskId's stored event.
        /// </summary>
        private void ChangeUserImg(List<AttendeeObj> users)
        {
            List<NewTopic> topics = QueryGlobalTaskByTaskId(PmSys.CurrentTaskId).Topics;
            Dictionary<string, string> localImgDictionary = _taskSQliteService.QueryPictures();
            //第二步将信息添加到users
            foreach (AttendeeObj attendeeObj in users)
            {
                foreach (NewTopic topic in topics)
                {
                    if (topic.Type == NewTopicType.Photographs && attendeeObj.Datas.ContainsKey(topic.Id))
                    {
                        string topicId = topic.Id;
                        string imgUrl = attendeeObj.Datas[topicId];
                        if (!string.IsNullOrEmpty(imgUrl))
                        {
                            if (localImgDictionary.ContainsKey(imgUrl))
                            {
                                attendeeObj.Datas[topicId]=localImgDictionary[imgUrl];
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Saves one remote image under a new GUID name with a .jpg extension. It returns
        /// "localImages/&lt;guid&gt;.jpg" or null on any failure.
        /// </summary>
        private string DownLoadImg(string imgSrc)
      {
            //得到本地文件名
            string imageFileName = System.Guid.NewGuid().ToString("N") + ".jpg";
            //得到本地文件流
            string localPath = AppDomain.CurrentDomain.BaseDirectory+"\\localImages";
            // The folder sits under the application base directory and is created on first use.
            if (!Directory.Exists(localPath))
            {
                Directory.CreateDirectory(localPath);
            }
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(imgSrc);
                // Each image request gets 10 seconds.
                httpWebRequest.Timeout = 10000;
                using (WebResponse webRes = httpWebRequest.GetResponse())
                using (Stream stream = webRes.GetResponseStream())
                using (FileStream stream1 = new FileStream(localPath + "\\" + imageFileName, FileMode.Create))
                {
                    byte[] bArr = new byte[1024];
                    // ContentLength is -1 when the server omits it, and the loop then reads until
                    // the stream ends. For a length of 2500 it reads 1024, 1024 and 452 bytes,
                    // then stops.
                    int arrSize = (int)webRes.ContentLength;
                    int receivedSize = 0;
                    while (arrSize < 0 || receivedSize < arrSize)
                    {
                        int value = stream.Read(bArr, 0, 1024);
                        if (value <= 0)
                        {
                            break;
                        }
                        stream1.Write(bArr, 0, value);
                        receivedSize += value;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception, including file errors, turns into null, which the caller treats
                // as "use the placeholder".
                return null;
            }
            return "localImages/" + imageFileName;
        }
        #endregion


        /// <summary>
        /// Credentials go URL-escaped in the query string. On "Success" the phone, password, role,
        /// task id and point id are copied into the shared PmSys state. Network errors and missing
        /// JSON keys throw to the caller.
        /// </summary>
        public bool TryLogin(string tel, string pwd)
        {
            string data = null;
            string url = string.Format("{0}TryLogin?code={1}&password={2}", _getDataUrl, Uri.EscapeDataString(tel), Uri.EscapeDataString(pwd));
            data = HttpGet(url, "");
            JObject jo = (JObject) JsonConvert.DeserializeObject(data);
            if (jo["Result"].ToString() == "Success")
            {
                PmSys.Phone = tel;
                PmSys.Pwd = pwd;
                PmSys.Role = int.Parse(jo["Role"].ToString());
                PmSys.Role_TaskId = int.Parse(jo["TaskId"].ToString());
                PmSys.Role_Point = jo["PointId"].ToString();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns only Id, Title and BeginTime for each event the server lists for these
        /// credentials. The rest of each Event stays at defaults.
        /// </summary>
        public List<Event> QueryEvents(string tel,string pwd)
        {
            string data = null;
            List<Event> events = new List<Event>();
            string url = string.Format("{0}QueryEvents?tel={1}&password={2}", _getDataUrl, Uri.EscapeDataString(tel), Uri.EscapeDataString(pwd));
            data = HttpGet(url, "");
            object obj = JsonConvert.DeserializeObject<object>(data);
            // The parsed value is a JSON array, and each element is re-parsed from its text into a
            // JObject.
            foreach (object o in (IEnumerable) obj)
            {
                JObject jo = (JObject) JsonConvert.DeserializeObject(o.ToString());
                Event devent = new Event();
                devent.Id = int.Parse(jo["Id"].ToString());
                devent.Title = jo["Title"].ToString();
                devent.BeginTime = jo["BeginTime"].ToString();
                events.Add(devent);
            }
            return events;
        }

        /// <summary>
        ///  GET方式请求
        /// </summary>
        /// <param name="Url">服务器地址</param>
        /// <param name="postDataStr">参数</param>
        /// <returns></returns>
        public string HttpGet(string Url, string postDataStr)
        {
            // A "?" and postDataStr are appended only when postDataStr is non-empty. Every caller
            // here passes "" and builds the query into Url.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url + (postDataStr == "" ? "" : "?") + postDataStr);
            request.Method = "GET";
            request.ContentType = "text/html;charset=UTF-8";

            // Non-success statuses throw a WebException. Nothing is caught here, so each caller's
            // own handling decides the outcome.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream myResponseStream = response.GetResponseStream();
            // The body is always decoded as UTF-8, whatever charset the response declares.
            StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.GetEncoding("utf-8"));
            string retString = myStreamReader.ReadToEnd();
            myStreamReader.Close();
            myResponseStream.Close();

            return retString;
        }

        public String UploadFile(String fileNamePath, String saveName, ProgressBar progressBar)
        {
            // Posts a file as multipart form data to the image uploader. It advances the given
            // ProgressBar as bytes are written and returns the first key of the JSON reply, or ""
            // on error.
            String url = MasterSiteUrl+"/MicroSurvey/Uploader/UploadImg?pressed=true&&guid=0";

            FileStream fileStream = new FileStream(fileNamePath, FileMode.Open, FileAccess.Read);
            BinaryReader binaryReader = new BinaryReader(fileStream);

            // The boundary is ten dashes plus the current tick count in hex, which makes a
            // collision with file content unlikely.
            string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
            byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");

            StringBuilder sb = new StringBuilder();
            sb.Append("--").Append(boundary).Append("\r\n");
            // The part header names the form field "file" and uses saveName as the filename. The
            // file bytes follow it directly.
            sb.Append("Content-Disposition: form-data; name=\"file\"; filename=\"")
                .Append(saveName)
                .Append("\";\r\n");
            sb.Append("Content-Type:application/octet-stream\r\n\r\n");
            string fileInfoTemplate = sb.ToString();
            byte[] fileInfobytes = System.Text.Encoding.UTF8.GetBytes(fileInfoTemplate);

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(new Uri(url));
            webRequest.Method = "POST";
            // With write buffering off, the exact ContentLength must be set before the body is
            // written.
            webRequest.AllowWriteStreamBuffering = false;
            webRequest.Timeout = 10000;
            webRequest.ContentType = "multipart/form-data; boundary=" + boundary;
            // Header bytes plus file size plus trailing boundary bytes must equal what the loop
            // writes, or the request fails.
            long length = fileStream.Length + fileInfobytes.Length + boundarybytes.Length;
            webRequest.ContentLength = length;
            string path = "";
            try
            {
                // The bar is scaled to int.MaxValue so the fraction sent maps directly onto its
                // value.
                progressBar.Maximum = Int32.MaxValue;
                progressBar.Minimum = 0;
                progressBar.Value = 0;
                int bufferLength = 4096;
                byte[] buffer = new byte[bufferLength];
                long offset = 0;
                int size = binaryReader.Read(buffer, 0, bufferLength);
                using (Stream postStream = webRequest.GetRequestStream())
                {
                    postStream.Write(fileInfobytes, 0, fileInfobytes.Length);

                    while (size > 0)
                    {
                        postStream.Write(buffer, 0, size);
                        offset += size;
                        // For a length of 8000, int.MaxValue/8000 is 268435 in integer division.
                        // After 4096 bytes the value is 1,099,509,760, roughly half.
                        progressBar.Value = (int)(offset * (int.MaxValue / length));
                        // DoEvents lets the UI repaint the bar because the upload runs
                        // synchronously on the calling thread.
                        Application.DoEvents();

                        size = binaryReader.Read(buffer, 0, bufferLength);
                    }
                    postStream.Write(boundarybytes, 0, boundarybytes.Length);
                }
                string response;
                using (WebResponse webResponse2 = webRequest.GetResponse())
                using (StreamReader readStream = new StreamReader(webResponse2.GetResponseStream()))
                {
                    // Only the first line of the reply is read and parsed as a JSON string
                    // dictionary.
                    response = readStream.ReadLine();
                }

                Dictionary<String, String> result = JsonConvert.DeserializeObject<Dictionary<String, String>>(response);
                if (result != null && result.Count > 0)
                {
                    path = result.Keys.First();
                    // A reply whose first key is "error" is treated as failure and yields "".
                    if ("error".Equals(path))
                    {
                        path = "";
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Both readers over the file are closed whether the upload succeeded or not.
                fileStream.Close();
                binaryReader.Close();
            }

            return path;
        }

        public bool TryCheckExitsAttendee(AttendeeObj attendee, out string notifyTxt)
        {
            // Checks whether the attendee is allowed at the current checkpoint. When no scope is
            // enabled, everyone passes. When a scope is on, the attendee must be bound to the
            // checkpoint, checked on the server or in the local store.
            bool haveScope = false;
            if (PmSys.Online)
            {
                //是否启用了检录点范围
                string data = null;
                // A numeric reply greater than 0 means the checkpoint limits its attendees. An
                // empty reply leaves the scope off.
                string url = string.Format("{0}TryCheckUseCheckScope?taskId={1}&_taskId_={1}&checkPointId={2}", _getDataUrl, PmSys.CurrentTaskId, PmSys.CurrentCheckPoint.Id);                
                data = HttpGet(url, "");
                if (!string.IsNullOrEmpty(data))
                {
                    int result = Convert.ToInt32(data);
                    haveScope = result > 0;                   
                }
            }
            else
            {
                //尝试从本地数据查询 查询绑定数据
                _taskSQliteService = new SQliteTaskService(PmSys.CurrentTaskId);
                // Offline always opens a fresh store for PmSys.CurrentTaskId, replacing any
                // existing one, before reading the local binding data.
                haveScope = _taskSQliteService.IsUseCheckPointScope(PmSys.CurrentCheckPoint.Id);
            }

            // Without a scope, the result is true with a generic message.
            if (haveScope)
            {
                bool flag = false;
                if (PmSys.Online)
                {
                    string data = null;
                    string url = string.Format("{0}TryCheckHasAttendee?taskId={1}&_taskId_={1}&checkPointId={2}&attendeeId={3}",
                       _getDataUrl,PmSys.CurrentTaskId, PmSys.CurrentCheckPoint.Id, attendee.Id);                   
                    data = HttpGet(url, "");
                    if (!string.IsNullOrEmpty(data))
                    {
                        // A reply greater than 0 means the attendee is bound to this checkpoint.
                        // An empty reply leaves flag false.
                        int result = Convert.ToInt32(data);
                        flag=result > 0;
                    }
                }
                else
                {
                    flag= _taskSQliteService.TryCheckHasAttendee(attendee.Id, PmSys.CurrentCheckPoint.Id);
                }
                // The message reports whether the attendee is within this checkpoint's range and
                // matches the returned flag.
                notifyTxt = flag ? "该签到范围存在该名参会人" : "该签到范围不存在该名参会人";
                return flag;
            }
            else
            {
                notifyTxt = "存在该名参会人";
                return true;
            }
        }
    }
}
