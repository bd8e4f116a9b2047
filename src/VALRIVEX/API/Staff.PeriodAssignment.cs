/*
 * Exposes staff timetable and assignment operations as thin wrappers over SQL Server stored
 * procedures. Each method returns a ResponseStaff built from the procedure's @Rcode and @Rmessage
 * output parameters. Every method follows the same path: read the connection string from the
 * application-level "Setting" hashtable, fill an SpParameters set, run the procedure through
 * CommandExecutor, then copy result rows into BO.Staff objects. The class, section and subject
 * lookups share one procedure and differ only in the @Action value and the id they send.
 * AssignPeriodToStaff calls its procedure once per requested period and builds its own response
 * code instead of passing @Rcode through. In every method, any exception is caught and becomes
 * response code "0" with the exception message and a null payload.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Staff : Common
    {
        #region Assign Periods
        /// <summary>
        /// Name: GetPeriodListForAssign
        /// Description : This method is used to Get Period List for Assign
        /// </summary>   
        public ResponseStaff GetPeriodListForAssign(BO.Staff objStaff)
        {

            // Returns a staff member's period assignments together with the days they apply to.
            // The procedure is expected to return two result sets, read by position as period rows
            // first and day rows second.
            try
            {
                Hashtable ht = new Hashtable();
                // The connection string is looked up in HttpContext.Current.Application, so this
                // only works inside a live ASP.NET request. Outside one, HttpContext.Current is
                // null, and the resulting exception is caught below and returned as code "0".
                string strConnString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                # region sp Parameter
                CommandExecutor cmdExecutor = new CommandExecutor(strConnString, true);
                DataSet ds = new DataSet();
                // These names are attached to the result sets in the order the procedure returns
                // them. The code below still reads the tables by index, not by name.
                string[] strTableName = { "StaffMaster", "StaffPeriodDayList" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                // Only the staff id is sent. @Rcode and @Rmessage are declared as outputs so the
                // procedure can report its own status, which is handed back to the caller
                // unchanged.
                spParam.Add("@StaffMasterId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #endregion
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetPeriodListForAssign", ds, strTableName, spParam);
                // Convert.ToString turns an @Rcode of 1 into "1" and a null output into an empty
                // string, so reading the outputs does not throw even if the procedure never sets
                // them.
                string strReturnCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode")); string strReturnMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage")); List<BO.Staff> objStaffList = new List<BO.Staff>();
                List<StaffPeriodDayIdList> objStaffPeriodDayIdList = new List<StaffPeriodDayIdList>();
                // Day rows and period rows are mapped only when the first result set has at least
                // one row. With no assignments, the caller gets an empty list plus whatever code
                // and message the procedure set.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Day rows are read once, before the period rows, because the same day list is
                    // attached to every period item built below.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow Row in ds.Tables[1].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull value, so a null DayCode or
                            // TeacherTimeTableId in any row sends the whole call into the catch.
                            // The caller then gets code "0", not a partial list.
                            objStaffPeriodDayIdList.Add(new StaffPeriodDayIdList
                            {
                                DayCode = Convert.ToInt32(Row["DayCode"]),
                                DayName = Convert.ToString(Row["DayName"]),
                                TeacherTimeTableId = Convert.ToInt32(Row["TeacherTimeTableId"]),
                            });
                        }
                    }
                    // Each row of the first result set becomes one BO.Staff describing a single
                    // period slot, with its class, section, subject and branch.
                    foreach (DataRow Row in ds.Tables[0].Rows)
                    {
                        // DayIdList receives the same list instance for every item, so each
                        // returned period carries the staff member's full day list, and a change
                        // made through one item shows in all of them. BranchId is filled from the
                        // BranchMasterId column.
                        objStaffList.Add(new BO.Staff
                        {
                            TeacherTimeTableId = Convert.ToInt32(Row["TeacherTimeTableId"]),
                            StaffName = Convert.ToString(Row["StaffName"]),
                            PeriodId = Convert.ToInt32(Row["PeriodId"]),
                            PeriodName = Convert.ToString(Row["PeriodName"]),
                            ClassId = Convert.ToInt32(Row["ClassId"]),
                            ClassName = Convert.ToString(Row["ClassName"]),
                            ClassSectionId = Convert.ToInt32(Row["ClassSectionId"]),
                            SectionName = Convert.ToString(Row["SectionName"]),
                            ClassSubjectId = Convert.ToInt32(Row["ClassSubjectId"]),
                            SubjectName = Convert.ToString(Row["SubjectName"]),
                            BranchId = Convert.ToInt32(Row["BranchMasterId"]),
                            BranchName = Convert.ToString(Row["BranchName"]),
                            DayIdList = objStaffPeriodDayIdList
                        });
                    }
                }
                // On the normal path, the procedure's own code and message are passed through, so
                // their meaning is defined by the procedure, not by this method.
                return new ResponseStaff
                {
                    responseCode = strReturnCode,
                    responseMessage = strReturnMessage,
                    responseObject = objStaffList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();  // get call stack
                // Any failure, including a missing table or column, yields code "0", the exception
                // text as the message, and a null responseObject.
                return new ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };



            }
        }

        /// <summary>
        /// Public day list on the Staff API object. The local variable of the same name in
        /// GetPeriodListForAssign is a separate variable and does not write to this property.
        /// </summary>
        public List<StaffPeriodDayIdList> objStaffPeriodDayIdList { get; set; }
        /// <summary>
        /// Name: GetClassForAssignPeriod
        /// Description : This method is used to Class List for Assign Period
        /// </summary>   
        public ResponseStaff GetClassForAssignPeriod(BO.Staff objStaff)
        {

            // Lists classes for period assignment through the shared class, section and subject
            // lookup procedure, with @Action set to "CLASS".
            try
            {
                Hashtable ht = new Hashtable();
                string strConnString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                # region sp Parameter
                CommandExecutor cmdExecutor = new CommandExecutor(strConnString, true);
                DataSet ds = new DataSet();
                string[] strTableName = { "StaffMaster" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                // The procedure branches on @Action, and @CommonId carries the id for the chosen
                // branch; for CLASS that id is the staff id.
                spParam.Add("@Action", DbType.String, "CLASS", ParameterDirection.Input);
                spParam.Add("@CommonId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                spParam.Add("@ClassId", DbType.Int32, objStaff.ClassId, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #endregion
                // The same procedure serves the section and subject lookups below; only the
                // @Action value and the id placed in @CommonId differ.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetClassSectionSubjectToAssignPeriod", ds, strTableName, spParam);
                string strReturnCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode")); string strReturnMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage")); List<BO.Staff> objStaffList = new List<BO.Staff>();
                // Rows are mapped only when exactly one result set comes back. Zero or several
                // result sets leave the list empty, while the procedure's code and message are
                // still returned.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow Row in ds.Tables[0].Rows)
                    {
                        // Only ClassId and ClassName are filled; every other BO.Staff property
                        // keeps its default.
                        objStaffList.Add(new BO.Staff
                        {
                            ClassId = Convert.ToInt32(Row["ClassId"]),
                            ClassName = Convert.ToString(Row["ClassName"])

                        });
                    }
                }
                // An empty list with the procedure's code means the procedure ran but returned no
                // rows, or did not return exactly one result set.
                return new ResponseStaff
                {
                    responseCode = strReturnCode,
                    responseMessage = strReturnMessage,
                    responseObject = objStaffList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();  // get call stack
                return new ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Name: GetSectionForAssignPeriod
        /// Description : This method is used to Get Section List for Assign Period
        /// </summary>   
        public ResponseStaff GetSectionForAssignPeriod(BO.Staff objStaff)
        {

            // Lists sections for period assignment through the shared lookup procedure, with
            // @Action set to "SECTION".
            try
            {
                Hashtable ht = new Hashtable();
                string strConnString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                # region sp Parameter
                CommandExecutor cmdExecutor = new CommandExecutor(strConnString, true);
                DataSet ds = new DataSet();
                string[] strTableName = { "StaffMaster" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.Add("@Action", DbType.String, "SECTION", ParameterDirection.Input);
                // Unlike the CLASS and SUBJECT calls, @CommonId carries the class id here, so
                // @CommonId and @ClassId hold the same value and no staff id is sent.
                spParam.Add("@CommonId", DbType.Int32, objStaff.ClassId, ParameterDirection.Input);
                spParam.Add("@ClassId", DbType.Int32, objStaff.ClassId, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #endregion
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetClassSectionSubjectToAssignPeriod", ds, strTableName, spParam);
                string strReturnCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode")); string strReturnMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage")); List<BO.Staff> objStaffList = new List<BO.Staff>();
                // The same single-result-set rule applies: anything other than exactly one table
                // returns an empty list.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow Row in ds.Tables[0].Rows)
                    {
                        // Each row yields one section as a ClassSectionId and SectionName pair;
                        // the other properties stay at their defaults.
                        objStaffList.Add(new BO.Staff
                        {
                            ClassSectionId = Convert.ToInt32(Row["ClassSectionId"]),
                            SectionName = Convert.ToString(Row["SectionName"])

                        });
                    }
                }
                return new ResponseStaff
                {
                    responseCode = strReturnCode,
                    responseMessage = strReturnMessage,
                    responseObject = objStaffList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();  // get call stack
                return new ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Name: GetSubjectForAssignPeriod
        /// Description : This method is used to Get Subject List for Assign Period
        /// </summary>   
        public ResponseStaff GetSubjectForAssignPeriod(BO.Staff objStaff)
        {

            // Lists subjects for period assignment with @Action set to "SUBJECT". As with CLASS,
            // @CommonId carries the staff id, and the class and branch ids are sent alongside it.
            try
            {
                Hashtable ht = new Hashtable();
                string strConnString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                # region sp Parameter
                CommandExecutor cmdExecutor = new CommandExecutor(strConnString, true);
                DataSet ds = new DataSet();
                string[] strTableName = { "StaffMaster" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.Add("@Action", DbType.String, "SUBJECT", ParameterDirection.Input);
                spParam.Add("@CommonId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                spParam.Add("@ClassId", DbType.Int32, objStaff.ClassId, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #endregion
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetClassSectionSubjectToAssignPeriod", ds, strTableName, spParam);
                string strReturnCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode")); string strReturnMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage")); List<BO.Staff> objStaffList = new List<BO.Staff>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow Row in ds.Tables[0].Rows)
                    {
                        // Subject rows fill SubjectId and SubjectName only. A null SubjectId
                        // throws in Convert.ToInt32 and the call returns code "0".
                        objStaffList.Add(new BO.Staff
                        {
                            SubjectId = Convert.ToInt32(Row["SubjectId"]),
                            SubjectName = Convert.ToString(Row["SubjectName"])

                        });
                    }
                }
                return new ResponseStaff
                {
                    responseCode = strReturnCode,
                    responseMessage = strReturnMessage,
                    responseObject = objStaffList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();  // get call stack
                return new ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Name: AssignPeriodToStaff
        /// Description : This method is used to Assign Period To Staff
        /// </summary>   
        public ResponseStaff AssignPeriodToStaff(BO.Staff objStaff)
        {
            // Declared outside the try so the normal path and the catch both build the response in
            // the same variable.
            ResponseStaff objResStaff = null;
            try
            {
                // Collects the names of periods the procedure rejected, each prefixed with a
                // comma. It stays empty when every period is accepted.
                string ResultPeriodName = "";
                Hashtable ht = new Hashtable();
                string strConnString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];


                // Each requested period is saved with its own stored-procedure call, in list
                // order. A null AssignPeriodStaffList throws here and is reported as code "0" by
                // the catch.
                foreach (AssignPeriodStaff list in objStaff.AssignPeriodStaffList)
                { 
                # region sp Parameter
                CommandExecutor cmdExecutor = new CommandExecutor(strConnString, true);
                DataSet ds = new DataSet();
                string[] strTableName = { "TeacherTimeTable" };

                #region DataTable
                // The day table is rebuilt from objStaff.DayIdList on every pass, so all periods
                // in one request are sent with the same set of days.
                DataTable dtDay = new DataTable();
                // SQL Server matches table-valued parameter columns by position, so DayCode must
                // stay first and TeacherTimeTableId second to line up with the table type the
                // procedure expects.
                dtDay.Columns.Add("DayCode");
                dtDay.Columns.Add("TeacherTimeTableId");
                foreach (StaffPeriodDayIdList objlistDay in objStaff.DayIdList)
                {
                    dtDay.Rows.Add(objlistDay.DayCode, objlistDay.TeacherTimeTableId);
                }
                #endregion

                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                // Declared InputOutput so the procedure can write back a timetable id. The value
                // passed in comes from the current request item.
                spParam.Add("@TeacherTimeTableId", DbType.Int32, list.TeacherTimeTableId, ParameterDirection.InputOutput);
                // SqlDbType.Structured sends the whole DataTable as one table-valued parameter, so
                // all days for this period travel in a single call.
                spParam.AddSQL("@TeacherDayIdList", SqlDbType.Structured, dtDay, ParameterDirection.Input);
                spParam.Add("@PeriodId", DbType.Int32, list.PeriodId, ParameterDirection.Input);
                spParam.Add("@ClassSubjectId", DbType.Int32, list.ClassSubjectId, ParameterDirection.Input);
                spParam.Add("@ClassSectionId", DbType.Int32, list.ClassSectionId, ParameterDirection.Input);
                // Staff id, user id and client IP come from the request as a whole and repeat on
                // every call; only period, subject, section and timetable id change per item.
                spParam.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);               
                spParam.Add("@InsertedUserID", DbType.Int32, objStaff.InsertedUserID, ParameterDirection.Input);
                spParam.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #endregion

                // ExecuteDBQuery reads no rows; the outcome of each call is judged only from the
                // output parameters.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AssignPeriodToStaff", spParam);
                string strReturnCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode")); string strReturnMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage")); string TeacherTimeTableId = Convert.ToString(spParam.GetOutputParamValue("@TeacherTimeTableId"));
                // Here a return code of "0" marks a rejected period, which the message below
                // reports as a same class, section and subject clash. Any other code counts as
                // accepted, and its message is dropped.
                if (strReturnCode == "0")
                {
                    
                    // Example: if the second and fourth of four periods, named P2 and P4, are
                    // rejected, the string grows from "" to ",P2" to ",P2,P4".
                    ResultPeriodName += "," + list.PeriodName;

                }
              }
                List<BO.Staff> objStaffList = new List<BO.Staff>();
                // The result object is built before the leading comma is removed, so PeriodList
                // holds the raw form, such as ",P2,P4", or an empty string when nothing was
                // rejected.
                objStaffList.Add(new BO.Staff { PeriodList = Convert.ToString(ResultPeriodName) });

                objResStaff = new ResponseStaff();
                // An empty accumulator means every call was accepted, and the method reports "1"
                // and "Success". This includes an empty request list, where no procedure call is
                // made at all.
                if (ResultPeriodName == "") 
                { 
                    objResStaff.responseCode = "1";
                    objResStaff.responseMessage = "Success";
                    objResStaff.responseObject = objStaffList;

                    return objResStaff;
                }
                else
                {
                    // Substring(1) drops the leading comma, turning ",P2,P4" into "P2,P4" for the
                    // message. It cannot fail here because this branch runs only for a non-empty
                    // string.
                    ResultPeriodName = ResultPeriodName.Substring(1);
                    // Rejection uses "0", the same code as the catch block. The payload tells the
                    // two cases apart: rejected periods come with a result object, while an
                    // exception comes with null.
                    objResStaff.responseCode = "0";
                    objResStaff.responseMessage = "Same class,Same section and same subject can not possible in " + ResultPeriodName;
                    objResStaff.responseObject = objStaffList;
                    return objResStaff;
                }
                }
            catch (Exception ex)
            {
                // An exception anywhere in the loop discards the collected period names; the
                // caller sees only code "0" and the exception message.
                objResStaff = new ResponseStaff();
                objResStaff.responseCode = "0";
                objResStaff.responseMessage = ex.Message.ToString();
                objResStaff.responseObject = null;
                return objResStaff;
            }
        }
        /// <summary>
        /// Name: GetClasswisePeriodList
        /// Description : This method is used to Get Classwise Period List
        /// </summary>   
        public ResponseStaff GetClasswisePeriodList(BO.Staff objStaff)
        {

            // Lists the periods of one class in one branch, with staff, section, subject and
            // period time returned as display strings.
            try
            {
                Hashtable ht = new Hashtable();
                string strConnString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                # region sp Parameter
                CommandExecutor cmdExecutor = new CommandExecutor(strConnString, true);
                DataSet ds = new DataSet();
                string[] strTableName = { "StaffMaster" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                // Only the branch and class ids are sent; no staff id is involved in this lookup.
                spParam.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                spParam.Add("@ClassId", DbType.Int32, objStaff.ClassId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #endregion
                // The single result set is named StaffMaster only as a DataSet table name; rows
                // are read by index.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetClasswisePeriodList", ds, strTableName, spParam);
                string strReturnCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode")); string strReturnMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage")); List<BO.Staff> objStaffList = new List<BO.Staff>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow Row in ds.Tables[0].Rows)
                    {
                        // Every mapped field is a string, and Convert.ToString turns a DBNull
                        // value into an empty string, so null columns do not throw here as the
                        // integer mappings elsewhere do.
                        objStaffList.Add(new BO.Staff
                        {
                            StaffName = Convert.ToString(Row["StaffName"]),
                            PeriodName = Convert.ToString(Row["PeriodName"]),
                            SectionName = Convert.ToString(Row["SectionName"]),
                            SubjectName = Convert.ToString(Row["SubjectName"]),
                            PeriodTime = Convert.ToString(Row["PeriodTime"]),

                        });
                    }
                }
                return new ResponseStaff
                {
                    responseCode = strReturnCode,
                    responseMessage = strReturnMessage,
                    responseObject = objStaffList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();  // get call stack
                return new ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        #endregion

        #region Get Staffwise Period List
        /// <summary>
        /// Name: GetStaffwisePeriodList
        /// Description : This method is used to Get Staffwise Period List
        /// </summary>   
        public ResponseStaff GetStaffwisePeriodList(BO.Staff objStaff)
        {

            // Lists every period assigned to one staff member, keyed only by @StaffId, with one
            // BO.Staff per row.
            try
            {
                Hashtable ht = new Hashtable();
                string strConnString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                # region sp Parameter
                CommandExecutor cmdExecutor = new CommandExecutor(strConnString, true);
                DataSet ds = new DataSet();
                string[] strTableName = { "StaffMaster" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #endregion
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetStaffwisePeriodList", ds, strTableName, spParam);
                string strReturnCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode")); string strReturnMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage")); List<BO.Staff> objStaffList = new List<BO.Staff>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow Row in ds.Tables[0].Rows)
                    {
                        // PeriodId and ClassSubjectId go through Convert.ToInt32 and throw on
                        // DBNull, sending the call into the catch. The string fields become empty
                        // strings instead.
                        objStaffList.Add(new BO.Staff
                        {
                            PeriodId = Convert.ToInt32(Row["PeriodId"]),
                            PeriodName = Convert.ToString(Row["PeriodName"]),
                            ClassName = Convert.ToString(Row["ClassName"]),
                            SectionName = Convert.ToString(Row["SectionName"]),                            
                            ClassSubjectId = Convert.ToInt32(Row["ClassSubjectId"]),
                            SubjectName = Convert.ToString(Row["SubjectName"]),
                            StaffPeriodTime = Convert.ToString(Row["StaffPeriodTime"]) 

                        });
                    }
                }
                return new ResponseStaff
                {
                    responseCode = strReturnCode,
                    responseMessage = strReturnMessage,
                    responseObject = objStaffList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();  // get call stack
                return new ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }

        }

        #endregion

        #region GET APP Access Type
        /// <summary>
        /// Name: GetStaffAppAccessType
        /// Description : This method is used to Get Staff Access APP Type
        /// </summary>   
        public ResponseStaff GetStaffAppAccessType(BO.Staff objStaff)
        {

            // Returns the app access entries linked to a staff member, one BO.Staff per row of the
            // single result set.
            try
            {
                Hashtable ht = new Hashtable();
                string strConnString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                # region sp Parameter
                CommandExecutor cmdExecutor = new CommandExecutor(strConnString, true);
                DataSet ds = new DataSet();
                string[] strTableName = { "StaffMaster" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #endregion
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetStaffAppAccessType", ds, strTableName, spParam);
                string strReturnCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode")); string strReturnMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage")); List<BO.Staff> objStaffList = new List<BO.Staff>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow Row in ds.Tables[0].Rows)
                    {
                        // Password is set to null explicitly, so the returned objects never carry
                        // a password whatever the BO.Staff defaults are. The AppAccess column
                        // fills AppAccessName.
                        objStaffList.Add(new BO.Staff
                        {
                            Password = null,
                            UserName = Convert.ToString(Row["UserName"]),
                            AppAccessName = Convert.ToString(Row["AppAccess"]),
                            AppAccessID = Convert.ToInt32(Row["AppAccessID"])


                        });
                    }
                }
                return new ResponseStaff
                {
                    responseCode = strReturnCode,
                    responseMessage = strReturnMessage,
                    responseObject = objStaffList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();  // get call stack
                return new ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        #endregion
        #region Delete Staff For GreetingApp
        /// <summary>
        /// Name: DeleteStaffForGreetingApp
        /// Description : This method is used to Delete Staff For GreetingApp
        /// </summary>   
        public ResponseStaff DeleteStaffForGreetingApp(BO.Staff objStaff)
        {
            // Declared outside the try so both exit paths fill the same response variable.
            ResponseStaff objRes = null;
            try
            {
                Hashtable ht = new Hashtable();
                string strConnString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                # region sp Parameter
                CommandExecutor cmdExecutor = new CommandExecutor(strConnString, true);
                DataSet ds = new DataSet();
                string[] strTableName = { "StaffMaster" };

                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                // The raw Action string is sent to the procedure. In this method, only the
                // parameter branch below depends on its value.
                spParam.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                // ToLower makes the check case-insensitive, so "DELETE_ACCOUNT" also matches. A
                // null Action throws a NullReferenceException here, which is returned as code "0".
                if (objStaff.Action.ToLower() == "delete_account")
                {
                    // Staff id, password and the greeting-app value are sent only for the
                    // delete_account action. For any other action, the procedure receives just the
                    // action, the client IP and the output parameters.
                    spParam.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                    spParam.Add("@Password", DbType.String, objStaff.Password, ParameterDirection.Input);
                    spParam.Add("@DeleteAccountForGreetingApp", DbType.String, objStaff.DeleteAccountForGreetingApp, ParameterDirection.Input);
                }
                spParam.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #endregion

                // No result rows are read; the response is built entirely from @Rcode and
                // @Rmessage.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_DeleteStaffForGreetingApp", spParam);

                string strReturnCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string strReturnMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));

                // responseObject is not assigned on this path, unlike the catch block, which sets
                // it to null explicitly.
                objRes = new ResponseStaff();
                objRes.responseCode = strReturnCode;
                objRes.responseMessage = strReturnMessage;

                return objRes;
            }
            catch (Exception ex)
            {
                objRes = new ResponseStaff();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;
                return objRes;
            }
        }

        #endregion

        #region Get Staffwise Class Subject List
        /// <summary>
        /// Name: GetStaffwiseClassSubjectList
        /// Description : This method is used to Get Staffwise Class Subject List
        /// </summary>   
        public ResponseStaff GetStaffwiseClassSubjectList(BO.Staff objStaff)
        {

            // Lists a staff member's class and subject assignments for a branch. The Action value
            // is passed straight through for the procedure to interpret.
            try
            {
                Hashtable ht = new Hashtable();
                string strConnString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                # region sp Parameter
                CommandExecutor cmdExecutor = new CommandExecutor(strConnString, true);
                DataSet ds = new DataSet();
                string[] strTableName = { "StaffMaster" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                spParam.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #endregion

                // One result set is expected; if the procedure returns more or none, the list
                // below stays empty.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStaffwiseSubjectClassList", ds, strTableName, spParam);
                string strReturnCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode")); string strReturnMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));

                List<BO.Staff> objStaffList = new List<BO.Staff>();

                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow Row in ds.Tables[0].Rows)
                    {
                        // Column and property names differ here: ClassMasterName fills ClassName
                        // and SubjectName fills ClassSubjectName. A column missing from the result
                        // set throws, and the call returns code "0".
                        objStaffList.Add(new BO.Staff
                        {
                            StaffClassSubjectAssignmentId = Convert.ToInt32(Row["StaffClassSubjectAssignmentId"]),
                            StaffName = Convert.ToString(Row["StaffName"]),
                            ClassName = Convert.ToString(Row["ClassMasterName"]),
                            ClassSubjectName = Convert.ToString(Row["SubjectName"]),

                        });
                    }
                }
                // The procedure's code and message are returned unchanged alongside the mapped
                // rows.
                return new ResponseStaff
                {
                    responseCode = strReturnCode,
                    responseMessage = strReturnMessage,
                    responseObject = objStaffList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();  // get call stack
                return new ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        #endregion

        #region Assign UnAsign ClassSubject To Staff
        /// <summary>
        /// Name: AssignUnAsignClassSubjectToStaff
        /// Description : This method is used to Assign UnAsign ClassSubject To Staff
        /// </summary> 
        public ResponseStaff AssignUnAsignClassSubjectToStaff(BO.Staff objStaff)
        {
            // Declared outside the try so both exit paths fill the same response variable.
            ResponseStaff objRes = null;
            try
            {
                Hashtable ht = new Hashtable();
                string strConnString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
              
                # region sp Parameter
                CommandExecutor cmdExecutor = new CommandExecutor(strConnString, true);
                DataSet ds = new DataSet();
                string[] strTableName = { "StaffClassSubjectAssignment" };

                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                // Every parameter is sent whatever the Action value is; the procedure decides
                // which ones it uses.
                spParam.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                spParam.Add("@ClassId", DbType.Int32, objStaff.ClassId, ParameterDirection.Input);
                spParam.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                // A null ClassSubjectAssignIdList is sent as an empty string, so the procedure
                // always receives a non-null value. The ids travel as one string, not as a
                // table-valued parameter as in AssignPeriodToStaff.
                spParam.Add("@SubjectIdList", DbType.String, objStaff.ClassSubjectAssignIdList==null?"": objStaff.ClassSubjectAssignIdList, ParameterDirection.Input);
                spParam.Add("@StaffClassSubjectAssignmentId", DbType.Int32, objStaff.StaffClassSubjectAssignmentId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #endregion
                ///SP call
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AssignClassSubjectToStaff", spParam);

                string strReturnCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string strReturnMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));

                objRes = new ResponseStaff();
                objRes.responseCode = strReturnCode;
                objRes.responseMessage = strReturnMessage;
                // No rows are read back; the result is only the procedure's code and message, with
                // a null payload.
                objRes.responseObject = null;

                return objRes;
            }
            catch (Exception ex)
            {
                objRes = new ResponseStaff();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;
                return objRes;
            }
        }

        #endregion

        #region Get Staff Category
        /// <summary>
        /// Name: GetStaffCategoryList
        /// Description : This method is used to Get Staff Category
        /// </summary>   

        public ResponseStaff GetStaffCategoryList(BO.Staff objStaff)
        {

            // Returns staff categories for the id sent as @CategoryId, one BO.Staff per row with
            // only the category id and name filled.
            try
            {
                Hashtable ht = new Hashtable();
                string strConnString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                # region sp Parameter
                CommandExecutor cmdExecutor = new CommandExecutor(strConnString,true);
                DataSet ds = new DataSet();
                string[] strTableName = { "StaffMaster" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);               
                // StaffCategoryId is the only value read from the request object.
                spParam.Add("@CategoryId", DbType.Int32, objStaff.StaffCategoryId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #endregion

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStaffCategoryList", ds, strTableName, spParam);
                string strReturnCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode")); string strReturnMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));

                List<BO.Staff> objStaffList = new List<BO.Staff>();

                // As in the other readers, rows are mapped only when exactly one result set comes
                // back, and a null StaffCategoryId column throws into the catch.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow Row in ds.Tables[0].Rows)
                    {
                        objStaffList.Add(new BO.Staff
                        {
                            StaffCategoryId = Convert.ToInt32(Row["StaffCategoryId"]),                           
                            StaffCategory = Convert.ToString(Row["StaffCategory"]),

                        });
                    }
                }
                return new ResponseStaff
                {
                    responseCode = strReturnCode,
                    responseMessage = strReturnMessage,
                    responseObject = objStaffList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();  // get call stack
                return new ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        #endregion

    }
}
