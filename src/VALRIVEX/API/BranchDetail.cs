/*
 * Reads branch data through two stored procedures, using a connection string held in the ASP.NET
 * application state. GetBranchDetail fetches one branch's contact and profile fields by id.
 * BranchReportForSuperAdmin fetches per-branch usage figures with no filter. Both methods add
 * their input parameters plus the @Rcode and @Rmessage outputs, run the procedure into a DataSet,
 * copy every row of the first table into BranchRecordNew objects as strings, and wrap that list in
 * a single BranchDetailBO inside the response. Any exception becomes a response with code "0" and
 * the exception message instead of propagating to the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using BusinessLayer.VALRIVEX.BO;
using dal;
using BusinessLayer.CommonClass;

namespace BusinessLayer.VALRIVEX.API
{
    public class BranchDetail
    {
        static BranchDetail objectBranchDetail;
        /// <summary>
        /// Created on first read and handed back on every later read; both methods keep their
        /// working data in locals, so the shared instance carries no per-call state.
        /// </summary>
        public static BranchDetail _getInstance
        {
            get
            {
                if (objectBranchDetail == null)
                {
                    objectBranchDetail = new BranchDetail();
                }
                return objectBranchDetail;
            }
        }

        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        List<BranchRecordNew> objBranchRecord { get; set; }

        /// <summary>
        /// Looks up the branch whose id is in objBranchDetailBO.BranchId. The caller reads the
        /// procedure's own result code and message from responseCode and responseMessage, and the
        /// rows from responseObject[0].BranchRecordNewList.
        /// </summary>
        public ResponseBranchDetailBO GetBranchDetail(BranchDetailBO objBranchDetailBO)
        {
            ResponseBranchDetailBO objResponseBranchDetailBO = new ResponseBranchDetailBO();
            try
            {
                Hashtable Obj_Hashtable = new Hashtable();
                // The connection string comes from the Hashtable stored under
                // Application["Setting"], so this must run inside an ASP.NET request where
                // HttpContext.Current is set; otherwise the resulting exception lands in the catch
                // block.
                CommandExecutor CE = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataset = new DataSet();

                String[] tblname = new String[1];
                tblname[0] = "BranchMaster";

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@BranchId", DbType.Int32, objBranchDetailBO.BranchId, ParameterDirection.Input);

                // Registered as output parameters so the procedure's status code and message can
                // be read back once ExecuteDataSet returns.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                CE.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetBranchDetail", objDataset, tblname, objSpParameters);

                // Read only after execution; Convert.ToString yields an empty string when an
                // output comes back null or DBNull, so an unset status reaches the caller as "".
                string RCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string RMsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BranchRecordNew> objBranchRecord = new List<BranchRecordNew>();
                if (objDataset != null)
                {
                    if (objDataset.Tables.Count > 0)
                    {
                        // Every column goes through Convert.ToString, so a DBNull value becomes an
                        // empty string, while a column name missing from the result throws and
                        // ends in the catch block with code "0".
                        foreach (DataRow dr in objDataset.Tables[0].Rows)
                        {
                            objBranchRecord.Add(new BranchRecordNew
                            {
                                BranchName = Convert.ToString(dr["BranchName"]),
                                BranchCode = Convert.ToString(dr["BranchCode"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                CityName = Convert.ToString(dr["CityName"]),
                                Pincode = Convert.ToString(dr["Pincode"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                SocityName = Convert.ToString(dr["SocityName"]),
                                AffilatedBy = Convert.ToString(dr["AffilatedBy"]),
                                EmailId = Convert.ToString(dr["EmailId"]),
                                WebsiteUrl = Convert.ToString(dr["WebsiteUrl"]),
                                RegistrationNumber = Convert.ToString(dr["RegistrationNumber"]),
                                WebURL = Convert.ToString(dr["WebURL"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                LandlineNo = Convert.ToString(dr["LandlineNo"]),
                                SchoolImg = Convert.ToString(dr["SchoolImg"]),
                                Description = Convert.ToString(dr["Description"])

                            });


                        }


                    }

                    // RecordCount is the row count of the first table, which matches the number of
                    // mapped records; for example three rows give RecordCount 3 and three
                    // BranchRecordNew entries.
                    objResponseBranchDetailBO.RecordCount = objDataset.Tables[0].Rows.Count;
                }
                else
                {
                    objResponseBranchDetailBO.RecordCount = 0;
                }
                // The records are not returned directly: the response carries a one-element list
                // whose single BranchDetailBO holds them in BranchRecordNewList, and with zero
                // rows that inner list is empty rather than null.
                List<BranchDetailBO> objBranchDetailNew = new List<BranchDetailBO>();
                objBranchDetailNew.Add(new BranchDetailBO
                {
                    BranchRecordNewList = objBranchRecord

                });

                objResponseBranchDetailBO.responseCode = RCode;
                objResponseBranchDetailBO.responseMessage = RMsg;

                objResponseBranchDetailBO.responseObject = objBranchDetailNew;
                return objResponseBranchDetailBO;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();

                // Failure is signalled by code "0" and a null responseObject, so callers must
                // check responseObject before indexing into it for the records.
                objResponseBranchDetailBO.responseCode = "0";
                objResponseBranchDetailBO.responseMessage = ex.Message;
                objResponseBranchDetailBO.responseObject = null;
                return objResponseBranchDetailBO;
            }
           
        }
        /// <summary>
        /// Runs the super-admin report procedure with only the two output parameters, so
        /// objBranchDetailBO is never read; the rows carry per-branch counts and last-use values,
        /// all copied as strings.
        /// </summary>
        public ResponseBranchDetailBO BranchReportForSuperAdmin(BranchDetailBO objBranchDetailBO)
        {
            ResponseBranchDetailBO objResponseBranchDetailBO = new ResponseBranchDetailBO();
            try
            {
                Hashtable Obj_Hashtable = new Hashtable();
                CommandExecutor CE = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataset = new DataSet();

                String[] tblname = new String[1];
                tblname[0] = "BranchMaster";

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                CE.ExecuteDataSet(CommandType.StoredProcedure, "dbo.BranchReportForSuperAdmin", objDataset, tblname, objSpParameters);

                string RCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string RMsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BranchRecordNew> objBranchRecord = new List<BranchRecordNew>();
                if (objDataset != null)
                {
                    if (objDataset.Tables.Count > 0)
                    {
                        foreach (DataRow dr in objDataset.Tables[0].Rows)
                        {
                            // The report columns map onto the same BranchRecordNew type as the
                            // detail lookup but fill a different set of its properties; the
                            // properties not listed here keep their default values.
                            objBranchRecord.Add(new BranchRecordNew
                            {
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Strength = Convert.ToString(dr["Strength"]),
                                UseReportCard = Convert.ToString(dr["UseReportCard"]),
                                LibraryBoks = Convert.ToString(dr["LibraryBoks"]),
                                InventoryStock = Convert.ToString(dr["InventoryStock"]),
                                IncomeExpense = Convert.ToString(dr["IncomeExpense"]),
                                Downloads = Convert.ToString(dr["Downloads"]),
                                UniqueDonload = Convert.ToString(dr["UniqueDonload"]),
                                OnlineClassCount = Convert.ToString(dr["OnlineClassCount"]),
                                OnlineLastUse = Convert.ToString(dr["OnlineLastUse"]),
                                MultiMediaCount = Convert.ToString(dr["MultiMediaCount"]),
                                MultiLatUse = Convert.ToString(dr["MultiLatUse"]),
                                CircularCount = Convert.ToString(dr["CircularCount"]),
                                CircularLast = Convert.ToString(dr["CircularLast"]),
                                HomeworkCount = Convert.ToString(dr["HomeworkCount"]),
                                HomeworkLast = Convert.ToString(dr["HomeworkLast"]),
                                FeeReceipt = Convert.ToString(dr["FeeReceipt"]),
                                FeeLastUse=Convert.ToString(dr["FeeLastUse"]),
                                BranchMasterId=Convert.ToString(dr["BranchMasterId"])                             

                            });


                        }


                    }

                    objResponseBranchDetailBO.RecordCount = objDataset.Tables[0].Rows.Count;
                }
                else
                {
                    objResponseBranchDetailBO.RecordCount = 0;
                }
                // Wrapped the same way as in GetBranchDetail: one BranchDetailBO whose
                // BranchRecordNewList holds every row, so callers can share one reading path for
                // both methods.
                List<BranchDetailBO> objBranchDetailNew = new List<BranchDetailBO>();
                objBranchDetailNew.Add(new BranchDetailBO
                {
                    BranchRecordNewList = objBranchRecord

                });

                objResponseBranchDetailBO.responseCode = RCode;
                objResponseBranchDetailBO.responseMessage = RMsg;

                objResponseBranchDetailBO.responseObject = objBranchDetailNew;
                return objResponseBranchDetailBO;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();

                // As in GetBranchDetail, a failure returns code "0", the exception text and a null
                // responseObject.
                objResponseBranchDetailBO.responseCode = "0";
                objResponseBranchDetailBO.responseMessage = ex.Message;
                objResponseBranchDetailBO.responseObject = null;
                return objResponseBranchDetailBO;
            }
        }
    }
}
