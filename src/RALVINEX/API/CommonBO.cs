/*
 * Reads branch, class and section lists by running stored procedures and mapping each returned row
 * into a business object. Every public method takes the connection string from the "Setting"
 * hashtable in the current HTTP application state, creates a CommandExecutor, binds at most one
 * integer input parameter and fills a typed response object. Failures are reported inside the
 * response, through responseCode and responseMessage, instead of being thrown to the caller. One
 * shared instance is exposed through _getInstance, and the methods keep their results in locals
 * rather than on that instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Data;
using dal;
using BusinessLayer.RALVINEX.BO;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Each method opens its own CommandExecutor and builds its own result list per call.
    /// </summary>
    public class CommonBO
    {
        /// <summary>
        /// Backing field for the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static CommonBO commonBO;
        /// <summary>
        /// Creates the instance on the first read and returns that same instance on every later
        /// read.
        /// </summary>
        public static CommonBO _getInstance
        {
            get
            {
                if (commonBO == null)
                {
                    commonBO = new CommonBO();
                }
                return commonBO;
            }
        }
        /// <summary>
        /// Not filled by the methods, which build their own lists on each call.
        /// </summary>
        List<BranchMaster> objBranchList { get; set; }
        #region GetBranchList
        /// <summary>
        /// Runs RALVINEX.GetBranchNameandBranchId with no parameters and maps each row's BranchName
        /// and BranchId into a BranchMaster. For example, three returned rows give a three-item
        /// responseObject and a RecordCount of 3.
        /// </summary>
        public ResponseBranch GetBranchList()
        {
            ResponseBranch response = new ResponseBranch();
            try
            {
                Hashtable httable = new Hashtable();
                var cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objds = new DataSet();
                // Names the table the procedure's first result set is loaded into; the mapping
                // below reads it by index 0, not by this name.
                string[] tables = { "Branch Master" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                // The DataSet is passed in and only read afterwards, so everything below depends
                // on this call filling objds.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.GetBranchNameandBranchId", objds, tables,objSpParams);
                List<BranchMaster> objBranchList = new List<BranchMaster>();
                if (objds != null)
                {
                    if (objds.Tables.Count > 0)
                    {
                        if (objds.Tables[0] != null)
                        {
                            foreach (DataRow item in objds.Tables[0].Rows)
                            {
                                // Convert.ToString turns a DBNull BranchName into an empty string,
                                // but Convert.ToInt32 throws on a DBNull BranchId, which sends the
                                // call to the catch block.
                                objBranchList.Add(new BranchMaster()
                                {
                                    branchName = Convert.ToString(item["BranchName"]),
                                    branchId = Convert.ToInt32(item["BranchId"])
                                });
                            }
                            response.RecordCount = objds.Tables[0].Rows.Count;
                        }
                        else
                        {
                            response.responseMessage = "Empty Record";
                            response.RecordCount = 0;
                        }
                    }
                    else
                    {
                        response.responseMessage = "Database exception";
                        response.RecordCount = 0;
                    }
                }
                // Every path that reaches this line sets code "2", including the "Empty Record"
                // and "Database exception" branches. Callers must read responseMessage or
                // RecordCount to tell those cases from a normal result.
                response.responseCode = "2";
                response.responseObject = objBranchList;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // Any exception, including a failed BranchId conversion, returns code "0" with the
                // exception text. responseObject is left unset.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }
        #endregion
        #region GetClassList
        List<ClassEntities> objClassList { get; set; }
        public ResponseClassEntities GetClassListBranchWise(ClassEntities objectClassEntities)
        {
            DataTable objds = new DataTable();
            ResponseClassEntities response = new ResponseClassEntities();
            try
            {
                Hashtable httable = new Hashtable();
                var cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                // objectClassEntities must not be null; reading BranchId from a null argument
                // throws, and the catch returns code "0".
                objSpParams.AddSQL("@BranchId", SqlDbType.Int, objectClassEntities.BranchId, ParameterDirection.Input);
                objds = cmd.ExecuteDataTable(CommandType.StoredProcedure, "RALVINEX.GetAllClassbyBranchId", objSpParams);                
                if (objds.Rows.Count > 0)
                {
                    List<ClassEntities> objClassList = new List<ClassEntities>();
                    foreach (DataRow item in objds.Rows)
                    {
                        objClassList.Add(new ClassEntities()
                        {
                            ClassId = Convert.ToInt32(item["classId"].ToString()),
                            ClassName = item["className"].ToString()
                        });
                    }
                    response.responseMessage = "Class Record show";
                    response.responseCode = "1";
                    response.responseObject = objClassList;
                }
                else
                {
                    response.responseMessage = "Class Record Not Exist";
                }

            }
            catch (Exception exc)
            {
                response.responseMessage = exc.Message;
                response.responseCode = "0";
            }
            return response;
        }
        #endregion
        #region GetSectionList

        List<SectionMaster> objSectionList { get; set; }
        public ResponseSectionMaster GetSectionList(SectionMaster objectSectionMaster)
        {
            DataTable objds = new DataTable();
            ResponseSectionMaster response = new ResponseSectionMaster();
            try
            {
                Hashtable httable = new Hashtable();
                var cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);//add dabase params
                objSpParams.AddSQL("@ClassId", SqlDbType.Int, objectSectionMaster.ClassId, ParameterDirection.Input);
                objds = cmd.ExecuteDataTable(CommandType.StoredProcedure, "RALVINEX.prGetSectionByClassIdCommon", objSpParams);
                if (objds.Rows.Count > 0)
                {
                    List<SectionMaster> objSectionList = new List<SectionMaster>();
                    foreach (DataRow item in objds.Rows)
                    {
                        objSectionList.Add(new SectionMaster()
                        {
                            SectionId = Convert.ToInt32(item["SectionId"].ToString()),
                            SectionName = item["SectionName"].ToString(),
                        });
                    }
                    response.responseMessage = "Show Section";
                    response.responseCode = "2";
                    // RecordCount matches the number of items in responseObject, because every row
                    // adds exactly one SectionMaster.
                    response.RecordCount = objds.Rows.Count;
                    response.responseObject = objSectionList;
                }
                else
                {
                    response.responseMessage = "Section not exist";
                    response.responseCode = "2";
                    // Always 0 here, since this branch runs only when the table has no rows;
                    // callers can use this to spot the empty case under the shared code "2".
                    response.RecordCount = objds.Rows.Count;
                }
            }
            catch (Exception)
            {
                // Any failure returns the fixed message "F" and code "-1". The exception text is
                // not passed back, unlike in the other methods.
                response.responseMessage = "F";
                response.responseCode = "-1";
            }
            return response;
        }
        #endregion GetSectionList
        #region GetClassListSchoolWise
        public ResponseClassEntities GetClassListSchoolWise(ClassEntities objectClassEntities)
        {
            DataTable objds = new DataTable();
            ResponseClassEntities response = new ResponseClassEntities();
            try
            {
                Hashtable httable = new Hashtable();
                var cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                objSpParams.AddSQL("@BranchId", SqlDbType.Int, objectClassEntities.BranchId, ParameterDirection.Input);
                // The bracketed schema and procedure name refer to the same kind of object as the
                // unbracketed names in the other methods. The brackets only delimit the
                // identifiers for SQL Server.
                objds = cmd.ExecuteDataTable(CommandType.StoredProcedure, "[RALVINEX].[GetAllClassbySchoolId]", objSpParams);
                if (objds.Rows.Count > 0)
                {
                    List<ClassEntities> objClassList = new List<ClassEntities>();
                    foreach (DataRow item in objds.Rows)
                    {
                        objClassList.Add(new ClassEntities()
                        {
                            ClassId = Convert.ToInt32(item["classId"].ToString()),
                            ClassName = item["className"].ToString()
                        });
                    }
                    response.responseMessage = "Class Record show";
                    response.responseCode = "1";
                    response.responseObject = objClassList;
                }
                else
                {
                    // responseCode is not assigned on this path. A caller checking for "1" will
                    // treat an empty result as not successful.
                    response.responseMessage = "Class Record Not Exist";
                }

            }
            catch (Exception exc)
            {
                response.responseMessage = exc.Message;
                response.responseCode = "0";
            }
            return response;
        }
        #endregion GetClassListSchoolWise
                #region GetClassListBranchWiseHoly
        public ResponseClassEntities GetClassListBranchWiseHoly(ClassEntities objectClassEntities)
        {
            DataTable objds = new DataTable();
            ResponseClassEntities response = new ResponseClassEntities();
            try
            {
                Hashtable httable = new Hashtable();
                var cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                objSpParams.AddSQL("@BranchId", SqlDbType.Int, objectClassEntities.BranchId, ParameterDirection.Input);
                objds = cmd.ExecuteDataTable(CommandType.StoredProcedure, "[RALVINEX].[GetAllClassJalritor]", objSpParams);
                if (objds.Rows.Count > 0)
                {
                    List<ClassEntities> objClassList = new List<ClassEntities>();
                    foreach (DataRow item in objds.Rows)
                    {
                        objClassList.Add(new ClassEntities()
                        {
                            ClassId = Convert.ToInt32(item["classId"].ToString()),
                            ClassName = item["className"].ToString()
                        });
                    }
                    response.responseMessage = "Class Record show";
                    response.responseCode = "1";
                    response.responseObject = objClassList;
                }
                else
                {
                    response.responseMessage = "Class Record Not Exist";
                }

            }
            catch (Exception exc)
            {
                // The exception message goes back to the caller unchanged, as in the other
                // class-list methods.
                response.responseMessage = exc.Message;
                response.responseCode = "0";
            }
            return response;
        }
        #endregion GetClassListBranchWiseHoly
    }
}
