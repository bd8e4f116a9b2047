/*
 * Runs SQL Server stored procedures that list, assign and unassign class sections and return staff
 * and class-section-subject data, and turns each result into a ResponseSectionMaster. Every public
 * method reads the connection string from the "Setting" Hashtable in ASP.NET Application state, so
 * it needs a live HttpContext. Each method builds its own CommandExecutor and SpParameters, runs
 * one procedure, and reads the @Rcode and @Rmessage outputs where it declares them. Some methods
 * map rows into BO.SectionMaster lists; others serialize the first table to JSON and put that
 * string in dtasstring. Every method catches any exception and returns responseCode "0" with the
 * exception message.
 */
namespace BusinessLayer.VALRIVEX.API
{
    using BusinessLayer.CommonClass;
    using BusinessLayer.VALRIVEX.BO;
    using dal;
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Web;

    /// <summary>
    /// Methods work only on locals and the request's Application state, so calls do not depend on
    /// each other's order.
    /// </summary>
    public class SectionMaster
    {

        #region Data Members

        /// <summary>
        /// Backing field for the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static SectionMaster sectionmaster;
        /// <summary>
        /// This property creates the shared instance on first access.
        /// </summary>
        public static SectionMaster _getInstance
        {
            get
            {
                // Creates the instance on the first read; every later read returns that same
                // object.
                if (sectionmaster == null)
                {
                    sectionmaster = new SectionMaster();
                }
                return sectionmaster;
            }
        }

        List<BO.SectionMaster> objSectionMasterAssignList { get; set; }
        List<BO.SectionMaster> objSectionMasterUnAssignList { get; set; }

        #endregion

        #region Function

        /// <summary>
        /// Fetches the sections assigned to and not yet assigned to a class in a branch by running
        /// the procedure with Action "BOTH". The first result table fills responseObject and the
        /// second fills responseObject2. Only ClassId and BranchId are read from the argument.
        /// </summary>
        public ResponseSectionMaster GetClasswiseSectionList(BO.SectionMaster objSection)
        {
            try
            {
                // If Application["Setting"] is missing, ht is null and the indexer below throws;
                // if HttpContext.Current is null, this line throws. In both cases the catch
                // returns code "0".
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor((string)ht["ConnectionString"], true);
                DataSet ds = new DataSet();
                // The names are given to the result tables in order, but the code below still
                // reads the tables by index.
                string[] resultname = { "Assign", "Unassign" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, "BOTH", ParameterDirection.Input);
                sp.Add("@classId", DbType.Int32, objSection.ClassId, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objSection.BranchId, ParameterDirection.Input);
                // The procedure fills these two output parameters, and they are read only after
                // execution. For example, an Rcode of 1 becomes the string "1" after
                // Convert.ToString.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETAssingUssignSectionList", ds, resultname, sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.SectionMaster> objSectionMasterUnAssignList = new List<BO.SectionMaster>();
                List<BO.SectionMaster> objSectionMasterAssignList = new List<BO.SectionMaster>();
                // The check only ensures that Tables[0] exists.
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Each row maps four columns. A DBNull in SectionMasterId or IsActive
                        // makes Convert.ToInt32 throw, which ends in the catch. A DBNull in
                        // SectionCode or SectionName becomes an empty string.
                        objSectionMasterAssignList.Add(new BO.SectionMaster
                        {
                            SectionMasterId = Convert.ToInt32(row["SectionMasterId"]),
                            SectionCode = Convert.ToString(row["SectionCode"]),
                            SectionName = Convert.ToString(row["SectionName"]),
                            IsActive = Convert.ToInt32(row["IsActive"]),
                        });
                    }
                    // Expects a second result table. If it is absent, the indexer throws and the
                    // method returns the catch response instead of the rows already read.
                    foreach (DataRow row in ds.Tables[1].Rows)
                    {
                        objSectionMasterUnAssignList.Add(new BO.SectionMaster
                        {
                            SectionMasterId = Convert.ToInt32(row["SectionMasterId"]),
                            SectionCode = Convert.ToString(row["SectionCode"]),
                            SectionName = Convert.ToString(row["SectionName"]),
                            IsActive = Convert.ToInt32(row["IsActive"]),
                        });
                    }

                }

                // The procedure's code and message pass through unchanged. Both lists are non-null
                // even when they are empty, for example when the DataSet has no tables.
                return new ResponseSectionMaster()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objSectionMasterAssignList,
                    responseObject2 = objSectionMasterUnAssignList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // On failure responseObject2 is not set, so it keeps whatever default
                // ResponseSectionMaster gives it.
                return new ResponseSectionMaster()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Sends the caller's Action and SectionIdList for one class to the procedure. The
        /// procedure interprets both and does the assigning or unassigning, while the method also
        /// records the inserting user and the client IP. Only the code and message come back.
        /// </summary>
        public ResponseSectionMaster AssignUnAssignSectionToClass(BO.SectionMaster objSection)
        {
            ResponseSectionMaster _objresponse = null;
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor((string)ht["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] resultname = { "ClassSectionAssignment" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objSection.Action, ParameterDirection.Input);
                sp.Add("@SectionIdList", DbType.String, objSection.SectionIdList, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objSection.ClassId, ParameterDirection.Input);
                sp.Add("@InsertedUserID", DbType.Int32, objSection.InsertedUserID, ParameterDirection.Input);
                // The IP is taken from CommonMethods.GetIPAddress when the call is made, not from
                // the argument.
                sp.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure without reading any rows, so the output parameters are the
                // only outcome.
                ce.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AssignUnassignSectionToClass", sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                // responseObject is null on success as well as on failure, so callers judge the
                // result by responseCode and responseMessage.
                _objresponse = new ResponseSectionMaster();
                _objresponse.responseCode = responseCode;
                _objresponse.responseMessage = responseMessage;
                _objresponse.responseObject = null;
            }
            catch (Exception ex)
            {
                _objresponse = new ResponseSectionMaster();
                _objresponse.responseCode = "0";
                _objresponse.responseMessage = ex.Message;
                _objresponse.responseObject = null;
                return _objresponse;
            }
            return _objresponse;
        }

        /// <summary>
        /// Uses the same procedure as GetClasswiseSectionList, but passes the caller's Action and
        /// adds StaffId. Only the first result table is read.
        /// </summary>
        public ResponseSectionMaster GetClasswiseActiveSectionList(BO.SectionMaster objSection)
        {
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor((string)ht["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] resultname = { "Assign" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Action here comes from objSection, whereas GetClasswiseSectionList always sends
                // "BOTH".
                sp.Add("@Action", DbType.String, objSection.Action, ParameterDirection.Input);
                sp.Add("@StaffId", DbType.Int32, objSection.StaffId, ParameterDirection.Input);
                sp.Add("@classId", DbType.Int32, objSection.ClassId, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objSection.BranchId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETAssingUssignSectionList", ds, resultname, sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                // Only the assigned list is filled here. The unassigned list is created but never
                // returned.
                List<BO.SectionMaster> objSectionMasterUnAssignList = new List<BO.SectionMaster>();
                List<BO.SectionMaster> objSectionMasterAssignList = new List<BO.SectionMaster>();
                // With no result tables, the method returns an empty list together with the
                // procedure's code and message.
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        objSectionMasterAssignList.Add(new BO.SectionMaster
                        {
                            SectionMasterId = Convert.ToInt32(row["SectionMasterId"]),
                            SectionCode = Convert.ToString(row["SectionCode"]),
                            SectionName = Convert.ToString(row["SectionName"]),
                            IsActive = Convert.ToInt32(row["IsActive"]),
                        });
                    }
                }

                // responseObject2 is not set here; only the assigned rows are returned.
                return new ResponseSectionMaster()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objSectionMasterAssignList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseSectionMaster()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Runs the procedure with no parameters and returns its first table as a JSON string
        /// inside one BO.SectionMaster. On success responseCode and responseMessage stay unset,
        /// because this procedure has no output parameters to read.
        /// </summary>
        public ResponseSectionMaster GetStaffInchargeforAppraisal(BO.SectionMaster objSection)
        {
            string json = string.Empty;
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor((string)ht["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] resultname = { "Assign" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // sp is empty, so nothing is read back from output parameters.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStaffInchargeforAppraisal", ds, resultname, sp);
                if (ds != null && ds.Tables.Count > 0)
                {
                    // JsonConvert writes a DataTable as an array with one object per row, keyed by
                    // column name. For example, two rows with columns StaffId and Name give
                    // [{"StaffId":..,"Name":..},{"StaffId":..,"Name":..}].
                    json = JsonConvert.SerializeObject(ds.Tables[0]);
                }

                // The list always holds exactly one item. When there are no tables, its dtasstring
                // is the initial empty string rather than a JSON array.
                List<BO.SectionMaster> objlistnew = new List<BO.SectionMaster>();
                objlistnew.Add(new BO.SectionMaster { dtasstring = json });
                return new ResponseSectionMaster { responseObject = objlistnew };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseSectionMaster()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// For the given branch, serializes the procedure's first table to JSON. It returns that
        /// string in a single-item list together with the procedure's code and message.
        /// </summary>
        public ResponseSectionMaster GetClassSectionSubjectAssigned(BO.SectionMaster objSection)
        {
            string json = string.Empty;
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor((string)ht["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] resultname = { "Assign" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objSection.BranchId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetClassSectionSubjectAssigned", ds, resultname, sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                List<BO.SectionMaster> objSectionMasterUnAssignList = new List<BO.SectionMaster>();
                List<BO.SectionMaster> objSectionMasterAssignList = new List<BO.SectionMaster>();
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Only Tables[0] is serialized; any further tables the procedure returns are
                    // ignored.
                    json = JsonConvert.SerializeObject(ds.Tables[0]);
                }

                // As in GetStaffInchargeforAppraisal, exactly one item is added whether or not a
                // table came back.
                List<BO.SectionMaster> objlistnew = new List<BO.SectionMaster>();
                objlistnew.Add(new BO.SectionMaster { dtasstring = json });
                return new ResponseSectionMaster { responseCode = responseCode, responseMessage = responseMessage, responseObject = objlistnew };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseSectionMaster()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Follows the same pattern as GetClassSectionSubjectAssigned, but calls a different
        /// procedure with the same BranchId and output parameters.
        /// </summary>
        public ResponseSectionMaster GetunAssignDetailClassSectionSubjectToStaff(BO.SectionMaster objSection)
        {
            string json = string.Empty;
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor((string)ht["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] resultname = { "Assign" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objSection.BranchId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetunAssignDetailClassSectionSubjectToStaff", ds, resultname, sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                List<BO.SectionMaster> objSectionMasterUnAssignList = new List<BO.SectionMaster>();
                List<BO.SectionMaster> objSectionMasterAssignList = new List<BO.SectionMaster>();
                if (ds != null && ds.Tables.Count > 0)
                {
                    // The JSON holds one object per row of the first table, keyed by that table's
                    // column names.
                    json = JsonConvert.SerializeObject(ds.Tables[0]);
                }

                List<BO.SectionMaster> objlistnew = new List<BO.SectionMaster>();
                // Callers must parse dtasstring themselves, because the rows are not mapped into
                // typed fields.
                objlistnew.Add(new BO.SectionMaster { dtasstring = json });
                return new ResponseSectionMaster { responseCode = responseCode, responseMessage = responseMessage, responseObject = objlistnew };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseSectionMaster()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Serializes the branch's first result table to JSON. Two table names are supplied, but
        /// only Tables[0] is read.
        /// </summary>
        public ResponseSectionMaster GetClassSectionAssigmentList(BO.SectionMaster objSection)
        {
            string json = string.Empty;
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor((string)ht["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] resultname = { "Assign", "Unassign" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objSection.BranchId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetClassSectionAssigmentList", ds, resultname, sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                // Unlike the three JSON methods above, this list gets its item only inside the
                // check. With no tables, responseObject is an empty list rather than a list
                // holding one empty string.
                List<BO.SectionMaster> objlistnew = new List<BO.SectionMaster>();
                if (ds != null && ds.Tables.Count > 0)
                {
                    json = JsonConvert.SerializeObject(ds.Tables[0]);
                    objlistnew.Add(new BO.SectionMaster { dtasstring = json });
                }

               
                // The code and message from the procedure are returned as they are, whether or not
                // a table came back.
                return new ResponseSectionMaster { responseCode = responseCode, responseMessage = responseMessage, responseObject = objlistnew };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseSectionMaster()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        #endregion Function
    }
}
