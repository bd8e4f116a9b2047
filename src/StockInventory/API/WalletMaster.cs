/*
 * Wraps the wallet stored procedures in methods that each take a WalletMasterBO, send its fields
 * as procedure parameters and return a ResponseWalletMasterBO. Every method reads the connection
 * string from the "Setting" hashtable in HttpContext.Current.Application and builds its own
 * CommandExecutor and SpParameters. It then runs one procedure and reads back the @Rcode and
 * @Rmessage output parameters. The create, lock and credit calls return those outputs unchanged.
 * The list calls map result tables by position into typed lists, wrapped in a one-element
 * List<WalletMasterBO>. Any exception inside a method becomes a response with code "0" and the
 * exception message, so callers learn of failures only through responseCode.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.StockInventory.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.StockInventory.API
{
    /// <summary>
    /// Each method keeps its executor, parameter set and DataSet in locals and creates them fresh
    /// on every call, so the one instance from _getInstance can be reused across calls without
    /// carrying data between them.
    /// </summary>
    public class WalletMaster
    {
        /// <summary>
        /// Backing field for the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static WalletMaster objectWalletMaster;
        /// <summary>
        /// The first read creates the instance and every later read returns that same object. The
        /// class still has the implicit public constructor, so callers can also create separate
        /// instances directly.
        /// </summary>
        public static WalletMaster _getInstance
        {
            get
            {
                if (objectWalletMaster == null)
                {
                    objectWalletMaster = new WalletMaster();
                }
                return objectWalletMaster;
            }
        }
        public ResponseWalletMasterBO CreateNewwallet(WalletMasterBO objWalletMasterBO)
        {
            ResponseWalletMasterBO objResponseWalletMasterBO = null;
            try
            {
                // Columns added by name alone are typed as string, so IndexNo travels as text and
                // SQL Server converts it to the table type's column type. A structured parameter
                // maps columns by position, so this column order has to match the order in the SQL
                // table type's declaration.
                DataTable dt = new DataTable();
                dt.Columns.Add("IndexNo");
                dt.Columns.Add("walletNo");

                foreach (var item in objWalletMasterBO.WalletNo)
                {
                    // Each item becomes one row, in list order. Duplicates are not filtered here,
                    // so any uniqueness rule on wallet numbers is left to the procedure.
                    dt.Rows.Add(item.IndexNo, item.walletNo);
                }

                Hashtable htReturn = new Hashtable();
                // The connection string comes from application state through HttpContext.Current,
                // so this works only while an HTTP request is being served. With no current
                // context, the null dereference is thrown inside the try, and the caller gets code
                // "0" with the exception message.
                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                SpParameters objSP = new SpParameters(RdbmsType.SqlServer);

                // A DataTable value needs SqlDbType.Structured, and DbType has no structured
                // member, which is why this parameter goes through AddSQL rather than the
                // DbType-based Add used for the scalar parameters.
                objSP.AddSQL("@WalletNoList", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSP.Add("@BranchId", DbType.Int32, objWalletMasterBO.BranchId, ParameterDirection.Input);
                objSP.Add("@CreatedBy", DbType.Int32, objWalletMasterBO.CreatedBy, ParameterDirection.Input);
                objSP.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Output parameters are registered with placeholder values and read back by name
                // after execution, so these names must match the procedure's OUTPUT parameters
                // exactly.
                objSP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery runs the procedure without filling a DataSet; only the two output
                // parameters are used afterwards.
                cmdExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "StockInventory.CreateNewwallet", objSP);

                // Convert.ToString returns an empty string for null or DBNull, so a procedure that
                // never sets @Rcode yields an empty responseCode rather than an exception.
                string responseCode = Convert.ToString(objSP.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSP.GetOutputParamValue("@Rmessage"));
                  objResponseWalletMasterBO = new ResponseWalletMasterBO();
                 objResponseWalletMasterBO.responseCode = responseCode;
                 objResponseWalletMasterBO.responseMessage = responseMessage;
                 objResponseWalletMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                // Any failure, from a missing HttpContext to a SQL error, is reported as code "0"
                // with the raw exception message. Nothing is rethrown, so callers must check
                // responseCode to detect errors.
                objResponseWalletMasterBO = new ResponseWalletMasterBO();
                objResponseWalletMasterBO.responseCode = "0";
                objResponseWalletMasterBO.responseMessage = ex.Message;
                objResponseWalletMasterBO.responseObject = null;
                return objResponseWalletMasterBO;
            }
            return objResponseWalletMasterBO;
        }


        public List<WalletUnAssignList> objWalletUnAssignList { get; set; }
        public List<WalletAssignList> objWalletAssignList { get; set; }
        public ResponseWalletMasterBO GetwalletList(WalletMasterBO objWalletMasterBO)
        {
            ResponseWalletMasterBO objResponseWalletMasterBO = null;
            try
            {
                Hashtable htReturn = new Hashtable();
                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // These names only label the DataSet tables. The code below reads ds.Tables[0] and
                // ds.Tables[1] by index, so the procedure must return the unassigned set first and
                // the assigned set second.
                string[] tableNames = new string[] { "WalletUnAssignList", "WalletAssignList" };
                SpParameters objSp = new SpParameters(RdbmsType.SqlServer);

                // Only BranchId is sent as a filter and no paging parameters are passed, so every
                // wallet of the branch comes back in one call.
                objSp.Add("@BranchId", DbType.Int32, objWalletMasterBO.BranchId, ParameterDirection.Input);
                objSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.GetwalletList", ds, tableNames, objSp);

                string responseCode = Convert.ToString(objSp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSp.GetOutputParamValue("@Rmessage"));

                List<WalletUnAssignList> objWalletUnAssignList = new List<WalletUnAssignList>();
                List<WalletAssignList> objWalletAssignList = new List<WalletAssignList>();
                if (ds != null)
                {
                    // A DBNull in walletId makes Convert.ToInt32 throw, which abandons the whole
                    // call and returns code "0" through the catch. The string fields, by contrast,
                    // turn DBNull into empty strings.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            objWalletUnAssignList.Add(new WalletUnAssignList
                            {
                                Id = Convert.ToInt32(row["walletId"]),
                                walletNo = Convert.ToString(row["walletNo"]),
                                Password = Convert.ToString(row["Password"]),
                                IsLocked = Convert.ToString(row["IsLocked"])
                            });
                        }

                    }
                    // The second result set is mapped with the same four columns as the first. If
                    // the procedure returns only one set, indexing Tables[1] throws, and the catch
                    // reports that exception's message with code "0".
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            objWalletAssignList.Add(new WalletAssignList
                            {
                                Id = Convert.ToInt32(row["walletId"]),
                                walletNo = Convert.ToString(row["walletNo"]),
                                Password = Convert.ToString(row["Password"]),
                                IsLocked = Convert.ToString(row["IsLocked"]),
                            });
                        }

                    }
                }
                // Both lists go into one WalletMasterBO inside a one-element list, so callers read
                // responseObject[0]. A set with no rows produces an empty list, not null.
                var resobj = new List<WalletMasterBO>();
                resobj.Add(new WalletMasterBO
                {
                    WalletAssignList = objWalletAssignList,
                    WalletUnAssignList = objWalletUnAssignList,
                });
                objResponseWalletMasterBO = new ResponseWalletMasterBO();
                objResponseWalletMasterBO.responseObject = resobj;
                if (ds.Tables[1].Rows.Count > 0 || ds.Tables[0].Rows.Count > 0)
                {
                    objResponseWalletMasterBO.responseCode = "1";
                    objResponseWalletMasterBO.responseMessage = "Show Record";
                    objResponseWalletMasterBO.RecordCount = ds.Tables[1].Rows.Count + ds.Tables[0].Rows.Count;
                }
                else
                {
                    objResponseWalletMasterBO.responseCode = "0";
                    objResponseWalletMasterBO.responseMessage = "Record not found";
                    objResponseWalletMasterBO.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                objResponseWalletMasterBO = new ResponseWalletMasterBO();
                objResponseWalletMasterBO.responseCode = "0";
                objResponseWalletMasterBO.responseMessage = ex.Message;
                objResponseWalletMasterBO.responseObject = null;
                return objResponseWalletMasterBO;
            }
            return objResponseWalletMasterBO;
        }


        public List<WalletUserList> objWalletUserList { get; set; }
        /// <summary>
        /// Returns the users linked to one wallet, selected by WalletId, from a single result set.
        /// Each row is copied into a WalletUserList, with StudentId, StaffId, Amount and CreateOn
        /// kept as strings. Rows found give code "1" and a RecordCount equal to the row count. Zero
        /// rows give code "0" and "Record not found", while responseObject still holds a wrapper
        /// with an empty list.
        /// </summary>
        public ResponseWalletMasterBO GetWalletUserDetails(WalletMasterBO objWalletMasterBO)
        {
            ResponseWalletMasterBO objResponseWalletMasterBO = null;
            try
            {
                Hashtable htReturn = new Hashtable();
                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "WalletUserList" };
                SpParameters objSp = new SpParameters(RdbmsType.SqlServer);

                // Only WalletId is sent. No branch is passed, so the procedure selects by wallet
                // alone.
                objSp.Add("@WalletId", DbType.Int32, objWalletMasterBO.WalletId, ParameterDirection.Input);
                objSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.GetWalletUserDetails", ds, tableNames, objSp);

                string responseCode = Convert.ToString(objSp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSp.GetOutputParamValue("@Rmessage"));

                List<WalletUserList> objWalletUserList = new List<WalletUserList>();
                // An empty result set skips the loop. Id and walletId must be non-null in every
                // row, or Convert.ToInt32 throws and the catch takes over.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                  
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The same column-to-property mapping appears in AssignWallettoUser,
                            // so a change to WalletUserList's columns has to be made in both
                            // places.
                            objWalletUserList.Add(new WalletUserList
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                walletId = Convert.ToInt32(row["walletId"]),
                                walletNo = Convert.ToString(row["walletNo"]),
                                Name = Convert.ToString(row["Name"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                StudentId = Convert.ToString(row["StudentId"]),
                                StaffId = Convert.ToString(row["StaffId"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                Amount = Convert.ToString(row["Amount"]),
                                CreateOn = Convert.ToString(row["CreateOn"]),
                                AccountType = Convert.ToString(row["AccountType"]),
                                MobileNo = Convert.ToString(row["MobileNo"]),
                                FatherName= Convert.ToString(row["FatherName"]),
                            });
                        }

                    
                }
                var resobj = new List<WalletMasterBO>();
                resobj.Add(new WalletMasterBO
                {
                    WalletUserList = objWalletUserList,
                });
                objResponseWalletMasterBO = new ResponseWalletMasterBO();
                objResponseWalletMasterBO.responseObject = resobj;
                if (ds.Tables[0].Rows.Count > 0)
                {
                    objResponseWalletMasterBO.responseCode = "1";
                    objResponseWalletMasterBO.responseMessage = "Show Record";
                    objResponseWalletMasterBO.RecordCount =  ds.Tables[0].Rows.Count;
                }
                else
                {
                    objResponseWalletMasterBO.responseCode = "0";
                    objResponseWalletMasterBO.responseMessage = "Record not found";
                    objResponseWalletMasterBO.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                objResponseWalletMasterBO = new ResponseWalletMasterBO();
                objResponseWalletMasterBO.responseCode = "0";
                objResponseWalletMasterBO.responseMessage = ex.Message;
                objResponseWalletMasterBO.responseObject = null;
                return objResponseWalletMasterBO;
            }
            return objResponseWalletMasterBO;
        }
        public List<StudentAndStaffListNotAssignWallet> objStudentAndStaffListNotAssignWallet { get; set; }
        public ResponseWalletMasterBO AssignWallettoUser(WalletMasterBO objWalletMasterBO)
        {
            ResponseWalletMasterBO objResponseWalletMasterBO = null;
            try
            {
                Hashtable htReturn = new Hashtable();
                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "WalletUserList", "UserList" };
                SpParameters objSp = new SpParameters(RdbmsType.SqlServer);
                // Action and AccountType are sent exactly as given, while the branching below
                // lower-cases them. So "Get" and "get" take the same branch here, but the
                // procedure sees the original casing.
                objSp.Add("@Action", DbType.String, objWalletMasterBO.Action, ParameterDirection.Input);
                objSp.Add("@AccountType", DbType.String, objWalletMasterBO.AccountType, ParameterDirection.Input);
                objSp.Add("@BranchId", DbType.Int32, objWalletMasterBO.BranchId, ParameterDirection.Input);
               
                objSp.Add("@CreatedBy", DbType.Int32, objWalletMasterBO.CreatedBy, ParameterDirection.Input);
                objSp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // A null Action throws here and the call returns code "0" with the exception
                // message. AccountType is dereferenced the same way in both branches.
                if(objWalletMasterBO.Action.ToLower() == "get")
                {
                    // In get mode nothing is assigned, so the wallet, amount and both person ids
                    // are all sent as DBNull.
                    objSp.Add("@WalletId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSp.Add("@Amount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objSp.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSp.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // Only "student" and "studentassign" pass ClassId and SectionId as filters;
                    // "staffassign" and every other value send DBNull for both. For example,
                    // AccountType "StudentAssign" with ClassId 4 and SectionId 2 sends 4 and 2,
                    // while "StaffAssign" sends neither.
                    if (objWalletMasterBO.AccountType.ToLower() == "student")
                    {
                        objSp.Add("@ClassId", DbType.Int32, objWalletMasterBO.ClassId, ParameterDirection.Input);
                        objSp.Add("@SectionId", DbType.Int32, objWalletMasterBO.SectionId, ParameterDirection.Input);
                    }
                    else if (objWalletMasterBO.AccountType.ToLower() == "studentassign")
                    {
                        objSp.Add("@ClassId", DbType.Int32, objWalletMasterBO.ClassId, ParameterDirection.Input);
                        objSp.Add("@SectionId", DbType.Int32, objWalletMasterBO.SectionId, ParameterDirection.Input);
                    }
                    else if (objWalletMasterBO.AccountType.ToLower() == "staffassign")
                    {
                        objSp.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        objSp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSp.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        objSp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                }
                else
                {
                    // In assign mode the wallet id and the amount are sent on every call, with
                    // Amount typed as DbType.Decimal.
                    objSp.Add("@WalletId", DbType.Int32, objWalletMasterBO.WalletId, ParameterDirection.Input);
                    objSp.Add("@Amount", DbType.Decimal, objWalletMasterBO.Amount, ParameterDirection.Input);
                    // One of StudentId or StaffId carries the object's value and the other is
                    // DBNull. "student" sends the student id with class and section. Every other
                    // AccountType takes the staff path, sending StaffId and DBNull for the
                    // student, class and section.
                    if (objWalletMasterBO.AccountType.ToLower() == "student")
                    {
                        objSp.Add("@StudentId", DbType.Int32, objWalletMasterBO.StudentId, ParameterDirection.Input);
                        objSp.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        objSp.Add("@ClassId", DbType.Int32, objWalletMasterBO.ClassId, ParameterDirection.Input);
                        objSp.Add("@SectionId", DbType.Int32, objWalletMasterBO.SectionId, ParameterDirection.Input);
                    }
                    else
                    {
                        objSp.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        objSp.Add("@StaffId", DbType.Int32, objWalletMasterBO.StaffId, ParameterDirection.Input);
                        objSp.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        objSp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                }
              
                objSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Two result sets are read by index: wallet users first, then people without a
                // wallet. The table names only label them.
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.AssignWallettoUser", ds, tableNames, objSp);
                string responseCode = Convert.ToString(objSp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSp.GetOutputParamValue("@Rmessage"));
                List<WalletUserList> objWalletUserList = new List<WalletUserList>();
                List<StudentAndStaffListNotAssignWallet> objStudentAndStaffListNotAssignWallet = new List<StudentAndStaffListNotAssignWallet>();
                if (ds != null)
                {
                    // Rows are mapped as in GetWalletUserDetails. A DBNull in Id or walletId
                    // throws, and the catch returns code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            objWalletUserList.Add(new WalletUserList
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                walletId = Convert.ToInt32(row["walletId"]),
                                walletNo = Convert.ToString(row["walletNo"]),
                                Name = Convert.ToString(row["Name"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                StudentId = Convert.ToString(row["StudentId"]),
                                StaffId = Convert.ToString(row["StaffId"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                Amount = Convert.ToString(row["Amount"]),
                                CreateOn = Convert.ToString(row["CreateOn"]),
                                AccountType = Convert.ToString(row["AccountType"]),
                                MobileNo = Convert.ToString(row["MobileNo"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                            });
                        }

                    }
                    // All fields of the second set are read as strings, so DBNull values become
                    // empty strings here instead of failing the call.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            objStudentAndStaffListNotAssignWallet.Add(new StudentAndStaffListNotAssignWallet
                            {
                                StudentId = Convert.ToString(row["StudentId"]),
                                StaffId = Convert.ToString(row["StaffId"]),
                                Name = Convert.ToString(row["Name"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                RollNo = Convert.ToString(row["RollNo"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                MobileNo = Convert.ToString(row["MobileNo"])
                            });
                        }

                    }
                }
                // Both lists share one WalletMasterBO wrapper, so callers read responseObject[0]
                // for either list.
                var resobj = new List<WalletMasterBO>();
                resobj.Add(new WalletMasterBO
                {
                    WalletUserList = objWalletUserList,
                    StudentAndStaffListNotAssignWallet = objStudentAndStaffListNotAssignWallet,
                });
                objResponseWalletMasterBO = new ResponseWalletMasterBO();
                objResponseWalletMasterBO.responseObject = resobj;
                // Example: an assignment that returns 1 user row and 0 unassigned rows yields
                // RecordCount 1 with the procedure's own code and message. A call that returns no
                // rows in either set reports code "0" and "Record not found", whatever @Rcode
                // held.
                if (ds.Tables[0].Rows.Count > 0 || ds.Tables[1].Rows.Count > 0)
                {
                    objResponseWalletMasterBO.responseCode = responseCode;
                    objResponseWalletMasterBO.responseMessage = responseMessage;
                    objResponseWalletMasterBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                }
                else
                {
                    objResponseWalletMasterBO.responseCode = "0";
                    objResponseWalletMasterBO.responseMessage = "Record not found";
                    objResponseWalletMasterBO.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                objResponseWalletMasterBO = new ResponseWalletMasterBO();
                objResponseWalletMasterBO.responseCode = "0";
                objResponseWalletMasterBO.responseMessage = ex.Message;
                objResponseWalletMasterBO.responseObject = null;
                return objResponseWalletMasterBO;
            }
            return objResponseWalletMasterBO;
        }



        public ResponseWalletMasterBO LockUnlockWallet(WalletMasterBO objWalletMasterBO)
        {
            ResponseWalletMasterBO objResponseWalletMasterBO = null;
            try
            {
                Hashtable htReturn = new Hashtable();
                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                SpParameters objSp = new SpParameters(RdbmsType.SqlServer);
              
                objSp.Add("@WalletId", DbType.Int32, objWalletMasterBO.WalletId, ParameterDirection.Input);
                // IsLocked is sent as DbType.Int32 here, while GetwalletList hands IsLocked back
                // to callers as a string.
                objSp.Add("@IsLocked", DbType.Int32, objWalletMasterBO.IsLocked, ParameterDirection.Input);
                objSp.Add("@CreatedBy", DbType.Int32, objWalletMasterBO.CreatedBy, ParameterDirection.Input);
                objSp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "StockInventory.LockUnlockWallet", objSp);

                string responseCode = Convert.ToString(objSp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSp.GetOutputParamValue("@Rmessage"));
                objResponseWalletMasterBO = new ResponseWalletMasterBO();
                objResponseWalletMasterBO.responseCode = responseCode;
                objResponseWalletMasterBO.responseMessage = responseMessage;
                objResponseWalletMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponseWalletMasterBO = new ResponseWalletMasterBO();
                objResponseWalletMasterBO.responseCode = "0";
                objResponseWalletMasterBO.responseMessage = ex.Message;
                objResponseWalletMasterBO.responseObject = null;
                return objResponseWalletMasterBO;
            }
            return objResponseWalletMasterBO;
        }



        public ResponseWalletMasterBO CreditWallet(WalletMasterBO objWalletMasterBO)
        {
            ResponseWalletMasterBO objResponseWalletMasterBO = null;
            try
            {
                Hashtable htReturn = new Hashtable();
                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                SpParameters objSp = new SpParameters(RdbmsType.SqlServer);

                objSp.Add("@Remarks", DbType.String, objWalletMasterBO.Remarks, ParameterDirection.Input);
                objSp.Add("@WalletId", DbType.Int32, objWalletMasterBO.WalletId, ParameterDirection.Input);
                objSp.Add("@Amount", DbType.Double, objWalletMasterBO.Amount, ParameterDirection.Input);
                objSp.Add("@CreatedBy", DbType.Int32, objWalletMasterBO.CreatedBy, ParameterDirection.Input);
                objSp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "StockInventory.CreditWallet", objSp);

                string responseCode = Convert.ToString(objSp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSp.GetOutputParamValue("@Rmessage"));
                objResponseWalletMasterBO = new ResponseWalletMasterBO();
                objResponseWalletMasterBO.responseCode = responseCode;
                objResponseWalletMasterBO.responseMessage = responseMessage;
                objResponseWalletMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponseWalletMasterBO = new ResponseWalletMasterBO();
                objResponseWalletMasterBO.responseCode = "0";
                objResponseWalletMasterBO.responseMessage = ex.Message;
                objResponseWalletMasterBO.responseObject = null;
                return objResponseWalletMasterBO;
            }
            return objResponseWalletMasterBO;
        }


        public List<WalletTransactionList> objWalletTransactionList { get; set; }
        public List<WalletBalance> objWalletBalance { get; set; }

        /// <summary>
        /// Returns a wallet's transactions and its balance summary, looked up by wallet, student or
        /// staff id as chosen by Action. For the three recognised actions, one id parameter carries
        /// a value and the other two are DBNull, so the procedure filters on a single key. The
        /// first result set becomes WalletTransactionList and the second WalletBalance. Code "1"
        /// and the summed row count mean either set had rows.
        /// </summary>
        public ResponseWalletMasterBO GetWalletTransaction(WalletMasterBO objWalletMasterBO)
        {
            ResponseWalletMasterBO objResponseWalletMasterBO = null;
            try
            {
                Hashtable htReturn = new Hashtable();
                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "WalletTransactionList", "WalletBalance" };
                SpParameters objSp = new SpParameters(RdbmsType.SqlServer);
                objSp.Add("@Action", DbType.String, objWalletMasterBO.Action, ParameterDirection.Input);
                // Matching is case-insensitive through ToLower. An Action other than these three
                // adds none of @WalletId, @StudentId or @StaffId, so the procedure receives only
                // @Action and the outputs. A null Action throws, and the catch returns code "0".
                if(objWalletMasterBO.Action.ToLower() == "bywalletid")
                {
                    objSp.Add("@WalletId", DbType.Int32, objWalletMasterBO.WalletId, ParameterDirection.Input);
                    objSp.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSp.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objWalletMasterBO.Action.ToLower() == "bystudentid")
                {
                    objSp.Add("@WalletId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSp.Add("@StudentId", DbType.Int32, objWalletMasterBO.StudentId, ParameterDirection.Input);
                    objSp.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objWalletMasterBO.Action.ToLower() == "bystaffid")
                {
                    objSp.Add("@WalletId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSp.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSp.Add("@StaffId", DbType.Int32, objWalletMasterBO.StaffId, ParameterDirection.Input);
                }
                objSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.GetWalletTransaction", ds, tableNames, objSp);

                string responseCode = Convert.ToString(objSp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSp.GetOutputParamValue("@Rmessage"));

                List<WalletTransactionList> objWalletTransactionList = new List<WalletTransactionList>();
                List<WalletBalance> objWalletBalance = new List<WalletBalance>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // TransactionId and walletId must be non-null. CreditType, DebitType,
                            // Amount and TransactionDate are kept as strings, so dates and amounts
                            // appear as Convert.ToString formats them under the current culture.
                            objWalletTransactionList.Add(new WalletTransactionList
                            {
                                TransactionId = Convert.ToInt32(row["TransactionId"]),
                                walletId = Convert.ToInt32(row["walletId"]),
                                TransactionType = Convert.ToString(row["TransactionType"]),
                                CreditType = Convert.ToString(row["CreditType"]),
                                DebitType = Convert.ToString(row["DebitType"]),
                                Amount = Convert.ToString(row["Amount"]),
                                Remarks = Convert.ToString(row["Remarks"]),
                                TransactionDate = Convert.ToString(row["TransactionDate"])
                            });
                        }

                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            // The result column WalletBalance is copied into AccountBalance. Every
                            // row of this set is kept, not just the first.
                            objWalletBalance.Add(new WalletBalance
                            {
                                walletId= Convert.ToInt32(row["walletId"]),
                                TotalCreditAmount = Convert.ToString(row["TotalCreditAmount"]),
                                TotalDebitAmount = Convert.ToString(row["TotalDebitAmount"]),
                                AccountBalance = Convert.ToString(row["WalletBalance"])
                            });
                        }

                    }
                }
                var resobj = new List<WalletMasterBO>();
                resobj.Add(new WalletMasterBO
                {
                    WalletTransactionList = objWalletTransactionList,
                    WalletBalance = objWalletBalance,
                });
                objResponseWalletMasterBO = new ResponseWalletMasterBO();
                objResponseWalletMasterBO.responseObject = resobj;
                // Example: 10 transaction rows and 1 balance row give code "1" and RecordCount 11.
                // A wallet with a balance row but no transactions still counts as found.
                if (ds.Tables[1].Rows.Count > 0 || ds.Tables[0].Rows.Count > 0)
                {
                    objResponseWalletMasterBO.responseCode = "1";
                    objResponseWalletMasterBO.responseMessage = "Show Record";
                    objResponseWalletMasterBO.RecordCount = ds.Tables[1].Rows.Count + ds.Tables[0].Rows.Count;
                }
                else
                {
                    objResponseWalletMasterBO.responseCode = "0";
                    objResponseWalletMasterBO.responseMessage = "Record not found";
                    objResponseWalletMasterBO.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                objResponseWalletMasterBO = new ResponseWalletMasterBO();
                objResponseWalletMasterBO.responseCode = "0";
                objResponseWalletMasterBO.responseMessage = ex.Message;
                objResponseWalletMasterBO.responseObject = null;
                return objResponseWalletMasterBO;
            }
            return objResponseWalletMasterBO;
        }

        /// <summary>
        /// Looks up wallet id, number and balance for a student or staff member. Action, StudentId
        /// and StaffId are all passed whatever the Action is. Outside the catch, the response code
        /// and message come from the procedure's outputs rather than from row counts. The response
        /// is created before the try, so a call with no rows still returns the procedure's code and
        /// message, with responseObject not set by this method.
        /// </summary>
        public ResponseWalletMasterBO GetWalletIdByStaffIdStudentId(WalletMasterBO objWalletMasterBO)
        {
            ResponseWalletMasterBO objResponseWalletMasterBO = new ResponseWalletMasterBO();
            try
            {
                Hashtable htReturn = new Hashtable();
                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "WalletTransactionList"};
                SpParameters objSp = new SpParameters(RdbmsType.SqlServer);
                objSp.Add("@Action", DbType.String, objWalletMasterBO.Action, ParameterDirection.Input);
                objSp.Add("@StudentId", DbType.Int32, objWalletMasterBO.StudentId, ParameterDirection.Input);
                objSp.Add("@StaffId", DbType.Int32, objWalletMasterBO.StaffId, ParameterDirection.Input);
              
                objSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This procedure is called without a schema prefix, unlike the StockInventory
                // calls above, so SQL Server resolves the name through the connection user's
                // default schema.
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetWalletIdByStaffIdStudentId", ds, tableNames, objSp);

                string responseCode = Convert.ToString(objSp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSp.GetOutputParamValue("@Rmessage"));

                List<WalletTransactionList> objWalletTransactionList = new List<WalletTransactionList>();
                List<WalletBalance> objWalletBalance = new List<WalletBalance>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Only walletId, walletno and WalletBalance are filled. DataRow column
                            // lookup falls back to case-insensitive matching, so "walletid" still
                            // finds a walletId column. A DBNull id throws into the catch.
                            objWalletTransactionList.Add(new WalletTransactionList
                            {
                                walletId = Convert.ToInt32(row["walletid"]),
                                walletno = Convert.ToString(row["walletno"]),
                                WalletBalance = Convert.ToString(row["WalletBalance"])
                            });
                        }
                        var resobj = new List<WalletMasterBO>();
                        resobj.Add(new WalletMasterBO
                        {
                            WalletTransactionList = objWalletTransactionList,
                        });
                        objResponseWalletMasterBO.responseCode = responseCode;
                        objResponseWalletMasterBO.responseObject = resobj;
                        objResponseWalletMasterBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        // With zero rows no list is attached, so callers should check responseCode
                        // before reading responseObject.
                        objResponseWalletMasterBO.responseCode = responseCode;
                        objResponseWalletMasterBO.responseMessage = responseMessage;
                    }
                }
               
            }
            catch (Exception ex)
            {
                objResponseWalletMasterBO = new ResponseWalletMasterBO();
                objResponseWalletMasterBO.responseCode = "0";
                objResponseWalletMasterBO.responseMessage = ex.Message;
                objResponseWalletMasterBO.responseObject = null;
                return objResponseWalletMasterBO;
            }
            return objResponseWalletMasterBO;
        }
    }
}
