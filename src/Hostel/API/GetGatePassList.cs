/*
 * Loads the students who are out on gate passes by running one of two SQL Server stored procedures
 * through the dal command executor and turning each result row into a GetGatePassListBO. Both
 * methods take the same path. They read the connection string from the application-level Setting
 * hashtable, bind the inputs plus the @Rcode and @Rmessage output parameters, and fill a DataSet.
 * They then copy the output code and message into a ResponseGetGatePassListBO along with the
 * mapped rows. Any exception becomes a response with code "0", zero records and the exception
 * text, so callers get a response object rather than an exception.
 */
using BusinessLayer.Hostel.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using dal;
using System.Data;
using System.Web;
using System.Net.Http;
using System.Configuration;
using System.Globalization;

namespace BusinessLayer.Hostel.API
{
   public class GetGatePassList
    {
        /// <summary>
        /// Backing field for _getInstance; it is null until the first access.
        /// </summary>
        private static BusinessLayer.Hostel.API.GetGatePassList getGatePassList;

        /// <summary>
        /// Returns one shared instance and creates it on first access, so the
        /// objGetGatePassListBOList property below is shared by every caller that goes through it.
        /// </summary>
        public static BusinessLayer.Hostel.API.GetGatePassList _getInstance
        {
            get
            {
                if (getGatePassList == null)
                {
                    getGatePassList = new BusinessLayer.Hostel.API.GetGatePassList();
                }
                return getGatePassList;
            }
        }
        /// <summary>
        /// AddUpdateGetGatePassList sets this to the list it builds, so it holds the rows of the
        /// latest such call; the Galbelia method fills a local of the same name and leaves this
        /// property as it was.
        /// </summary>
        public List<BusinessLayer.Hostel.BO.GetGatePassListBO> objGetGatePassListBOList { get; set; }


        /// <summary>
        /// Only reads data: it runs GetOutStudentList for the given action, branch, active flag and
        /// date range, then returns the mapped rows with the procedure's code and message.
        /// </summary>
        public BusinessLayer.Hostel.BO.ResponseGetGatePassListBO AddUpdateGetGatePassList(BusinessLayer.Hostel.BO.GetGatePassListBO objGetGatePassListBO)
        {
            BusinessLayer.Hostel.BO.ResponseGetGatePassListBO objResponseGetGatePassListBO = new BusinessLayer.Hostel.BO.ResponseGetGatePassListBO();
            try
            {
                Hashtable hash = new Hashtable();
                // The connection string comes from the Setting hashtable in application state;
                // outside an HTTP request HttpContext.Current is null, this access throws, and the
                // catch block returns code "0".
                dal.CommandExecutor dbCmdExec = new dal.CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
            
                DataSet SubjectSheetList = new DataSet();
                // This name is passed to the executor for the table it fills; the code below reads
                // the table back by position as Tables[0], not by this name.
                string[] TablesName = { "Gatepass.tblAppointment" };
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);

                parameters.Add("@Action", DbType.String, objGetGatePassListBO.Action, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objGetGatePassListBO.BranchId, ParameterDirection.Input);
                parameters.Add("@IsActive", DbType.Int32, objGetGatePassListBO.IsActive, ParameterDirection.Input);
                // Dates are passed through as the caller's raw strings, with no format conversion,
                // unlike the ForGalbelia variant.
                parameters.Add("@FromDate", DbType.String, objGetGatePassListBO.FromDate, ParameterDirection.Input);
                parameters.Add("@ToDate", DbType.String, objGetGatePassListBO.ToDate, ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters; their values are read after
                // execution and copied into the response whether or not rows came back.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                dbCmdExec.ExecuteDataSet(CommandType.StoredProcedure, "dbo.[GetOutStudentList]", SubjectSheetList, TablesName, parameters);
                string strResCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string strResMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.Hostel.BO.GetGatePassListBO> gatePassList = new List<BusinessLayer.Hostel.BO.GetGatePassListBO>();
                // The property is pointed at this list before the loop fills it, so afterwards it
                // holds every row added below.
                objGetGatePassListBOList = gatePassList;
                if (SubjectSheetList != null)
                {
                    // If the executor filled no table, Tables[0] throws and the catch block
                    // reports it, so only a table with zero rows reaches the else branch.
                    if (SubjectSheetList.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in SubjectSheetList.Tables[0].Rows)
                        {
                            // Integer columns go through Convert.ToInt32, which throws on DBNull,
                            // so a single row with a null StudentMasterId, GenderId, ClassMasterID
                            // or SectionId sends the whole call into the catch block;
                            // Convert.ToString turns a DBNull in a text column into an empty
                            // string.
                            gatePassList.Add(new BusinessLayer.Hostel.BO.GetGatePassListBO
                            {
                                StudentMasterID = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                ClassID = Convert.ToInt32(dr["ClassMasterID"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                SectionID = Convert.ToInt32(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                BuildingName = Convert.ToString(dr["BuildingName"]),
                                BlockName = Convert.ToString(dr["BlockName"]),
                                RoomNo = Convert.ToString(dr["RoomNo"]),
                                HostelNo = Convert.ToString(dr["HostelNo"]),
                                AppointmentBy = Convert.ToString(dr["AppointmentBy"]),
                                GatePassGenerationDate = Convert.ToString(dr["GatePassGenerationDate"]),
                                InTime = Convert.ToString(dr["InTime"]),

                            });
                        }
                        objResponseGetGatePassListBO.responseObject = gatePassList;
                        objResponseGetGatePassListBO.responseCode = strResCode;
                        // Each row adds exactly one item, so RecordCount matches the length of the
                        // returned list.
                        objResponseGetGatePassListBO.RecordCount = SubjectSheetList.Tables[0].Rows.Count;
                        objResponseGetGatePassListBO.responseMessage = strResMessage;
                    }
                    else
                    {
                        // With no rows, responseObject stays unassigned.
                        objResponseGetGatePassListBO.responseCode = strResCode;
                        objResponseGetGatePassListBO.responseMessage = strResMessage;
                        objResponseGetGatePassListBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows mapped before a failure are not returned: responseObject stays unassigned,
                // and the response carries only code "0", zero records and the exception message.
                objResponseGetGatePassListBO.responseCode = "0";
                objResponseGetGatePassListBO.RecordCount = 0;
                objResponseGetGatePassListBO.responseMessage = ex.Message;
            }
            return objResponseGetGatePassListBO;


        }


        /// <summary>
        /// Variant using GetOutStudentListForGalbeliaHostel: filters by staff and branch, converts
        /// dates, and maps HostelName in place of building, block and room.
        /// </summary>
        public BusinessLayer.Hostel.BO.ResponseGetGatePassListBO AddUpdateGetGatePassListForGalbelia(BusinessLayer.Hostel.BO.GetGatePassListBO objGetGatePassListBO)
        {
            BusinessLayer.Hostel.BO.ResponseGetGatePassListBO objResponseGetGatePassListBO = new BusinessLayer.Hostel.BO.ResponseGetGatePassListBO();
            try
            {
                Hashtable hash = new Hashtable();
                dal.CommandExecutor dbCmdExec = new dal.CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet SubjectSheetList = new DataSet();
                string[] TablesName = { "Gatepass.tblAppointment" };
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);

                // No @Action or @IsActive is sent here; staff and branch are the only filters
                // besides the dates.
                parameters.Add("@StaffId", DbType.Int32, objGetGatePassListBO.StaffId, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objGetGatePassListBO.BranchId, ParameterDirection.Input);

                // A null or empty date is sent as DBNull. Any other value must match dd-MM-yyyy
                // exactly, with two-digit day and month, and is rewritten as yyyy-MM-dd text. A
                // different shape, such as one using slashes, throws FormatException before the
                // procedure runs.
                if (!string.IsNullOrEmpty(objGetGatePassListBO.FromDate))
                {
                    // InvariantCulture keeps parsing independent of the server's regional
                    // settings.
                    DateTime fromDate = DateTime.ParseExact(objGetGatePassListBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    parameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                if (!string.IsNullOrEmpty(objGetGatePassListBO.ToDate))
                {
                    DateTime toDate = DateTime.ParseExact(objGetGatePassListBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    parameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                dbCmdExec.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetOutStudentListForGalbeliaHostel]", SubjectSheetList, TablesName, parameters);
                string strResCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string strResMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                // This local shadows the objGetGatePassListBOList property, so this method's rows
                // reach callers only through the response object.
                List<BusinessLayer.Hostel.BO.GetGatePassListBO> objGetGatePassListBOList = new List<BusinessLayer.Hostel.BO.GetGatePassListBO>();
                if (SubjectSheetList != null)
                {
                    if (SubjectSheetList.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in SubjectSheetList.Tables[0].Rows)
                        {
                            // The same null rule applies as in the first method: a DBNull in any
                            // Convert.ToInt32 column throws and ends in the catch block.
                            objGetGatePassListBOList.Add(new BusinessLayer.Hostel.BO.GetGatePassListBO
                            {
                                StudentMasterID = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                ClassID = Convert.ToInt32(dr["ClassMasterID"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                SectionID = Convert.ToInt32(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                HostelNo = Convert.ToString(dr["HostelNo"]),
                                HostelName = Convert.ToString(dr["HostelName"]),
                                AppointmentBy = Convert.ToString(dr["AppointmentBy"]),
                                GatePassGenerationDate = Convert.ToString(dr["GatePassGenerationDate"]),
                                InTime = Convert.ToString(dr["InTime"]),

                            });
                        }
                        objResponseGetGatePassListBO.responseObject = objGetGatePassListBOList;
                        objResponseGetGatePassListBO.responseCode = strResCode;
                        objResponseGetGatePassListBO.RecordCount = SubjectSheetList.Tables[0].Rows.Count;
                        objResponseGetGatePassListBO.responseMessage = strResMessage;
                    }
                    else
                    {
                        objResponseGetGatePassListBO.responseCode = strResCode;
                        objResponseGetGatePassListBO.responseMessage = strResMessage;
                        objResponseGetGatePassListBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Also reached when a date fails to parse, in which case the stored procedure is
                // never called.
                objResponseGetGatePassListBO.responseCode = "0";
                objResponseGetGatePassListBO.RecordCount = 0;
                objResponseGetGatePassListBO.responseMessage = ex.Message;
            }
            return objResponseGetGatePassListBO;


        }
    }
}
