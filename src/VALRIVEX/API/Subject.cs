/*
 * Data access for school subjects. Each method copies fields of a BO.Subject into stored procedure
 * parameters, runs the procedure through the dal CommandExecutor, and wraps the output @Rcode and
 * @Rmessage in a ResponseSubject. GetDelSubjectList, GetClasswiseSubjectList and
 * GetSectionwiseSubjectList also map the rows of a single returned table into new Subject objects,
 * while SaveUpdateSubject and AssignUnAssignSubjectToClass run non-queries. Every method catches
 * its own exceptions and reports them as code "0" with the exception message and a null list, so
 * callers check responseCode rather than catching.
 */
using BusinessLayer.VALRIVEX.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using dal;
namespace BusinessLayer.VALRIVEX.API
{
    public class Subject
    {
        private static Subject subject;
        /// <summary>
        /// Creates the shared instance on first read and returns the same object on later reads.
        /// Every method works only on its own locals and parameters, so sharing the instance
        /// carries no call data from one request to the next.
        /// </summary>
        public static Subject _getInstance
        {
            get
            {
                if (subject == null)
                {
                    subject = new Subject();
                }
                return subject;
            }
        }

        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        private List<BusinessLayer.VALRIVEX.BO.Subject> objSubjectList { get; set; }

        /// <summary>
        /// Runs SP_GETDelSubjectList with the caller's Action, SubjectId, BranchId and SchoolId.
        /// Action is passed through unchanged, so which query runs is decided inside the procedure.
        /// The response carries the procedure's code and message plus one Subject per returned row.
        /// </summary>
        public ResponseSubject GetDelSubjectList(BusinessLayer.VALRIVEX.BO.Subject objSubject)
        {
            try
            {
                Hashtable objHash = new Hashtable();
                // A missing "Setting" application entry, or the absence of a current request,
                // throws here, and the catch turns that into code "0".
                CommandExecutor objCommandExecutor = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]),true);
                DataSet ds = new DataSet();

                string[] TablesArray = { "AppAccess" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objSubject.Action, ParameterDirection.Input);
                objSpParameters.Add("@SubjectId", DbType.Int32, objSubject.SubjectId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objSubject.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objSubject.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelSubjectList", ds, TablesArray, objSpParameters);

                // Output values are read only after the call. Convert.ToString turns a null output
                // into an empty string, so responseCode can be "" rather than a number.
                string rCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Subject> objSubjectList = new List<BusinessLayer.VALRIVEX.BO.Subject>();

                // Rows are mapped only when exactly one table came back. Zero tables or several
                // result sets give an empty list, while the procedure's code is still passed on.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Convert.ToInt32 throws on a DBNull, so a null in SubjectMasterID,
                        // BranchId, SchoolId or IsActive sends the whole call to the catch. Null
                        // text columns instead become empty strings.
                        objSubjectList.Add(new BusinessLayer.VALRIVEX.BO.Subject
                        {
                            SubjectId = Convert.ToInt32(dr["SubjectMasterID"]),
                            SubjectName = Convert.ToString(dr["SubjectName"]),
                            SubjectCode = Convert.ToString(dr["SubjectCode"]),
                            BranchId = Convert.ToInt32(dr["BranchId"]),
                            BranchName = Convert.ToString(dr["BranchName"]),
                            SchoolId= Convert.ToInt32(dr["SchoolId"]),
                            SchoolName= Convert.ToString(dr["SchoolName"]),
                            IsActive = Convert.ToInt32(dr["IsActive"]),
                        });
                    }
                }

                // On this path responseObject is always a list, possibly empty; the catch path
                // leaves it null.
                return new ResponseSubject
                {

                    responseCode = rCode,
                    responseMessage = rMessage,
                    responseObject = objSubjectList
                };
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // Failures of any kind, from configuration to column mapping, come back as code
                // "0" with the exception text and a null list instead of being thrown.
                return new ResponseSubject
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };

           
            }
        }

        public ResponseSubject SaveUpdateSubject(BusinessLayer.VALRIVEX.BO.Subject objSubject)
        {
            ResponseSubject obj = null;

            try
            {
                Hashtable objHash = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]),true);
                DataSet ds = new DataSet();
                string[] TablesArray = { "SubjectMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // InputOutput: the caller's SubjectId goes in, and the procedure's value comes
                // back in the same parameter, which is read below as rId.
                objSpParameters.Add("@SubjectMasterId", DbType.Int32, objSubject.SubjectId, ParameterDirection.InputOutput);
                objSpParameters.Add("@BranchId", DbType.Int32, objSubject.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SubjectName", DbType.String, objSubject.SubjectName, ParameterDirection.Input);
                objSpParameters.Add("@SubjectCode", DbType.String, objSubject.SubjectCode, ParameterDirection.Input);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // A non-query run, so results arrive only through the output parameters.
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateSubject", objSpParameters);

                string rCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                string rId = Convert.ToString(objSpParameters.GetOutputParamValue("@SubjectMasterId"));


                // The list is built whatever rCode says, so callers must check responseCode before
                // trusting the returned SubjectId.
                List<BusinessLayer.VALRIVEX.BO.Subject> objSubjectList = new List<BusinessLayer.VALRIVEX.BO.Subject>();
                // If the returned id is not a numeric string, such as an empty one from a null
                // output, Convert.ToInt32 throws. The method then answers code "0" even though the
                // procedure has already run.
                objSubjectList.Add(new BusinessLayer.VALRIVEX.BO.Subject
                {
                    SubjectId = Convert.ToInt32(rId),
                });

                obj = new ResponseSubject();
                obj.responseCode = rCode;
                obj.responseMessage = rMessage;
                obj.responseObject = objSubjectList;
            }
            catch (Exception ex)
            {
                // The catch returns directly with a null list; the final return is reached only
                // when the try completes.
                obj = new ResponseSubject();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }

            return obj;
        }

        /// <summary>
        /// Reads rows from SP_GETClasswiseSubjectList, passing Action, ClassId, BranchId, StaffId
        /// and InsertedUserID. Unlike GetDelSubjectList, it maps ClassSubjectAssignmentId,
        /// IsMandatory and IsReportCard and leaves the branch and school fields unset.
        /// </summary>
        public ResponseSubject GetClasswiseSubjectList(BusinessLayer.VALRIVEX.BO.Subject objSubject)
        {
            try
            {
                Hashtable objHash = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]),true);
                DataSet ds = new DataSet();

                string[] TablesArray = { "AppAccess" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objSubject.Action, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objSubject.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objSubject.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", System.Data.DbType.Int32, objSubject.StaffId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@InsertedUserID", System.Data.DbType.Int32, objSubject.InsertedUserID, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETClasswiseSubjectList", ds, TablesArray, objSpParameters);

                string rCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Subject> objSubjectList = new List<BusinessLayer.VALRIVEX.BO.Subject>();

                // Same single-table rule as GetDelSubjectList: any other table count returns an
                // empty list.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // All seven columns must be present and the five numeric ones non-null.
                        // Otherwise the lookup or conversion throws, and the caller gets code "0".
                        objSubjectList.Add(new BusinessLayer.VALRIVEX.BO.Subject
                        {
                            ClassSubjectAssignmentId = Convert.ToInt32(dr["ClassSubjectAssignmentId"]),
                            SubjectId = Convert.ToInt32(dr["SubjectMasterID"]),
                            SubjectName = Convert.ToString(dr["SubjectName"]),
                            SubjectCode = Convert.ToString(dr["SubjectCode"]),
                            IsActive = Convert.ToInt32(dr["IsActive"]),
                            IsMandatory = Convert.ToInt32(dr["IsMandatory"]),
                            IsReportCard = Convert.ToInt32(dr["IsReportCard"])
                        });
                    }
                }

                return new ResponseSubject
                {

                    responseCode = rCode,
                    responseMessage = rMessage,
                    responseObject = objSubjectList
                };
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // Errors surface as code "0" with the exception message and a null list, rather
                // than as a thrown exception.
                return new ResponseSubject
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };


            }
        }

       /// <summary>
       /// Sends SubjectIdList and IsmandatorySubjectIdList as plain strings to
       /// SP_AssignUnassignSubjectToClass, together with ClassId, ClassSubjectAssignmentId,
       /// InsertedUserID and the caller's IP. Their format is whatever the procedure parses, since
       /// nothing is split here. Success and failure both return a null list, so only responseCode
       /// and responseMessage carry the outcome.
       /// </summary>
       public ResponseSubject AssignUnAssignSubjectToClass(BusinessLayer.VALRIVEX.BO.Subject objSubject)
        {
            ResponseSubject obj = null;

            try
            {
                Hashtable objHash = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]),true);
                DataSet ds = new DataSet();

                string[] TablesArray = { "ClassSubjectAssignment" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objSubject.Action, ParameterDirection.Input);
                objSpParameters.Add("@SubjectIdList", DbType.String, objSubject.SubjectIdList, ParameterDirection.Input);
                objSpParameters.Add("@IsmandatorySubjectIdList", DbType.String, objSubject.IsmandatorySubjectIdList, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objSubject.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@ClassSubjectAssignmentId", DbType.Int32, objSubject.ClassSubjectAssignmentId, ParameterDirection.Input);
                objSpParameters.Add("@InsertedUserID", DbType.Int32, objSubject.InsertedUserID, ParameterDirection.Input);

                

                // The address comes from the current request via GetIPAddress, so this method
                // needs an HTTP context; without one, the call throws and is reported as code "0".
                objSpParameters.Add("@IPAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);


                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // A non-query run, so the outcome comes back only through @Rcode and @Rmessage.
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AssignUnassignSubjectToClass", objSpParameters);

                string rCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                obj = new ResponseSubject();
                obj.responseCode = rCode;
                obj.responseMessage = rMessage;
                obj.responseObject = null;
            }
            catch (Exception ex)
            {
                obj = new ResponseSubject();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }

            // Reached only after the try completes, since the catch has already returned its own
            // response.
            return obj;
        }
        /// <summary>
        /// Section-level counterpart of GetClasswiseSubjectList, with the same row mapping and
        /// error handling. It adds SectionId to the parameters and calls
        /// SP_GetSectionwiseSubjectList.
        /// </summary>
        public ResponseSubject GetSectionwiseSubjectList(BusinessLayer.VALRIVEX.BO.Subject objSubject)
        {
            try
            {
                Hashtable objHash = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]),true);
                DataSet ds = new DataSet();

                string[] TablesArray = { "AppAccess" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objSubject.Action, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objSubject.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objSubject.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objSubject.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", System.Data.DbType.Int32, objSubject.StaffId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@InsertedUserID", System.Data.DbType.Int32, objSubject.InsertedUserID, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetSectionwiseSubjectList", ds, TablesArray, objSpParameters);

                string rCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Subject> objSubjectList = new List<BusinessLayer.VALRIVEX.BO.Subject>();

                // As in the other readers, rows are read only when exactly one table is returned.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // A DBNull in any of the five numeric columns, or a missing column, throws
                        // and sends the call to the catch with code "0".
                        objSubjectList.Add(new BusinessLayer.VALRIVEX.BO.Subject
                        {
                            ClassSubjectAssignmentId = Convert.ToInt32(dr["ClassSubjectAssignmentId"]),
                            SubjectId = Convert.ToInt32(dr["SubjectMasterID"]),
                            SubjectName = Convert.ToString(dr["SubjectName"]),
                            SubjectCode = Convert.ToString(dr["SubjectCode"]),
                            IsActive = Convert.ToInt32(dr["IsActive"]),
                            IsMandatory = Convert.ToInt32(dr["IsMandatory"]),
                            IsReportCard = Convert.ToInt32(dr["IsReportCard"])
                        });
                    }
                }

                // Even with an empty list, the procedure's own code and message are returned, so
                // an empty result is not by itself an error.
                return new ResponseSubject
                {

                    responseCode = rCode,
                    responseMessage = rMessage,
                    responseObject = objSubjectList
                };
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // Errors surface as code "0" with the exception message and a null list, rather
                // than as a thrown exception.
                return new ResponseSubject
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };


            }
        }
    }
}
