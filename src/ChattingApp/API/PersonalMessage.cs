/*
 * Holds two personal-chat calls that share one pattern: fill stored procedure parameters, run the
 * procedure, read @Rcode and @Rmessage, and map the first result table into PersonalMessageBO
 * records. The first call sends and receives one-to-one messages by action. The second returns
 * per-student chat summaries for a class and section. Unlike the group calls, each puts the flat
 * list straight into responseObject without a wrapper object. Each call turns any exception into
 * code "0" with the exception text and a null responseObject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.ChattingApp.BO;
using BusinessLayer.CommonClass;
using System.Collections;
using System.Web;
using System.Transactions;
using System.Configuration;
using dal;


namespace BusinessLayer.ChattingApp.API
{
    /// <summary>
    /// One lazily created instance serves all callers, and neither method writes to the
    /// objPersonalMessage2 property.
    /// </summary>
    public 
        class PersonalMessage
    {
        private static PersonalMessage personalmessage;
        public static PersonalMessage _getInstance
        {
            get
            {

                if (personalmessage == null)
                {
                    personalmessage = new PersonalMessage();
                }
                return personalmessage;
            }
        }
        public List<PersonalMessageBO> objPersonalMessage2 { get; set; }

        public ResponsePersonalMessageBO getsavedeletePersonalMessage(PersonalMessageBO objPersonalMessage)
        {
            // This local shadows the property of the same name, so results never reach the shared
            // instance.
            List<PersonalMessageBO> objPersonalMessage2;
            ResponsePersonalMessageBO objResponse = new ResponsePersonalMessageBO();
            try
            {
                String myConnectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objSql = new CommandExecutor(myConnectionString, true);

                DataSet objData = new DataSet();
                // This label only names the result table in objData; the procedure run is
                // SaveGetDeletePersonalMsg.
                String[] Tablename = { "Category Master" };

                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                 sp.Add("@Action", DbType.String, objPersonalMessage.Action, ParameterDirection.Input);
                 sp.Add("@Msg", DbType.String, objPersonalMessage.Message, ParameterDirection.Input);
                 sp.Add("@SenderType", DbType.String, objPersonalMessage.SenderType, ParameterDirection.Input);
                  sp.Add("@FilePath", DbType.String, objPersonalMessage.FilePath, ParameterDirection.Input);
                  sp.Add("@ReciverType", DbType.String, objPersonalMessage.ReciverType, ParameterDirection.Input);
                  sp.Add("@ReciverId", DbType.Int32, objPersonalMessage.ReciverId, ParameterDirection.Input);
                 sp.Add("@SenderId", DbType.Int32, objPersonalMessage.SenderId, ParameterDirection.Input);
                 sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                 sp.Add("@MessageId", DbType.Int32, objPersonalMessage.MessageId, ParameterDirection.Input);               
                 sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                 sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                 objSql.ExecuteDataSet(CommandType.StoredProcedure, "[ChattingApp].[SaveGetDeletePersonalMsg]", objData, Tablename, sp);
                // A null or DBNull output converts to "", not to an error.
                String rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                String rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));                
                objPersonalMessage2 = new List<PersonalMessageBO>();


                if (objData != null)
                {
                    if (objData.Tables.Count > 0)
                    {
                        // Rows of the first table become messages. isActive is found by a
                        // case-insensitive column lookup, and Convert.ToBoolean maps a bit or any
                        // non-zero number to true. A DBNull there, or in any int column, throws
                        // and fails the whole call.
                        foreach (DataRow row in objData.Tables[0].Rows)
                        {
                            objPersonalMessage2.Add(new PersonalMessageBO
                            {
                                
                                SenderId = Convert.ToInt32(row["SenderId"]),                              
                                ReciverId = Convert.ToInt32(row["ReciverId"]),
                                ReciverType = Convert.ToString(row["ReciverType"]),
                                SenderType = Convert.ToString(row["SenderType"]),                               
                                FilePath = Convert.ToString(row["FilePath"]),
                                Message = Convert.ToString(row["Message"]),
                                SentDate = Convert.ToString(row["SentDate"]),
                                DeleteDate = Convert.ToString(row["DeleteDate"]),
                                IsActive = Convert.ToBoolean(row["isActive"]),
                                MessageId = Convert.ToInt32(row["MessageId"]),
                            });
                          

                        }
                    }
                    // RecordCount equals the first table's row count, for example 5 messages
                    // giving 5.
                    objResponse.RecordCount = objData.Tables.Count > 0 ? objData.Tables[0].Rows.Count : 0;
                }
                else
                {
                    objResponse.RecordCount = 0;

                }


                objResponse.responseCode = rcode;
                objResponse.responseMessage = rmessage;
                // responseObject is the flat message list, empty when the table has no rows.
                objResponse.responseObject = objPersonalMessage2;

                return objResponse;
            }
            catch (Exception e)
            {
                // responseObject stays null here, so callers must check the code before reading
                // the list.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = e.Message;

            }
            return objResponse;

        }


        public ResponsePersonalMessageBO GetStudentsListforchat(PersonalMessageBO objPersonalMessage)
        {
            List<PersonalMessageBO> objPersonalMessage2;
            ResponsePersonalMessageBO objResponse = new ResponsePersonalMessageBO();
            try
            {
                String myConnectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objSql = new CommandExecutor(myConnectionString, true);

                DataSet objData = new DataSet();
                String[] Tablename = { "ChatsList" };

                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Only these three inputs plus the two outputs are passed; no action or IP address
                // is sent.
                sp.Add("@StaffMasterId", DbType.String, objPersonalMessage.SenderId, ParameterDirection.Input);                
                sp.Add("@SectionId", DbType.Int32, objPersonalMessage.SectionId, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objPersonalMessage.ClassId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                objSql.ExecuteDataSet(CommandType.StoredProcedure, "[ChattingApp].[GetAllStudentsChats]", objData, Tablename, sp);
                String rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                String rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                objPersonalMessage2 = new List<PersonalMessageBO>();


                if (objData != null)
                {
                    if (objData.Tables.Count > 0)
                    {
                        // Each row becomes one student's chat summary. StudentMasterId is kept as
                        // a string, and SenderId goes through Convert.ToInt32, so a DBNull there
                        // throws and fails the whole call.
                        foreach (DataRow row in objData.Tables[0].Rows)
                        {
                            objPersonalMessage2.Add(new PersonalMessageBO
                            {
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),                              
                                StudentMasterId = Convert.ToString(row["StudentMasterId"]),
                                ClassName = Convert.ToString(row["ClassName"]),                              
                                SectionName = Convert.ToString(row["SectionName"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                RecivedMessages = Convert.ToString(row["RecivedMessages"]),
                                lastMessage = Convert.ToString(row["lastMessage"]),
                                SenderId = Convert.ToInt32(row["SenderId"]),
                                FilePath = Convert.ToString(row["FilePath"]),
                                SentDate = Convert.ToString(row["SentDate"]),

                            });
                        }
                    }
                    // For example, a section of 30 students listed by the procedure gives
                    // RecordCount 30.
                    objResponse.RecordCount = objData.Tables.Count > 0 ? objData.Tables[0].Rows.Count : 0;
                }
                else
                {
                    objResponse.RecordCount = 0;

                }


                objResponse.responseCode = rcode;
                objResponse.responseMessage = rmessage;
                objResponse.responseObject = objPersonalMessage2;

                return objResponse;
            }
            catch (Exception e)
            {
                // On any exception the list built so far is dropped, and only code "0" and the
                // message are returned.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = e.Message;

            }
            return objResponse;

        }


    }
}
