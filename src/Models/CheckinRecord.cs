/*
 * Holds one check-in entry: which attendee was checked in at which check point, when, how and in
 * which direction, and the user identifiers involved.
 */
using ValroZo.Models.Topic;

namespace ValroZo.Models
{
    public class CheckinRecord
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string AttendeeId { get; set; }
        public string CheckinpointId { get; set; }
        public string CheckinpointTitle { get; set; }
        /// <summary>
        /// Kept as text; nothing here parses or checks the time format.
        /// </summary>
        public string Checkintime { get; set; }
        public CheckinWay CheckinWay { get; set; }

        public string Headimg { get; set; }
        public string Openid { get; set; }
        public string Userid { get; set; }
        public CheckinDirection CheckinDirection { get; set; }
    }
}
