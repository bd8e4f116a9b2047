/*
 * Fetches the rows that the Parent.GetParentAnniversarySMSList stored procedure returns for a
 * given student id and packages them as a ResponseParentAnniversaryBO. Callers get a lazily built
 * shared instance from _getInstance. The one public method takes the connection string from
 * application state, executes the procedure with the student id as input and two output
 * parameters, copies each row into a ParentAnniversaryList entry, and then copies in the
 * procedure's code and the table's row count. Any thrown exception becomes code "0" plus the
 * exception message in the returned object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using Microsoft.SqlServer.Server;
using System.Web;
using dal;
using BusinessLayer.Parent.BO;


namespace BusinessLayer.Parent.API
{
    public class ParentAnniversary
    {
        /// <summary>
        /// Assigned the first time _getInstance is read; later reads return the same object.
        /// </summary>
        private static ParentAnniversary parentAnniversary;
        public static ParentAnniversary _getInstance
        {
            get
            {
                if (parentAnniversary == null)
                {
                    parentAnniversary = new ParentAnniversary();
                }
                return parentAnniversary;
            }
        }
        public List<ParentAnniversaryList> objParentAnniversaryList { get; set; }
        public ResponseParentAnniversaryBO GetUpcomingParentAnniversaryList(ParentAnniversaryBO objParentAnniversaryBO)
        {
            ResponseParentAnniversaryBO response = new ResponseParentAnniversaryBO();
            try
            {
                int StudentId = objParentAnniversaryBO.StudentId;
                Hashtable htBusiness = new Hashtable();
                CommandExecutor cmd;
                // Application["Setting"] must hold a Hashtable with a "ConnectionString" string
                // entry; a missing entry or a missing HttpContext throws here and is reported
                // through the catch.
                cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tablenames = new string[] { "Student Master" };
                SpParameters sqlParameter = new SpParameters(RdbmsType.SqlServer);
                sqlParameter.Add("@StudentId", DbType.Int32, objParentAnniversaryBO.StudentId, ParameterDirection.Input);
                // Both output parameters need their initial values only so that they can be
                // registered; the procedure's results are read back after execution.
                sqlParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The rows are loaded into ds under the name "Student Master", but the mapping
                // below uses index 0.
                cmd.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Parent.GetParentAnniversarySMSList", ds, tablenames, sqlParameter);
                // The Int16 output code is converted to its text form, for example 0 becomes "0",
                // and that text is returned as responseCode.
                string responseCode = Convert.ToString(sqlParameter.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sqlParameter.GetOutputParamValue("@Rmessage"));
                List<ParentAnniversaryList> objParentAnniversaryList = new List<ParentAnniversaryList>();

                if (ds != null)
                {
                    // Tables[0] throws when the procedure returned no result set; the catch then
                    // supplies code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // A DBNull in any Convert.ToString column yields an empty string, for
                            // example a parent with no anniversaryDate gets "", while a DBNull
                            // StudentId throws InvalidCastException and ends the whole call in the
                            // catch.
                            objParentAnniversaryList.Add(new ParentAnniversaryList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                anniversaryDate = Convert.ToString(dr["anniversaryDate"]),

                            }); ;
                        }
                    }
                    else
                    {
                        // Only the message is set here; the code still flows in from the procedure
                        // afterwards, and the returned wrapper holds an empty list with
                        // RecordCount 0.
                        response.responseMessage = "No anyone student's Parent have Anniversary in upcoming 30 days";
                    }

                }
                else
                {
                    response.responseCode = "0";
                    response.responseMessage = "Something bed happend";
                    response.RecordCount = 0;
                }
                // On every path that finishes the try block, the caller receives exactly one
                // ParentAnniversaryBO that pairs the requested StudentId with all mapped rows.
                List<ParentAnniversaryBO> responseList = new List<ParentAnniversaryBO>();
                responseList.Add(new ParentAnniversaryBO()
                {
                    parentAnniversaryList = objParentAnniversaryList,
                    StudentId = StudentId
                });
                // Assigned after the if/else, so this overrides any code set inside it.
                response.responseCode = responseCode;
                response.RecordCount = ds.Tables[0].Rows.Count;
                response.responseObject = responseList;
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // On failure, RecordCount and responseObject are left as they were before the
                // exception.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }
    }
}
