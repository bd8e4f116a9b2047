/*
 * Loads the sections of one class for the homework-sending screen and returns them to the caller.
 * It reads the connection string from the application-wide "Setting" Hashtable and runs the
 * section-lookup stored procedure with the class id. It then wraps the section rows in a single
 * HomeworkBO inside a ResponseHomework1. Any exception becomes a response with code "0" that
 * carries the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    public class Homework1
    {
        private static Homework1 homework1;
        /// <summary>
        /// Shared accessor: the instance is created on the first read, when the field is still
        /// null, and every later read returns that same object.
        /// </summary>
        public static Homework1 _getInstance
        {
            get
            {
                if (homework1 == null)
                {
                    homework1 = new Homework1();
                }
                return homework1;
            }
        }

        public List<HomeworkSection1> HSList { get; set; }
        public List<HomeworkBO> HomeworkList { get; set; }
        public ResponseHomework1 GetHomeworkSection1(HomeworkBO objH)
        {
            ResponseHomework1 objresponse = new ResponseHomework1();
            try
            {
                // Needs a current HTTP context whose Application state holds a Hashtable under
                // "Setting" with a "ConnectionString" entry. If any of these is missing, the cast
                // or ToString throws and the catch below turns it into a code "0" response.
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                dal.CommandExecutor helper = new dal.CommandExecutor(setting["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                // The single name labels the first result set that the procedure fills into the
                // DataSet.
                string[] tableName = new string[] { "Section Master" };
                dal.SpParameters lstParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                lstParam.Add("@ClassId", DbType.Int32, objH.ClassId, ParameterDirection.Input);
                helper.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.prGetSectionByClassIdForSendHomework", ds, tableName, lstParam);

                List<HomeworkSection1> HSList = new List<HomeworkSection1>();
                List<HomeworkBO> HomeworkList = new List<HomeworkBO>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0] != null)
                        {
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                // Convert.ToInt32 throws on DBNull, so a row with a null SectionId
                                // makes the whole call fall into the catch.
                                HSList.Add(new HomeworkSection1()
                                {
                                    SectionName = Convert.ToString(row["SectionName"]),
                                    SectionId = Convert.ToInt32(row["SectionId"]),

                                });
                            }
                        }

                        // One HomeworkBO is added even when there are no section rows, so the
                        // caller gets an empty section list rather than no object. UserId is fixed
                        // at 1 here.
                        HomeworkList.Add(new HomeworkBO()
                        {
                            HomeworkSectionList = HSList,
                            UserId = 1

                        });

                        // RecordCount is the number of section rows, e.g. 3 sections gives 3,
                        // while responseObject always holds exactly one HomeworkBO.
                        objresponse.RecordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseCode = "1";
                        objresponse.responseMessage = "Success";
                        objresponse.responseObject = HomeworkList;
                    }
                    else
                    {
                        // Reached only when the procedure returned no result set at all. The code
                        // still stays "1", with a not-found message and no responseObject.
                        objresponse.RecordCount = 0;
                        objresponse.responseCode = "1";
                        objresponse.responseMessage = "Record Not Found";

                    }
                }

            }
            catch (Exception ex)
            {
                objresponse.RecordCount = 0;
                objresponse.responseCode = "0";
                objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }
    }
}
