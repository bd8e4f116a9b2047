/*
 * Looks up the students riding a given transport route round through a stored procedure, and
 * builds a "bus has reached" message for each of them. It sends those messages as SMS or app
 * notifications through CommonSMSFunction and saves a notification record per student through a
 * second stored procedure. GetRecordForTransportSMS does these steps in order: query, build, send,
 * copy the send results back, save. It returns a ResponseTransport with a code, a message and a
 * record count. The class is reached through a lazily created shared instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Web;
using dal;

using BusinessLayer.RALVINEX.BO;

namespace BusinessLayer.RALVINEX.API
{
    public class TransportSMS
    {
        /// <summary>
        /// The single shared instance that _getInstance creates and hands out.
        /// </summary>
        private static TransportSMS transportSMS;

        static public TransportSMS _getInstance
        {
            get
            {

                // Created on the first read of _getInstance; every later read returns that same
                // object.
                if (transportSMS == null)
                {
                    transportSMS = new TransportSMS();
                }

                return transportSMS;
            }
        }

        public List<StudentAttendanceRecord> objStudentAttendanceRecord
        {
            get; set;
        }

        public List<TransportStudentList> objTransportStudentList
        {
            get; set;
        }
        /// <summary>
        /// Copies each row of AttendanceRecordDt into a new nine-column table, converting each
        /// value to a string, with the source column MobileNo1 renamed to MobileNo. The input must
        /// contain all nine source columns, or the row indexer throws. An empty input gives an
        /// empty table that still has its columns.
        /// </summary>
        public DataTable returndbExecutableColumnOnly(DataTable AttendanceRecordDt)
        {


            DataTable dtbl = new DataTable();
            dtbl.Columns.Add("studentId");
            dtbl.Columns.Add("Message");
            dtbl.Columns.Add("SentMessageTemplate");
            dtbl.Columns.Add("title");
            dtbl.Columns.Add("smsResponse");
            dtbl.Columns.Add("sentSMS");
            dtbl.Columns.Add("sentNotification");
            dtbl.Columns.Add("NotificationResponse");
            dtbl.Columns.Add("MobileNo");

            foreach (DataRow row in AttendanceRecordDt.Rows)
            {
                dtbl.Rows.Add(
                    row["studentId"].ToString(),
                    row["Message"].ToString(),
                    row["SentMessageTemplate"].ToString(),
                    row["title"].ToString(),
                    row["smsResponse"].ToString(),
                    row["sentSMS"].ToString(),
                    row["sentNotification"].ToString(),
                    row["NotificationResponse"].ToString(),
                    row["MobileNo1"].ToString()
                );
            }

            return dtbl;
        }
        /// <summary>
        /// Wraps CommonSMSFunction.SendSMSAndNotification with the fixed arguments "Attendance" and
        /// "Attendance_List". Any exception from the send is caught here and turned into a null
        /// return, so callers get null rather than the exception.
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {

            DataSet dsRecord = new DataSet();
            DataTable dtbl = new DataTable();
            DataTable dctCoulmns = studentRecord.Clone();
            try
            {
                // A null SentType falls back to "APP" before the send.
                if (SentType is null)
                {
                    SentType = "APP";
                }

                CommonSMSFunction commonSMSFunction = new CommonSMSFunction();

                dsRecord = commonSMSFunction.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, "Attendance", "Attendance_List");

            }
            catch (Exception)
            {
                dsRecord = null;
            }
            return dsRecord;
        }

        public ResponseTransport GetRecordForTransportSMS(int TrsRoute,string Latitude, string Longitude)
        {
            ResponseTransport objResponse = new ResponseTransport();
           
            int branchId = 0;
            try
            {
                Hashtable spParamsOutput = new Hashtable();
                // The connection string comes from the "Setting" hashtable in application state,
                // so this needs an active HttpContext.
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet dsData = new DataSet();
                DataTable dtTransportStudent = new DataTable();

                string[] strTableName = { "Student Master" };

                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                SpParameters spTVPRes = new SpParameters(RdbmsType.SqlServer);

                spParam.Add("@TRSRoundId",DbType.Int32, TrsRoute, ParameterDirection.Input);
                spParam.Add("@Latitude", DbType.String, Latitude, ParameterDirection.Input);
                spParam.Add("@Longitude", DbType.String, Longitude, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "Transport.BusStudentDetailsForSMS", dsData, strTableName, spParam);

                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string result = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));

                // The values in dtReturn.Rows.Add below are positional, so this column order must
                // match them: 13 student columns, then 7 message columns, 20 in all.
                DataTable dtReturn = new DataTable();
                dtReturn.Columns.Add("studentId");
                dtReturn.Columns.Add("StudentName");
                dtReturn.Columns.Add("FatherName");
                dtReturn.Columns.Add("RoleNo");
                dtReturn.Columns.Add("EnrollmentNo");
                dtReturn.Columns.Add("ClassName");
                dtReturn.Columns.Add("classId");
                dtReturn.Columns.Add("sectionName");
                dtReturn.Columns.Add("sectionId");
                dtReturn.Columns.Add("MobileNo1");
                dtReturn.Columns.Add("MobileNo2");
                dtReturn.Columns.Add("usedApp");
                dtReturn.Columns.Add("UsedSMS");

                dtReturn.Columns.Add("Message");
                dtReturn.Columns.Add("SentMessageTemplate");
                dtReturn.Columns.Add("title");
                dtReturn.Columns.Add("smsResponse");
                dtReturn.Columns.Add("sentSMS");
                dtReturn.Columns.Add("sentNotification");
                dtReturn.Columns.Add("NotificationResponse");

                // Rows of this table go to the save procedure as @tvp, so the column order and
                // count here are what the procedure receives.
                DataTable dtData = new DataTable();
                dtData.Columns.Add("TransportId");
                dtData.Columns.Add("BranchId");
                dtData.Columns.Add("StudentId");
                dtData.Columns.Add("RouteId");
                dtData.Columns.Add("TerminalId");
                dtData.Columns.Add("Message");
                dtData.Columns.Add("Title");
                dtData.Columns.Add("SentNotification");
                dtData.Columns.Add("NotificationResponse");
                dtData.Columns.Add("IsRead");
                if (dsData != null)
                {
                    if (dsData.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow stuRow in dsData.Tables[0].Rows)
                        {

                            dtReturn.NewRow();
                            // branchId is overwritten on every row, so the send step gets the
                            // branch of the last row read; with no rows it stays 0.
                            branchId = Convert.ToInt32(stuRow[13]);

                            // The source columns are read by index, so this depends on the column
                            // order of the procedure's result. If stuRow[18] is "Main Gate",
                            // Message and SentMessageTemplate both become "Bus has Reached Main
                            // Gate And \n will be ariving to you shortly", and title takes
                            // stuRow[20].
                            dtReturn.Rows.Add(
                                stuRow[0],  //0
                                stuRow[1],
                                stuRow[2],
                                stuRow[3],  //3
                                stuRow[4],
                                stuRow[5],
                                stuRow[6],      //6
                                stuRow[7],
                                stuRow[8],
                                stuRow[9],      //9
                                stuRow[10],
                                stuRow[11],
                                stuRow[12],     //12
                                "Bus has Reached " + stuRow[18] + " And \n will be ariving to you shortly",    //13
                                "Bus has Reached " + stuRow[18] + " And \n will be ariving to you shortly",  //14
                                stuRow[20],
                                "",
                                "",
                                "",
                                ""
                            );

                            dtData.NewRow();
                            // Each Convert.ToInt32 throws on DBNull or on non-numeric text, which
                            // sends control to the catch block. Title here is the terminal name,
                            // the two send-result columns start empty and IsRead is set to 1.
                            dtData.Rows.Add(
                                 Convert.ToInt32(stuRow[14]), //Transport.MessageID
                                 Convert.ToInt32(stuRow[13]), // Transport.branchId
                                 Convert.ToInt32(stuRow[0]), // StudentId                            
                                 Convert.ToInt32(stuRow[19]), //Transport.RouteId
                                 Convert.ToInt32(stuRow[17]), //Transport.TerminalId
                                 "Bus has Reached " + stuRow[18] + " And \n will be ariving to you shortly", //Transport.MessageBody
                                 stuRow[18], //TerminalName
                                 "",
                                 "",
                                 1
                                );
                        }
                    }
                    else
                    {
                        objResponse.responseMessage = "Student record not exist in database";
                    }
                    // From here dsData holds the send result and no longer the query result; its
                    // first table supplies StudentId, SentNotification and NotificationResponse
                    // below.
                    dsData = sendSMSandNotification(dtReturn, "Primary", "Transport", "APP", branchId);
                    returndbExecutableColumnOnly(dsData.Tables[0]);
                }

                objResponse.responseMessage = "Show Student Transport Record";

                // Matches rows by StudentId compared as strings, and copies each student's send
                // outcome into the matching save rows. Every matching dtData row is updated. If
                // the send result has two rows for student 42, the later row's values are the ones
                // kept.
                foreach (DataRow row in dsData.Tables[0].Rows)
                {
                    foreach (DataRow dr in dtData.Rows)
                    {
                        if (Convert.ToString(dr["StudentId"]) == Convert.ToString(row["StudentId"]))
                        {
                            dr["SentNotification"] = Convert.ToString(row["SentNotification"]);
                            dr["NotificationResponse"] = Convert.ToString(row["NotificationResponse"]);
                        }
                    }
                }

                SpParameters spInputStudentNotification = new SpParameters(RdbmsType.SqlServer);
                // SqlDbType.Structured passes the whole dtData table as one table-valued
                // parameter.
                spInputStudentNotification.AddSQL("@tvp", SqlDbType.Structured, dtData, ParameterDirection.Input);
                spInputStudentNotification.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spInputStudentNotification.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "Transport.SaveTerminalNotificationtoStudent", dsData, strTableName, spInputStudentNotification);

                // This is the output code of the save procedure, so a failed save reaches the caller.
                objResponse.responseCode = Convert.ToString(spInputStudentNotification.GetOutputParamValue("@Rcode"));
                // RecordCount is taken from the first table of dsData after the save call.
                objResponse.RecordCount = dsData.Tables[0].Rows.Count;

            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // On any exception the response code is "0" and the message is the exception text,
                // so the caller gets a result object instead of an exception.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }

            return objResponse;
        }
    }
}
