/*
 * Sends one live-location report for a transport shift route to the
 * Transport.AddGetTransportLiveLocation stored procedure and maps the returned rows into a
 * response. The last entry of transportLiveLocationList supplies the route id, coordinates and
 * distance. A single returned row triggers the bus-start notification inside the try. A non-zero
 * @Reached output triggers the next-terminal notification after the catch, outside the error
 * handling.
 */
using BusinessLayer.Transport.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;

using System.Web;
using System.Web.UI;
using System.Collections;

using BusinessLayer.CommonClass;
using BusinessLayer.Transport;

namespace BusinessLayer.Transport.API
{
    /// <summary>
    /// The method keeps its working values in locals, so calls do not pass request data to each
    /// other through the shared instance.
    /// </summary>
    public class TransportLiveLocation
    {
        private static TransportLiveLocation objectTransportLiveLocation;
        public static TransportLiveLocation _getInstance
        {
            get
            {
                if (objectTransportLiveLocation == null)
                {
                    objectTransportLiveLocation = new TransportLiveLocation();
                }

                return objectTransportLiveLocation;
            }
        }

        public List<TransportLiveLocationList> objTransportLiveLocationList { get; set; } = null;

        private string Latitude = "";
        private string LongLatitude = "";
        private int Reached;
        private int TrsRoute;
        public BusinessLayer.Transport.BO.ResponseTransportLiveLocationBO AddGetTransportLiveLocation(TransportLiveLocationBO objTransportLiveLocationBO)
        {

            DataSet dsItems = new DataSet();
            string Latitude = "";
            string LongLatitude = "";
            // Declared before the try so that the notification block after the catch can read
            // them. If an exception occurs before @Reached is read, Reached stays 0 and no
            // next-terminal notification is sent.
            int Reached = 0;
            int TrsRoute = 0;
            string code = "";
            string message = "";
            DataTable dt3 = new DataTable();
            BusinessLayer.Transport.BO.ResponseTransportLiveLocationBO objResponse = new BusinessLayer.Transport.BO.ResponseTransportLiveLocationBO();
            try
            {


                System.Collections.Hashtable hshOutput = new System.Collections.Hashtable();
                var _db = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] tableName = { "TransportMaster" };

                SpParameters objSpParameters = new dal.SpParameters(RdbmsType.SqlServer);
                int transportShiftRouteRelationId = 0;
                // Sent as is when the list is empty; the route id then stays 0 and the coordinates
                // stay empty strings.
                string distance = "0";

                // Each entry overwrites the previous values, so only the last one reaches the
                // procedure. A null list throws into the catch.
                foreach (var i in objTransportLiveLocationBO.transportLiveLocationList)
                {
                    transportShiftRouteRelationId = i.TransportShiftRouteRelationId;
                    TrsRoute = i.TransportShiftRouteRelationId;
                    Latitude = i.Latitude;
                    LongLatitude = i.LongLatitude;
                    string UploadDateTime = i.UploadDateTime;
                    distance = i.Distance;

                }

                objSpParameters.Add("@Action", DbType.String, objTransportLiveLocationBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@TRSRoundId", DbType.Int32, transportShiftRouteRelationId, ParameterDirection.Input);
                objSpParameters.Add("@Latitude", DbType.String, Latitude, ParameterDirection.Input);
                objSpParameters.Add("@LongLatitude", DbType.String, LongLatitude, ParameterDirection.Input);
                objSpParameters.Add("@Distance", DbType.String, distance, ParameterDirection.Input);
                // CreatedBy is sent as a string here and is also passed to both notification
                // calls.
                objSpParameters.Add("@CreatedBY", DbType.String, objTransportLiveLocationBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Reached", DbType.Int16, 0, ParameterDirection.Output);

                _db.ExecuteDataSet(CommandType.StoredProcedure, "Transport.AddGetTransportLiveLocation", dsItems, tableName, objSpParameters);

                List<TransportLiveLocationList> objTransportLiveLocationList = new List<TransportLiveLocationList>();
                code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                message = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // Any non-zero @Reached value triggers the next-terminal notification below.
                Reached =  Convert.ToInt16(objSpParameters.GetOutputParamValue("@Reached"));

                if (dsItems != null)
                {
                    // Rows are read by column name: TRSRoundId becomes
                    // TransportShiftRouteRelationId and UploadDate becomes UploadDateTime as text.
                    if (dsItems.Tables[0].Rows.Count > 0)
                    {


                        foreach (DataRow dr in dsItems.Tables[0].Rows)
                        {
                            {
                                objTransportLiveLocationList.Add(new BusinessLayer.Transport.BO.TransportLiveLocationList
                                {
                                    TransportShiftRouteRelationId = Convert.ToInt32(dr["TRSRoundId"]),
                                    Id = Convert.ToInt32(dr["Id"]),
                                    Latitude = Convert.ToString(dr["Latitude"]),
                                    LongLatitude = Convert.ToString(dr["LongLatitude"]),
                                    UploadDateTime = Convert.ToString(dr["UploadDate"]),
                                    Distance = Convert.ToString(dr["Distance"])

                                });


                            }

                        }
                    }

                    List<TransportLiveLocationBO> objTransportLiveLocationBOList = new List<TransportLiveLocationBO>();

                    objTransportLiveLocationBOList.Add(new TransportLiveLocationBO
                    {
                        transportLiveLocationList = objTransportLiveLocationList

                    });
                    objResponse.responseCode = code;
                    // A value of exactly 1 here triggers the bus-start notification that follows.
                    objResponse.RecordCount = dsItems.Tables[0].Rows.Count;

                    objResponse.responseObject = objTransportLiveLocationBOList;
                    objResponse.responseMessage = message;

                }

                // Runs only when exactly one row came back; zero rows or two or more skip it.
                // Because this call is inside the try, a failure here turns the response into code
                // "0" with the exception text.
                if (objResponse.RecordCount == 1)
                {

                    SendTransportNotification objSend = new SendTransportNotification();
                    objSend.SendBusStartNotificationToStudents(TrsRoute, objTransportLiveLocationBO.CreatedBy);
                }

            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;

            }


            #region Transport Message Notification

            // Placed after the catch, so it still runs when the try failed after @Reached was
            // read. Any exception it throws reaches the caller instead of becoming a response.
            if(Reached != 0)
            { 

                SendTransportNotification objSend = new SendTransportNotification();
                objSend.SendNotificationToNextTerminalStudents(TrsRoute, objTransportLiveLocationBO.CreatedBy);
            }

            #endregion


            return objResponse;
        }
    }
}
