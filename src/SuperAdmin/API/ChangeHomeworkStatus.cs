/*
 * Runs two superadmin homework operations, each calling one SQL Server stored procedure through
 * CommandExecutor and turning the first result table into HomeworkList items.
 * GetHomeworkListByClassId only reads homework by date and class. BlockOrUnblockHomeworkStatus
 * also sends a table-valued list of homework ids with their new status, then maps the rows the
 * procedure returns in the same way. Both read the connection string from the "Setting" hashtable
 * in HttpContext application state, so without a current HTTP context the call ends in the catch
 * block. Every outcome comes back in a ResponseChangeHomeworkStatusBO rather than as an exception,
 * and a lazily created shared instance is available through _getInstance.
 */
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Linq;
using System.Web;


/// <summary>
/// Description:This class is used to interact with database and getting DataSet
/// </summary>

namespace BusinessLayer.SuperAdmin.API
{
    public class ChangeHomeworkStatus
    {
        /// <summary>
        /// Created on the first read of _getInstance and returned on every later read. Both methods
        /// keep their working data in locals, so callers sharing this instance do not see each
        /// other's rows.
        /// </summary>
        private static ChangeHomeworkStatus changeHomeworkStatus;

        public List<HomeworkList> objHomeworkList { get; set; }

        public static ChangeHomeworkStatus _getInstance
        {
            get
            {
                if (changeHomeworkStatus == null)
                {
                    changeHomeworkStatus = new ChangeHomeworkStatus();
                }
                return changeHomeworkStatus;
            }
        }


        /// <summary>
        /// Reads homework for the given HomeworkDate and ClassId. On rows it copies the procedure's
        /// Rcode and Rmessage into the response; on zero rows or any exception it reports code "0"
        /// with its own message.
        /// </summary>
        public ResponseChangeHomeworkStatusBO GetHomeworkListByClassId(ChangeHomeworkStatusBO objChangeHomeworkStatusBO)
        {
            ResponseChangeHomeworkStatusBO responseChangeHomeworkStatusBO = new ResponseChangeHomeworkStatusBO();
            try
            {
                //Initilizing the object of DataSet class
                DataSet dsMain = new DataSet();

                //Initilizing the varaible of tables to set Table name in the dataset
                string[] Tables;

                //Initilizing the object of Hashtable class
                System.Collections.Hashtable htParameters = new System.Collections.Hashtable();

                //Assiging the connectionstring from webconfig file to connectionString variable
                string connectionString = (string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                //Initilizing the object of CommandExecutor class 
                CommandExecutor cmdExec = new CommandExecutor(connectionString, true);


                //Setting table name inside dataset object
                dsMain = new DataSet();
                // The name is given to the filled table, but results are read back by position
                // through Tables[0], so this name does not affect the row mapping.
                Tables = new string[] { "Student Master" };

                //Initilizing the object of SpParameters class
                SpParameters p = new SpParameters(RdbmsType.SqlServer);

                //Passing the parameter values to SpParameters p class
                p.Add("@HomeworkDate", DbType.String, objChangeHomeworkStatusBO.HomeworkDate, ParameterDirection.Input);
                p.Add("@ClassId", DbType.Int32, objChangeHomeworkStatusBO.ClassId, ParameterDirection.Input);
                // Rcode and Rmessage are outputs the procedure sets; they are read after execution
                // but reach the response only when at least one row comes back.
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                //Calling ExecuteDataSet method of cmdExec class to Getting DataSet
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.GetHomeworkDetails", dsMain, Tables, p);
                // Convert.ToString gives an empty string for null or DBNull, so a procedure that
                // leaves these outputs unset yields "" rather than an exception.
                string responseCode = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(p.GetOutputParamValue("@Rmessage"));
                // The list is local to the call, so concurrent calls on the shared instance from
                // _getInstance keep their own rows.
                List<HomeworkList> objHomeworkList = new List<HomeworkList>();
                if (dsMain != null)
                {
                    // With zero rows the procedure's own code and message are dropped and replaced
                    // by the fixed "0" result below.
                    if (dsMain.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in dsMain.Tables[0].Rows)
                        {
                            // A DBNull in HomeworkId makes Convert.ToInt32 throw, which lands in
                            // the catch block; DBNull in the string columns becomes "".
                            objHomeworkList.Add(new HomeworkList
                            {

                                HomeworkId = Convert.ToInt32(row["HomeworkId"]),
                                HomeworkMessage = Convert.ToString(row["HomeworkMessage"]),
                                SentMessageTemplate = Convert.ToString(row["SentMessageTemplate"]),
                                Status = Convert.ToString(row["Status"]),
                                UploadDate = Convert.ToString(row["UploadDate"])

                            });
                        }
                        // The rows are wrapped in a one-element list, e.g. 3 result rows give
                        // RecordCount 3 and a single ChangeHomeworkStatusBO whose homeworkList
                        // holds 3 items.
                        List<ChangeHomeworkStatusBO> response = new List<ChangeHomeworkStatusBO>();
                        response.Add(new ChangeHomeworkStatusBO
                        {
                            homeworkList = objHomeworkList
                        });
                        responseChangeHomeworkStatusBO.responseCode = responseCode;
                        responseChangeHomeworkStatusBO.responseMessage = responseMessage;
                        responseChangeHomeworkStatusBO.RecordCount = dsMain.Tables[0].Rows.Count;
                        responseChangeHomeworkStatusBO.responseObject = response;

                    }
                    else
                    {
                        // Code "0" is shared with the exception path, so callers can tell an empty
                        // result from a failure only by the message.
                        responseChangeHomeworkStatusBO.responseMessage = "Recorc not exist in database";
                        responseChangeHomeworkStatusBO.RecordCount = 0;
                        responseChangeHomeworkStatusBO.responseCode = "0";
                    }
                }


            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Only code and message are set here; RecordCount and responseObject keep whatever
                // values the new response object started with.
                responseChangeHomeworkStatusBO.responseCode = "0";
                responseChangeHomeworkStatusBO.responseMessage = ex.Message;
            }
            return responseChangeHomeworkStatusBO;
        }

        /// <summary>
        /// Applies the status for each homework id in homeworkStatusList for the given date and
        /// class, then returns the homework rows the procedure sends back, mapped as in
        /// GetHomeworkListByClassId.
        /// </summary>
        public ResponseChangeHomeworkStatusBO BlockOrUnblockHomeworkStatus(ChangeHomeworkStatusBO objChangeHomeworkStatusBO)
        {
            ResponseChangeHomeworkStatusBO responseChangeHomeworkStatusBO = new ResponseChangeHomeworkStatusBO();
            try
            {
                //Initilizing the object of DataSet class
                DataSet dsMain = new DataSet();
                // Columns added by name alone are string-typed, and SqlClient maps a DataTable
                // parameter to the table type by column position, so HomeworkId must stay first
                // and status second.
                DataTable changeHomeworkStatusList = new DataTable();
                changeHomeworkStatusList.Columns.Add("HomeworkId");
                changeHomeworkStatusList.Columns.Add("status");
                //Initilizing the varaible of tables to set Table name in the dataset
                string[] Tables;

                //Initilizing the object of Hashtable class
                System.Collections.Hashtable htParameters = new System.Collections.Hashtable();

                //Assiging the connectionstring from webconfig file to connectionString variable
                string connectionString = (string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                //Initilizing the object of CommandExecutor class 
                CommandExecutor cmdExec = new CommandExecutor(connectionString, true);


                //Setting table name inside dataset object
                dsMain = new DataSet();
                Tables = new string[] { "Student Master" };

                //Initilizing the object of SpParameters class
                SpParameters p = new SpParameters(RdbmsType.SqlServer);

                // A null homeworkStatusList throws here and is reported through the catch block
                // with code "0"; an empty list sends a table with no rows.
                foreach (HomeworkStatusList item in objChangeHomeworkStatusBO.homeworkStatusList)
                {
                    // Each item becomes one row, e.g. two items give a two-row @HomeworkIdList.
                    changeHomeworkStatusList.Rows.Add(item.HomeworkId, item.status);
                }

                //Passing the parameter values to SpParameters p class
                p.Add("@HomeworkDate", DbType.String, objChangeHomeworkStatusBO.HomeworkDate, ParameterDirection.Input);
                p.Add("@ClassId", DbType.Int32, objChangeHomeworkStatusBO.ClassId, ParameterDirection.Input);
                // AddSQL is used because a Structured table-valued parameter has no DbType
                // equivalent for Add.
                p.AddSQL("@HomeworkIdList", System.Data.SqlDbType.Structured, changeHomeworkStatusList, ParameterDirection.Input);
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                //Calling ExecuteDataSet method of cmdExec class to Getting DataSet
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.BlockUnBlockHomewok", dsMain, Tables, p);
                // Read after the call, as with GetHomeworkListByClassId, and copied to the
                // response only on the non-empty branch.
                string responseCode = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(p.GetOutputParamValue("@Rmessage"));
                List<HomeworkList> objHomeworkList = new List<HomeworkList>();
                if (dsMain != null)
                {
                    // The result set is read by the same column names as the list query, so the
                    // procedure must return HomeworkId, HomeworkMessage, SentMessageTemplate,
                    // Status and UploadDate.
                    if (dsMain.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in dsMain.Tables[0].Rows)
                        {
                            objHomeworkList.Add(new HomeworkList
                            {

                                HomeworkId = Convert.ToInt32(row["HomeworkId"]),
                                HomeworkMessage = Convert.ToString(row["HomeworkMessage"]),
                                SentMessageTemplate = Convert.ToString(row["SentMessageTemplate"]),
                                Status = Convert.ToString(row["Status"]),
                                UploadDate = Convert.ToString(row["UploadDate"])

                            });
                        }
                        List<ChangeHomeworkStatusBO> response = new List<ChangeHomeworkStatusBO>();
                        response.Add(new ChangeHomeworkStatusBO
                        {
                            homeworkList = objHomeworkList
                        });
                        responseChangeHomeworkStatusBO.responseCode = responseCode;
                        responseChangeHomeworkStatusBO.responseMessage = responseMessage;
                        responseChangeHomeworkStatusBO.RecordCount = dsMain.Tables[0].Rows.Count;
                        responseChangeHomeworkStatusBO.responseObject = response;

                    }
                    else
                    {
                        // As in the read method, zero returned rows give code "0" even if the
                        // procedure set its own Rcode and Rmessage.
                        responseChangeHomeworkStatusBO.responseMessage = "Recorc not exist in database";
                        responseChangeHomeworkStatusBO.RecordCount = 0;
                        responseChangeHomeworkStatusBO.responseCode = "0";
                    }
                }


            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Any failure, including a missing application setting or a conversion error, ends
                // here with code "0" and the exception's message.
                responseChangeHomeworkStatusBO.responseCode = "0";
                responseChangeHomeworkStatusBO.responseMessage = ex.Message;
            }
            return responseChangeHomeworkStatusBO;
        }
    }
}
