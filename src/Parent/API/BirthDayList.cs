/*
 * Loads the birthday rows that the Parent.GetBirthDaySMSList stored procedure returns for one
 * student id and wraps them in a ResponseBirthDayBO. A shared instance is created lazily through
 * _getInstance. GetUpcomingBirthDayList reads the connection string from application state, runs
 * the procedure, maps each returned row to a BO.BirthDayList entry, and reports the procedure's
 * output code together with the row count. Exceptions do not propagate; they come back as a
 * response with code "0" and the exception message.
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
    public class BirthDayList
    {
        /// <summary>
        /// Created on the first read of _getInstance and reused after that; GetUpcomingBirthDayList
        /// keeps its working data in locals rather than in instance fields.
        /// </summary>
        private static BirthDayList birthDayList;
        public static BirthDayList _getInstance
        {
            get
            {
                if (birthDayList == null)
                {
                    birthDayList = new BirthDayList();
                }
                return birthDayList;
            }
        }
        public List<BO.BirthDayList> objBirthDayList { get; set; }
        public ResponseBirthDayBO GetUpcomingBirthDayList(BirthDayBO objBirthDayBO)
        {
            ResponseBirthDayBO response = new ResponseBirthDayBO();
            try
            {
                int StudentId = objBirthDayBO.StudentId;
                Hashtable htBusiness = new Hashtable();
                CommandExecutor cmd;
                // The connection string lives in a Hashtable stored under Application["Setting"],
                // so this needs a current HttpContext; outside a web request HttpContext.Current
                // is null and the resulting exception lands in the catch below.
                cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tablenames = new string[] { "Student Master" };
                SpParameters sqlParameter = new SpParameters(RdbmsType.SqlServer);
                sqlParameter.Add("@StudentId", DbType.Int32, objBirthDayBO.StudentId, ParameterDirection.Input);
                // The output parameters are seeded with 0 and an empty string; their real values
                // are read with GetOutputParamValue only after ExecuteDataSet has run.
                sqlParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                
                cmd.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Parent.GetBirthDaySMSList", ds, tablenames, sqlParameter);
                // Convert.ToString turns the Int16 code into text, so a returned 1 becomes "1",
                // and that text becomes the response code.
                string responseCode = Convert.ToString(sqlParameter.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sqlParameter.GetOutputParamValue("@Rmessage"));
                List<BO.BirthDayList> objBirthDayList = new List<BO.BirthDayList>();

                if (ds != null)
                {
                    // If the procedure produced no result table, Tables[0] throws and the catch
                    // reports code "0" with the exception message.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Text columns go through Convert.ToString, so a database NULL becomes
                            // an empty string, but a NULL StudentId makes Convert.ToInt32 throw
                            // and the whole call ends in the catch.
                            objBirthDayList.Add(new BO.BirthDayList()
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
                                DOB = Convert.ToString(dr["DOB"]),
                 
                            });;
                        }
                    
                    }
                    else
                    {
                        // Execution still continues past this branch: the list stays empty,
                        // RecordCount becomes 0, and the response code is still taken from the
                        // procedure.
                        response.responseMessage = "No anyone student have birthday in upcoming 30 days";
                    }

                }
                else
                {
                    response.responseCode = "0";
                    response.responseMessage = "Something bed happend";
                    response.RecordCount = 0;
                }
                // Whenever the try block completes, the response holds a one-element list whose
                // single BirthDayBO carries all mapped rows and the requested StudentId, even when
                // no rows came back.
                List<BirthDayBO> responseList = new List<BirthDayBO>();
                responseList.Add(new BirthDayBO()
                {
                    birthDayList = objBirthDayList,
                    StudentId = StudentId
                });
                // This runs after the branches above, so the procedure's code replaces any code
                // set earlier.
                response.responseCode = responseCode;
                response.RecordCount = ds.Tables[0].Rows.Count;
                response.responseObject = responseList;
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // RecordCount and responseObject keep whatever values they had when the exception
                // was thrown.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }
    }
}
