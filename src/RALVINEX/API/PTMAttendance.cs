/*
 * Reads and saves PTM attendance for one class, section and branch on a given date through two
 * stored procedures, and wraps each outcome in a ResponsePTMAttendanceBO. Both methods take the
 * connection string from the web application's "Setting" table, so they need a live ASP.NET
 * request where HttpContext.Current is set. The read turns each returned student row into a
 * PTMList item. The save sends every student's status and remarks as one table-valued parameter.
 * Neither method lets an exception escape: a failure becomes responseCode "0" with the exception
 * message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.RALVINEX.BO;
using dal;
using System.Collections;
using BusinessLayer.CommonClass;

namespace BusinessLayer.RALVINEX.API
{
    public class PTMAttendance
    {
        /// <summary>
        /// Holds the shared instance handed out by _getInstance; it stays null until that getter is
        /// first read.
        /// </summary>
        private static PTMAttendance objPTMAttendance;
        /// <summary>
        /// Creates one instance on first use and returns that same instance afterwards.
        /// </summary>
        public static PTMAttendance _getInstance
        {
            get
            {
                if (objPTMAttendance == null)
                {
                    objPTMAttendance = new PTMAttendance();
                }
                return objPTMAttendance;
            }
        }

        public List<PTMList> objPTMList { get; set; }
        public ResponsePTMAttendanceBO GetPTMStudentAttendance(PTMAttendanceBO objPTMAttendanceBO)
        {
            ResponsePTMAttendanceBO responsePTMAttendanceBO = new ResponsePTMAttendanceBO();
            try
            {
                DataSet dstResult = new DataSet();

                Hashtable htab = new Hashtable();
                // Outside an HTTP request HttpContext.Current is null, so this line throws and the
                // catch turns it into a "0" response.
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Names the table that ExecuteDataSet loads into dstResult, so the procedure's
                // first result set is reached as Tables[0].
                String[] strTbl = { "StudentMaster" };
                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);
                objSpPara.Add("@ClassId", DbType.Int32, objPTMAttendanceBO.ClassId, ParameterDirection.Input);
                objSpPara.Add("@BranchId", DbType.Int32, objPTMAttendanceBO.BranchId, ParameterDirection.Input);
                objSpPara.Add("@SectionId", DbType.Int32, objPTMAttendanceBO.SectionId, ParameterDirection.Input);
                objSpPara.Add("@AttendanceDate", DbType.String, objPTMAttendanceBO.AttendanceDate, ParameterDirection.Input);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetPTMStudentAttendance", dstResult, strTbl, objSpPara);
                List<PTMList> objPTMList = new List<PTMList>();
                string responseCode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));
                if (dstResult != null)
                {
                    // If the procedure returns no result set, Tables[0] throws and the catch
                    // reports the exception message instead of "Record not exist".
                    if (dstResult.Tables[0].Rows.Count > 0)
                    {

                        // Convert.ToString turns DBNull cells into empty strings, but a column the
                        // procedure does not return makes the indexer throw and ends in the catch.
                        foreach (DataRow objDR in dstResult.Tables[0].Rows)
                        {
                            objPTMList.Add(new PTMList
                            {
                                StudentId = Convert.ToString(objDR["StudentId"]),
                                StudentName = Convert.ToString(objDR["StudentName"]),
                                FatherName = Convert.ToString(objDR["FatherName"]),
                                MobileNo1 = Convert.ToString(objDR["MobileNo1"]),
                                AdmissionNumber = Convert.ToString(objDR["AdmissionNumber"]),
                                RollNo = Convert.ToString(objDR["RollNo"]),
                                ImagePath = Convert.ToString(objDR["ImagePath"]),
                                ClassName = Convert.ToString(objDR["ClassName"]),
                                SectionName = Convert.ToString(objDR["SectionName"]),
                                AttendanceDate = Convert.ToString(objDR["AttendanceDate"]),
                                AttendanceStatus = Convert.ToString(objDR["AttendanceStatus"]),
                                Remarks = Convert.ToString(objDR["Remarks"])
                            });
                            // This runs inside the row loop, so each pass wraps the same growing
                            // list again and resets every response field. After the last row,
                            // responseObject holds one PTMAttendanceBO whose PTMList has all rows:
                            // three rows give RecordCount 3 and three items.
                            List<PTMAttendanceBO> lPTMAttendanceBO = new List<PTMAttendanceBO>();
                            lPTMAttendanceBO.Add(new PTMAttendanceBO { PTMList = objPTMList });

                            responsePTMAttendanceBO.responseCode = responseCode;
                            responsePTMAttendanceBO.RecordCount = dstResult.Tables[0].Rows.Count;
                            responsePTMAttendanceBO.responseObject = lPTMAttendanceBO;
                            responsePTMAttendanceBO.responseMessage = responseMessage;
                        }
                    }
                    else
                    {
                        // An empty result table reports "0" with a fixed message and leaves
                        // responseObject unset, whatever @Rcode held.
                        responsePTMAttendanceBO.responseCode = "0";
                        responsePTMAttendanceBO.RecordCount = 0;
                        responsePTMAttendanceBO.responseMessage = "Record not exist in database";
                    }

                }
            }
            catch (Exception ex)
            {
                // RecordCount is reset because the loop may already have set it before a later row
                // failed.
                responsePTMAttendanceBO.responseCode = "0";
                responsePTMAttendanceBO.RecordCount = 0;
                responsePTMAttendanceBO.responseMessage = ex.Message;
            }
            return responsePTMAttendanceBO;
        }

        /// <summary>
        /// Sends the attendance status and remarks of every listed student for one class, branch,
        /// section and date to SaveUpdatePTMAttendance in a single call, with the creating user and
        /// the caller's IP. On success only responseCode and responseMessage come from the
        /// procedure; RecordCount and responseObject stay unset.
        /// </summary>
        public ResponsePTMAttendanceBO SaveUpdatePTMAttendance(PTMAttendanceBO objPTMAttendanceBO)
        {
            ResponsePTMAttendanceBO responsePTMAttendanceBO = new ResponsePTMAttendanceBO();
            try
            {
                DataTable dtPTMAttendance = new DataTable();
                // SQL Server matches the columns of a table-valued parameter by position, so these
                // three must stay in the order of the procedure's table type.
                dtPTMAttendance.Columns.Add("StudentId");
                dtPTMAttendance.Columns.Add("AttendanceStatus");
                dtPTMAttendance.Columns.Add("Remarks");
                // A null PTMList throws here and is reported through the catch; an empty list
                // sends an empty table.
                foreach (PTMList objSR in objPTMAttendanceBO.PTMList)
                {
                    dtPTMAttendance.Rows.Add(objSR.StudentId, objSR.AttendanceStatus,objSR.Remarks);
                }
                Hashtable htab = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);
                objSpPara.Add("@ClassId", DbType.Int32, objPTMAttendanceBO.ClassId, ParameterDirection.Input);
                objSpPara.Add("@BranchId", DbType.Int32, objPTMAttendanceBO.BranchId, ParameterDirection.Input);
                objSpPara.Add("@SectionId", DbType.Int32, objPTMAttendanceBO.SectionId, ParameterDirection.Input);
                objSpPara.Add("@AttendanceDate", DbType.String, objPTMAttendanceBO.AttendanceDate, ParameterDirection.Input);
                // AddSQL is used because a structured table type is a SqlDbType with no DbType
                // equivalent.
                objSpPara.AddSQL("@tpPTMAttendance", SqlDbType.Structured, dtPTMAttendance, ParameterDirection.Input);
                objSpPara.Add("@Createdby", DbType.Int32, objPTMAttendanceBO.CreatedBy, ParameterDirection.Input);
                objSpPara.Add("@ipAddress", DbType.String,CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Runs with no result set; the outcome is read only from the output parameters
                // below.
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveUpdatePTMAttendance", objSpPara);
                List<PTMList> objPTMList = new List<PTMList>();
                string responseCode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));

                responsePTMAttendanceBO.responseCode = responseCode;
                responsePTMAttendanceBO.responseMessage = responseMessage;
            }
            catch (Exception ex)
            {
                responsePTMAttendanceBO.responseCode = "0";
                responsePTMAttendanceBO.RecordCount = 0;
                responsePTMAttendanceBO.responseMessage = ex.Message;
            }
            return responsePTMAttendanceBO;
        }
    }
}
