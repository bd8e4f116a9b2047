/*
 * Data classes for device notification settings. NotificationBO carries one user's notification
 * key, device key and device type with a list of NotificationList rows. ResponseNotificationBO
 * wraps a list of NotificationBO with a code, a message and a record count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class NotificationList
    {
        public int userId { get; set; }
        public int UserNo { get; set; }
        public string NotificationKey { get; set; }
        public string DeviceKey { get; set; }
        public string DeviceType { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// IsActive is a string, not a bool, so its accepted values depend on the code that fills
        /// it.
        /// </summary>
        public string IsActive { get; set; }
    }

    public class NotificationBO
    {
        public int userId { get; set; }
        public string NotificationKey { get; set; }
        public string DeviceType { get; set; }
        public string DeviceKey { get; set; }
        public List<NotificationList> notificationlist { get; set; }
        public int UserNo { get; set; }
        public string UserStatus { get; set; }
    }

    public class ResponseNotificationBO
    {
        public List<NotificationBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
