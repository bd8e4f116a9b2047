/*
 * Wraps two stored procedures for chapter records behind a lazily created shared instance reached
 * through _getInstance. Each call reads the connection string from the application-wide "Setting"
 * hashtable in the current HTTP context. It then fills SpParameters, runs the procedure, and
 * copies the @Rcode and @Rmessage output values into a ResponseChapter. The list method maps each
 * returned row to a BO.Chapter, while the save method returns a one-item list holding only the id
 * the procedure wrote back. An exception in either method becomes a response with code "0", the
 * exception message and a null object, so callers check the code rather than catch.
 */
using System;
using System.Data;
using System.Collections;
using System.Diagnostics;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System.Web;
using System.Collections.Generic;
using BusinessLayer.CommonClass;

namespace BusinessLayer.VALRIVEX.API
{
    public class Chapter
    {
        /// <summary>
        /// Null until the first read of _getInstance, then shared for the life of the app domain.
        /// </summary>
        static Chapter chapter;
        /// <summary>
        /// Creates the instance on first read and hands back the same one afterward; the class
        /// keeps no per-call state, as each method builds its own command, parameters and list.
        /// </summary>
        public static Chapter _getInstance
        {
            get
            {
                if(chapter == null)
                {
                    chapter = new Chapter();
                }
                return chapter;
            }
        }
        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        private List<BusinessLayer.VALRIVEX.BO.Chapter> objChapterList { get; set; }

        public ResponseChapter GetDelChapterList(BusinessLayer.VALRIVEX.BO.Chapter objChapter)
        {
            ResponseChapter objResponse = new ResponseChapter();
            try
            {
                Hashtable Client = new Hashtable();
                // The cast chain needs HttpContext.Current and an Application entry "Setting"
                // holding a Hashtable with a "ConnectionString" key; outside a request, or with
                // the entry missing, it throws and the catch builds the error response.
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataset = new DataSet();
                string[] Table_Names = new string[] { "Chapter Master" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objChapter.Action, ParameterDirection.Input);
                parameters.Add("@ChapterMasterId", DbType.Int32, objChapter.ChapterId, ParameterDirection.Input);
                parameters.Add("@ClassSubjectId", DbType.Int32, objChapter.ClassSubjectId, ParameterDirection.Input);
                // Output slots the procedure fills; they have to be in the collection before
                // execution so their values can be read back through GetOutputParamValue
                // afterward.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #region Connection to Database and Execute SP
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelChapterList", dataset, Table_Names, parameters);
                // Convert.ToString gives an empty string for a null or DBNull value, so if the
                // output comes back unset the response code is "" rather than an exception.
                string ResponseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                #endregion
                List<BO.Chapter> objChapterList = new List<BO.Chapter>();
                // Guarded so an empty DataSet yields an empty list instead of an exception; only
                // the first table is read and any later tables are ignored.
                if (dataset != null && dataset.Tables.Count > 0 && dataset.Tables[0] != null)
                {
                    foreach (DataRow dr in dataset.Tables[0].Rows)
                    {
                        // Columns are converted without DBNull checks, so a null in ChapterCode,
                        // IsActive or one of the id columns makes Convert.ToInt32 throw and the
                        // whole call returns the error response instead of a partial list.
                        objChapterList.Add(new BusinessLayer.VALRIVEX.BO.Chapter()
                        {
                            ChapterId = Convert.ToInt32(dr["ChapterMasterId"]),
                            ChapterName = Convert.ToString(dr["ChapterName"]),
                            ChapterDescription = Convert.ToString(dr["ChapterDescription"]),
                            ChapterCode = Convert.ToInt32(dr["ChapterCode"]),
                            IsActive = Convert.ToInt32(dr["IsActive"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            SubjectName = Convert.ToString(dr["SubjectName"]),
                            ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                            ClassSubjectId = Convert.ToInt32(dr["ClassSubjectAssignmentId"])
                        });
                    }
                }
                objResponse = new ResponseChapter();
                objResponse.responseCode = ResponseCode;
                objResponse.responseMessage = ResponseMessage;
                objResponse.responseObject = objChapterList;
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // Failures at any step, from the connection lookup to a column conversion, end
                // here with code "0" and the exception text, and responseObject is null rather
                // than an empty list.
                return new ResponseChapter()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
            return objResponse;
        }
        public ResponseChapter SaveUpdateChapter(BusinessLayer.VALRIVEX.BO.Chapter objChapter)
        {
            ResponseChapter objResponse = null;
            try
            {
                Hashtable Client = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet masterdataset = new DataSet();
                string[] masterTable = new string[] { "StudentMaster" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@ChapterId", System.Data.DbType.Int32, objChapter.ChapterId, System.Data.ParameterDirection.InputOutput);
                parameters.Add("@ClassSubjectId", System.Data.DbType.String, objChapter.ClassSubjectId, System.Data.ParameterDirection.Input);
                parameters.Add("@ChapterName", System.Data.DbType.String, objChapter.ChapterName, System.Data.ParameterDirection.Input);
                parameters.Add("@ChapterCode", System.Data.DbType.String, objChapter.ChapterCode, System.Data.ParameterDirection.Input);
                parameters.Add("@ChapterDescription", System.Data.DbType.String, objChapter.ChapterDescription, System.Data.ParameterDirection.Input);
                parameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parameters.Add("@InsertedUserID", System.Data.DbType.String, objChapter.InsertedUserID, System.Data.ParameterDirection.Input);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                #region Connection to Database and Execute SP
                // ExecuteDBQuery runs the procedure without reading result sets; the outcome comes
                // back only through the output parameters.
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateChapter", parameters);
                string ResponseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                string ChapterId = Convert.ToString(parameters.GetOutputParamValue("@ChapterId"));
                #endregion
                List<BO.Chapter> objChapterList = new List<BO.Chapter>();
                // If @ChapterId comes back null the string is empty and Convert.ToInt32 throws a
                // FormatException, turning a completed procedure run into a code "0" response.
                objChapterList.Add(new BO.Chapter() { ChapterId = Convert.ToInt32(ChapterId) });
                objResponse = new ResponseChapter();
                objResponse.responseCode = ResponseCode;
                objResponse.responseMessage = ResponseMessage;
                objResponse.responseObject = objChapterList;
            }
            catch (Exception ex)
            {
                // Built fresh in the catch, so the caller never receives values partly set inside
                // the try block.
                objResponse = new ResponseChapter();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }
    }
}
