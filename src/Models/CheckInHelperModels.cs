/*
 * Describes the data sent together for check-in work. DownloadDatasModel bundles one Event (with
 * its ticket definitions, topics and check points), the attendees, and two link tables: one ties a
 * check point and an attendee to a template id, the other gives a template name per check point.
 * AttendeeObj can be built from a full Attendee, and CheckinRecordObj and its local subclass
 * describe single check-ins. Apart from that copy constructor, the types only carry values.
 */
using System.Collections.Generic;
using ValroZo.Models;
using ValroZo.Models.Topic;
namespace ValroZo.Models
{
    /// <summary>
    /// Groups the sync models; its Event, AttendeeObj and record types differ from
    /// same-named top-level models.
    /// </summary>
    namespace CheckInHelperModels
    {
        public class Event
        {
            public int Id{get;set;} 
            public string Title { get; set; }
            public string BeginTime { get; set; }
            public string EndTime { get; set; }

            public List<TicketDefine> TicketDefines { get; set; }
            public List<NewTopic> Topics { get; set; }
            public List<CheckPoint> CheckPoints { get; set; }
            public string Password { get; set; }
            public string WelcomConfig { get; set; }
            public string SignConfig { get; set; }
        }

        public class CheckPoint
        {
            public string Id { get; set; }
            public string Title { get; set; }
            public string PrintTemplate { get; set; }
        }

        public class AttendeeObj
        {
            /// <summary>
            /// Leaves every property at its default, so strings and Datas are null and Source is 0.
            /// </summary>
            public AttendeeObj()
            {

            }
            /// <summary>
            /// Copies only identity, contact, ticket, registration data and source from the
            /// Attendee; fields such as Price, Status and the check-in flags are not carried over.
            /// A null attendee throws a NullReferenceException at the first read.
            /// </summary>
            public AttendeeObj(Attendee attendee)
            {
                this.Id = attendee.Id;
                this.CheckCode = attendee.CheckInCode;
                this.Tel = attendee.Telephone;
                this.Name = attendee.Name;
                this.TicketId = attendee.TicketId;
                this.TicketTitle = attendee.TicketTitle;
                // Assigns the same dictionary instance rather than a copy, so changes made through
                // either object show up in both.
                this.Datas = attendee.RegistrationInfo;
                this.Source = attendee.Source;
            }

            public string TicketId { get; set; }
            public string TicketTitle { get; set; }
            public string Id { get; set; }
            public string CheckCode { get; set; }
            public string Tel { get; set; }
            public string Name { get; set; }
            public Dictionary<string, string> Datas { get; set; }
            /// <summary>
            /// 订单来源 0来源于网页报名 1 来源渠道 2主办方分享 3官方引入 4手动添加 5文件导入
            /// </summary>
            public int Source { get; set; }

        }

        public class CheckinRecordObj
        {
            public string Id { get; set; }
            public string CheckCode { get; set; }
            public string Tel { get; set; }
            public string CheckPointId { get; set; }
            public string CheckPointTitle { get; set; }
            /// <summary>
            /// Uses the same CheckinDirection enum as the top-level CheckinRecord, so values can
            /// pass between the two without conversion.
            /// </summary>
            public Topic.CheckinDirection Direction { get; set; }
            public string CreateTime { get; set; }
        }

        /// <summary>
        /// Carries every field of CheckinRecordObj and adds only the attendee's name.
        /// </summary>
        public class CheckinRecordLocalObj : CheckinRecordObj
        {
            public string Name { get; set; }
        }

        public class DownloadDatasModel
        {
            public Event Event { get; set; }
            public AttendeeObj[] Attendees { get; set; }
            /// <summary>
            /// Each row pairs an attendee with a check point and names the template for that pair
            /// by TmplId.
            /// </summary>
            public CheckPointBindData[] CheckPointBindModels { get; set; }
            /// <summary>
            /// Maps a check point and a template id to the template's display name.
            /// </summary>
            public LinkCheckPointTmpl[] CheckPointTmplRelationModels { get; set; }
        }

        public class CheckPointBindData
        {

            public string CheckPointId { get; set; }

            public string AttendeeId { get; set; }

            public string TmplId { get; set; }

        }

        public class LinkCheckPointTmpl
        {

            public string CheckPointId { get; set; }

            public string TmplName { get; set; }

            public string TmplId { get; set; }
        }
    }
}
