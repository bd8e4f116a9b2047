/*
 * Calls the dbo.ManageDatesheetRecord stored procedure for every datesheet action. It chooses the
 * parameters by the Action text and maps any rows returned into ManageDatesheetBO items. The
 * connection string comes from the application-level "Setting" hashtable, and callers reach the
 * method through the shared _getInstance.
 */
using BusinessLayer.Reportcard.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace BusinessLayer.Reportcard.API
{
    public class ManageDatesheet
    {
        /// <summary>
        /// Shared instance.
        /// </summary>
        private static ManageDatesheet manageDatesheet;

        /// <summary>
        /// Creates the instance on first access and returns that same object on every later access.
        /// </summary>
        public static ManageDatesheet _getInstance
        {
            get
            {
                if (manageDatesheet == null)
                {
                    manageDatesheet = new ManageDatesheet();
                }
                return manageDatesheet;
            }
        }

        public List<ManageDatesheetBO> objManageDatesheetBOList
        {
            get;
            set;
        }

        /// <summary>
        /// Routes save, update, delete and any other Action, which is treated as a read, to one
        /// procedure. The row list in responseObject is set only when the procedure returns rows.
        /// </summary>
        public ResponseManageDatesheetBO AddUpdateGetManageDatesheet(ManageDatesheetBO objManageDatesheetBO)
        {
            // Created before the try, so every path returns a non-null object. On the no-rows
            // path, responseObject stays at its default.
            ResponseManageDatesheetBO objResponseManageDatesheetBO = new ResponseManageDatesheetBO();
            try
            {
                Hashtable hashset = new Hashtable();
                // Taken from the current request's application state; outside a request
                // HttpContext.Current is null, so this throws and the catch returns code "0".
                hashset = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExe = new CommandExecutor(hashset["ConnectionString"].ToString(), true);

                DataSet ds = new DataSet();
                string[] strtables = new string[] { "ManageDatesheet" };

                SpParameters sqlp = new SpParameters(RdbmsType.SqlServer);
                // The raw Action text is passed to the procedure, even though the branches below
                // compare a lower-cased copy.
                sqlp.Add("@Action", DbType.String, objManageDatesheetBO.Action, ParameterDirection.Input);
                // Action is compared after ToLower, so "Save", "SAVE" and "save" all take this
                // branch. A null Action throws here and the catch returns code "0".
                if (objManageDatesheetBO.Action.ToLower() == "save" || objManageDatesheetBO.Action.ToLower() == "update")
                {
                    if (objManageDatesheetBO.Action.ToLower() == "save")
                    {
                        // On save the Id goes as a string, while update and delete send it as
                        // Int32; the value passed is the same property either way.
                        sqlp.Add("@Id", DbType.String, objManageDatesheetBO.Id, ParameterDirection.Input);
                        sqlp.Add("@Class", DbType.String, objManageDatesheetBO.Class, ParameterDirection.Input);
                        sqlp.Add("@ExamId", DbType.String, objManageDatesheetBO.ExamId, ParameterDirection.Input);
                        sqlp.Add("@BranchId", DbType.Int32, objManageDatesheetBO.BranchId, ParameterDirection.Input);
                        sqlp.Add("@Subject", DbType.String, objManageDatesheetBO.Subject, ParameterDirection.Input);
                        sqlp.Add("@Date", DbType.String, objManageDatesheetBO.Date, ParameterDirection.Input);
                    }
                    else
                    {
                        sqlp.Add("@Id", DbType.Int32, objManageDatesheetBO.Id, ParameterDirection.Input);
                        sqlp.Add("@Class", DbType.String, objManageDatesheetBO.Class, ParameterDirection.Input);
                        sqlp.Add("@BranchId", DbType.Int32, objManageDatesheetBO.BranchId, ParameterDirection.Input);
                        sqlp.Add("@ExamId", DbType.String, objManageDatesheetBO.ExamId, ParameterDirection.Input);
                        sqlp.Add("@Subject", DbType.String, objManageDatesheetBO.Subject, ParameterDirection.Input);
                        sqlp.Add("@Date", DbType.String, objManageDatesheetBO.Date, ParameterDirection.Input);
                    }                   
                }
                else if (objManageDatesheetBO.Action.ToLower() == "delete")
                {
                    // A delete sends Subject and Date as DBNull rather than the caller's values,
                    // so only Id, Class, BranchId and ExamId reach the procedure with data.
                    sqlp.Add("@Id", DbType.Int32, objManageDatesheetBO.Id, ParameterDirection.Input);
                    sqlp.Add("@Class", DbType.String, objManageDatesheetBO.Class, ParameterDirection.Input);
                    sqlp.Add("@BranchId", DbType.Int32, objManageDatesheetBO.BranchId, ParameterDirection.Input);
                    sqlp.Add("@ExamId", DbType.String, objManageDatesheetBO.ExamId, ParameterDirection.Input);
                    sqlp.Add("@Subject", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlp.Add("@Date", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else //get
                {
                    // Any Action other than save, update or delete falls here and sends all six
                    // fields as given, including an empty string.
                    sqlp.Add("@Id", DbType.String, objManageDatesheetBO.Id, ParameterDirection.Input);
                    sqlp.Add("@Class", DbType.String, objManageDatesheetBO.Class, ParameterDirection.Input);
                    sqlp.Add("@BranchId", DbType.Int32, objManageDatesheetBO.BranchId, ParameterDirection.Input);
                    sqlp.Add("@ExamId", DbType.String, objManageDatesheetBO.ExamId, ParameterDirection.Input);
                    sqlp.Add("@Subject", DbType.String, objManageDatesheetBO.Subject, ParameterDirection.Input);
                    sqlp.Add("@Date", DbType.String, objManageDatesheetBO.Date, ParameterDirection.Input);
                }
                // Registered after the branch-specific inputs, so every action gets the same pair
                // of output parameters.
                sqlp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The first returned table is named "ManageDatesheet", and only ds.Tables[0] is
                // read below.
                cmdExe.ExecuteDataSet(CommandType.StoredProcedure, "dbo.ManageDatesheetRecord", ds, strtables, sqlp);

                string msgcode = Convert.ToString(sqlp.GetOutputParamValue("@Rcode"));
                string msgstatus = Convert.ToString(sqlp.GetOutputParamValue("@Rmessage"));
                List<ManageDatesheetBO> objManageDatesheetBOList = new List<ManageDatesheetBO>();
                if (ds != null)
                {
                    // With rows, both the mapped list and @Rcode/@Rmessage are returned, and
                    // RecordCount is the row count; four rows give RecordCount 4.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // BranchId and Id are converted with Convert.ToInt32, so a DBNull in
                            // either column throws and the whole call ends in the catch. The
                            // string columns become empty strings instead.
                            objManageDatesheetBOList.Add(new ManageDatesheetBO
                            {
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                Id = Convert.ToInt32(row["Id"]),
                                Class = Convert.ToString(row["Class"]),
                                ExaminationName = Convert.ToString(row["ExaminationName"]),
                                ExamTime = Convert.ToString(row["ExamTime"]),
                                ExaminationCenter = Convert.ToString(row["ExaminationCenter"]),
                                Subject = Convert.ToString(row["Subject"]),
                                Date = Convert.ToString(row["Date"])
                            });
                        }
                        objResponseManageDatesheetBO.responseObject = objManageDatesheetBOList;
                        objResponseManageDatesheetBO.responseCode = msgcode;
                        objResponseManageDatesheetBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseManageDatesheetBO.responseMessage = msgstatus;
                    }
                    else
                    {
                        // With no rows the code and message are copied, so callers can read
                        // @Rcode after a save, update or delete that returns no rows.
                        objResponseManageDatesheetBO.responseCode = msgcode;
                        objResponseManageDatesheetBO.responseMessage = msgstatus;
                        objResponseManageDatesheetBO.RecordCount = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                // The catch reuses the object made before the try and overwrites its code, count
                // and message with "0", 0 and the exception text.
                objResponseManageDatesheetBO.responseCode = "0";
                objResponseManageDatesheetBO.RecordCount = 0;
                objResponseManageDatesheetBO.responseMessage = ex.Message;
            }


            return objResponseManageDatesheetBO;
        }


    }
}
