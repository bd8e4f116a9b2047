// Stand-in for the maker's data-access library `dal`, which is not published: the SMS gateway
// and the push-notification sender. Nothing leaves the machine: each message is recorded in
// Outbox (channel, recipient, title, text, time) and handed back marked as the callers read a
// sent one (an SMS reply that says "success"; a notification row with SentNotification "1").
using System;
using System.Data;
using System.Threading.Tasks;

namespace dal
{
    public class SendSMS
    {
        private static readonly DataTable outbox = NewOutbox();

        /// <summary>
        /// Every message recorded so far, one row each: Channel, Recipient, Title, Text, SentAt.
        /// </summary>
        public static DataTable Outbox
        {
            get { lock (outbox) return outbox.Copy(); }
        }

        public string sendMessage(string userName, string password, string mobileNo, string senderId, string message, string smsOption)
        {
            Record("SMS", mobileNo, "", message);
            return "success";
        }

        // Rows of studentId (device keys), title, message, sentNotification, Response.
        public DataTable ReturnNotificationSentRecord(DataTable record, string pageName, string pageUrl, DataTable appCredential)
        {
            return Notify(record, "", "", "sentNotification", "Response");
        }

        // Rows of EnrollmentNo / StudentMasterId (device keys), Title, Message, SentNotification, NotificationResponse.
        public DataTable ReturnNotificationSentRecordNew(DataTable record, string pageName, string pageUrl, DataTable appCredential)
        {
            return Notify(record, "", "", "SentNotification", "NotificationResponse");
        }

        // Rows of UserId (device keys), Title, Message, SentNotification, NotificationResponse.
        public DataTable ReturnNotificationFinalRecord(DataTable record, string pageName, string pageUrl, DataTable appCredential)
        {
            return Notify(record, "", "", "SentNotification", "NotificationResponse");
        }

        public DataTable ReturnQuizNotificationSentRecord(DataTable record, string pageName, string pageUrl, DataTable appCredential, string title, string message)
        {
            return Notify(record, title, message, "SentNotification", "NotificationResponse");
        }

        public Task<DataTable> ReturnAutoQuizNotificationSentRecordNew(DataTable record, DataTable appCredential, string appName, string pageUrl, string title, string message)
        {
            return Task.FromResult(Notify(record, title, message, "SentNotification", "NotificationResponse"));
        }

        private static DataTable NewOutbox()
        {
            DataTable table = new DataTable("Outbox");
            table.Columns.Add("Channel");
            table.Columns.Add("Recipient");
            table.Columns.Add("Title");
            table.Columns.Add("Text");
            table.Columns.Add("SentAt", typeof(DateTime));
            return table;
        }

        private static void Record(string channel, string recipient, string title, string text)
        {
            lock (outbox)
                outbox.Rows.Add(channel, recipient, title, text, DateTime.Now);
        }

        // A copy of the rows, each recorded and marked sent; a title or message given here is
        // used for every row, else each row's own Title and Message (or SentMessageTemplate).
        private static DataTable Notify(DataTable record, string title, string message, string sentColumn, string responseColumn)
        {
            DataTable result = record == null ? new DataTable() : record.Copy();
            if (!result.Columns.Contains(sentColumn))
                result.Columns.Add(sentColumn);
            if (!result.Columns.Contains(responseColumn))
                result.Columns.Add(responseColumn);
            foreach (DataRow row in result.Rows)
            {
                string rowTitle = !string.IsNullOrEmpty(title) ? title : Column(row, "Title");
                string rowText = !string.IsNullOrEmpty(message) ? message : Column(row, "Message", "SentMessageTemplate");
                Record("Notification", Column(row, "StudentId", "StudentMasterId", "EnrollmentNo", "UserId", "StaffId"), rowTitle, rowText);
                row[sentColumn] = "1";
                row[responseColumn] = "success";
            }
            return result;
        }

        private static string Column(DataRow row, params string[] names)
        {
            foreach (string name in names)
                if (row.Table.Columns.Contains(name) && Convert.ToString(row[name]) != "")
                    return Convert.ToString(row[name]);
            return "";
        }
    }
}
