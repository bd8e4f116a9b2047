/*
 * Reads and changes class records through two stored procedures, wrapping each procedure's output
 * code and message in a ResponseClassMaster. Both methods take the connection string from the
 * application-wide "Setting" hashtable, so they need a live HttpContext with that entry in place.
 * The read call maps result rows into a new list on each call, while the write call returns an
 * empty list. Exceptions are caught and returned as responses rather than thrown, but the two
 * methods use different error codes, "0" and "Error".
 */
using BusinessLayer.LMSAPP.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Web;

namespace BusinessLayer.LMSAPP.API
{
    public class ClassStore
    {
        /// <summary>
        /// Shared instance behind _getInstance: the first read creates it, and every later read
        /// returns the same object.
        /// </summary>
        private static ClassStore classstore;
        public static ClassStore _getInstance
        {
            get
            {
                if (classstore == null)
                {
                    classstore = new ClassStore();
                }
                return classstore;
            }
        }
        /// <summary>
        /// Not set by the calls below, which build their own lists. Read the list
        /// from the returned response, not from this property.
        /// </summary>
        private List<ClassMaster> objClassList { get; set; }

        public ResponseClassMaster GetClassList(ClassMaster classmaster)
        {
            try
            {
                Hashtable ht = new Hashtable();
                // The cast chain throws if the application has no "Setting" hashtable or its entry
                // is not a string; the catch below then returns that as a failed call.
                string dal = (string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"];
                CommandExecutor cmd = new CommandExecutor(dal, true);
                System.Data.DataSet ds = new DataSet();
                string[] tableNames = new string[] { "AppAccess" };
                SpParameters spparam = new SpParameters(RdbmsType.SqlServer);

                spparam.Add("@classid", DbType.Int64, classmaster.ClassId, ParameterDirection.Input);
                spparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindClass", ds, tableNames, spparam);

                string code = Convert.ToString(spparam.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(spparam.GetOutputParamValue("@Rmessage"));

                List<ClassMaster> objClassList = new List<ClassMaster>();
                // Rows are mapped only when exactly one table comes back. With zero or several
                // result sets the list stays empty, but the procedure's code and message are still
                // returned.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // A NULL in any numeric or boolean column makes Convert throw, which drops
                        // the whole list and returns code "0". ActiveStatus is the text of the
                        // same IsActive column, so a set bit gives "True" and a cleared one gives
                        // "False".
                        objClassList.Add(new ClassMaster()
                        {
                            ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                            ClassName = Convert.ToString(dr["ClassMasterName"]),
                            NormalIssueLimit = Convert.ToInt32(dr["NormalIssueLimit"]),
                            BookBankIssueLimit = Convert.ToInt32(dr["BookBankIssueLimit"]),
                            SecurityAmount = Convert.ToDecimal(dr["SecurityAmount"]),
                            IsActive = Convert.ToBoolean(dr["IsActive"]),
                            ActiveStatus = Convert.ToString(dr["IsActive"])
                        });
                    }
                }

                return new ResponseClassMaster() { responseCode = code, responseMessage = message, responseObject = objClassList };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();

                // Here callers get a null list rather than an empty one, so code that reads
                // responseObject must handle null.
                return new ResponseClassMaster() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        public ResponseClassMaster InsertUpdateDeleteClass(ClassMaster classmaster)
        {
            // Created before the try so that the catch can fill in the same object.
            ResponseClassMaster objop = new ResponseClassMaster();
            try
            {
                Hashtable ht = new Hashtable();
                string dal = (string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"];
                CommandExecutor cmd = new CommandExecutor(dal, true);
                // These stamps are written onto the caller's own object, so the caller sees them
                // after the call; the modifier is taken from InsertedUserID.
                classmaster.LastModifiedOn = DateTime.Now;
                classmaster.LastModifiedBy = classmaster.InsertedUserID;

                using (SqlConnection connection = new SqlConnection(dal))
                {
                    SpParameters spparam = new SpParameters(RdbmsType.SqlServer);
                    // Action is lower-cased before it is sent, so "Insert" and "insert" reach the
                    // procedure alike; a null Action throws here and comes back as an "Error"
                    // response.
                    spparam.Add("@calltype", DbType.String, classmaster.Action.ToLower(), ParameterDirection.Input);
                    spparam.Add("@classid", DbType.Int32, classmaster.ClassId, ParameterDirection.Input);
                    spparam.Add("@securityAmount", DbType.Decimal, classmaster.SecurityAmount, ParameterDirection.Input);
                    spparam.Add("@classname", DbType.String, classmaster.ClassName, ParameterDirection.Input);
                    spparam.Add("@normalIssueLimit", DbType.Int32, classmaster.NormalIssueLimit, ParameterDirection.Input);
                    spparam.Add("@bookBankIssueLimit", DbType.Int32, classmaster.BookBankIssueLimit, ParameterDirection.Input);
                    spparam.Add("@loggedinuser", DbType.Int64, classmaster.InsertedUserID, ParameterDirection.Input);
                    spparam.Add("@rcode", DbType.AnsiString, DbType.Int32, ParameterDirection.Output);
                    spparam.Add("@rmessage", DbType.String, "", ParameterDirection.Output);

                    cmd.ExecuteDBQuery(CommandType.StoredProcedure, "usp_InsertUpdateDeleteClass", spparam);

                    string code = Convert.ToString(spparam.GetOutputParamValue("@rcode"));
                    string message = Convert.ToString(spparam.GetOutputParamValue("@rmessage"));

                    // The list stays empty, because this call reports only the procedure's code
                    // and message, not the changed rows.
                    List<ClassMaster> objClassList = new List<ClassMaster>();

                    objop = new ResponseClassMaster();
                    objop.responseCode = code;
                    objop.responseMessage = message;
                    objop.responseObject = objClassList;

                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                objop.responseCode = "Error";
                objop.responseMessage = ex.Message;
                // A SQL Server unique-key violation is recognised by its message text and replaced
                // with a fixed duplicate-record message; any other error keeps its own text.
                if (ex.Message.Contains("Violation of UNIQUE KEY"))
                {
                    objop.responseMessage = "Duplicate value is not allowed in book ISBN No. and Barcode, Please check for duplicate record.";
                }
            }

            return objop;
        }

    }
}
