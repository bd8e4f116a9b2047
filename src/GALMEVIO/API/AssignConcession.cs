/*
 * Manages concession assignments for students by calling SQL Server stored procedures through the
 * dal CommandExecutor. AddUpdateGetAssignConcession handles both reading and saving through one
 * procedure, steered by Action. For "save" it passes the caller's rows as a table-valued
 * parameter. The two report methods take filter values and return either mapped
 * AssignConcessionList objects or the raw first table as JSON. Each method reads the connection
 * string from application state, executes once, copies @Rcode and @Rmessage into a
 * ResponseAssignConcessionBO, and turns any exception into responseCode "0".
 */
using dal;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using BusinessLayer.GALMEVIO.BO;
using System.Web;
using BusinessLayer.CommonClass;
using Newtonsoft.Json;

namespace BusinessLayer.GALMEVIO.API
{
    public class AssignConcession
    {
        static AssignConcession objectAssignConcession = null;
        /// <summary>
        /// Lazily created shared instance. Because every caller gets this same object, any value
        /// stored on its properties is visible across requests.
        /// </summary>
        public static AssignConcession _getInstance
        {
            get
            {
                if (objectAssignConcession == null)
                {
                    objectAssignConcession = new AssignConcession();
                }
                return objectAssignConcession;
            }
        }
        /// <summary>
        /// The instance is a shared singleton, so each call builds its own list rather than this
        /// field.
        /// </summary>
        public List<AssignConcessionList> objAssignConcessionList { get; set; }

        /// <summary>
        /// One entry point for "get" and "save" on Fee.AddUpdateGetAssignConcession. Both actions
        /// send the same set of parameter names, differing only in values, and both map the
        /// returned first table into AssignConcessionList rows.
        /// </summary>
        public ResponseAssignConcessionBO AddUpdateGetAssignConcession(AssignConcessionBO objAssignConcessionBO)
        {
            ResponseAssignConcessionBO objResponseAssignConcessionBO = new ResponseAssignConcessionBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable hshParms = new Hashtable();
                String connectionString = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();

                // The table-valued parameter is built with these four columns in this order.
                // Rows.Add below fills them by position, so its argument order must follow
                // BranchId, Cid, StudentId, IsActive.
                DataTable dtInputDetails = new DataTable();
                dtInputDetails.Columns.Add("BranchId");
                dtInputDetails.Columns.Add("Cid");
                dtInputDetails.Columns.Add("StudentId");
                dtInputDetails.Columns.Add("IsActive");

                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);
                string[] Tablenames = { "AssignConcession" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objAssignConcessionBO.Action, ParameterDirection.Input);
                string manageProcessor = "";
                // "get" filters by class, section and Cid. It still sends the details table, with
                // no rows, plus null @CreatedBy and @IpAddress, so the procedure receives every
                // parameter it declares.
                if (objAssignConcessionBO.Action.ToLower() == "get")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objAssignConcessionBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CurrentClassId", DbType.Int32, objAssignConcessionBO.CurrentClassId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, objAssignConcessionBO.SectionId, ParameterDirection.Input);
                    objSpParameters.Add("@Cid", DbType.Int32, objAssignConcessionBO.Cid, ParameterDirection.Input);
                    objSpParameters.AddSQL("@AssignConcessionDetails", SqlDbType.Structured, dtInputDetails, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // manageProcessor was set to an empty string just above, so this comparison
                    // fails and "get" sends @IsActive = 0.
                    if (manageProcessor.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    objSpParameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAssignConcessionBO.Action.ToLower() == "save")
                {
                    // Each caller-supplied item becomes one row of the table parameter. A null
                    // assignConcessionList throws here, and the exception is reported through the
                    // catch.
                    foreach (AssignConcessionList objAssignConcessionList in objAssignConcessionBO.assignConcessionList)
                    {
                        dtInputDetails.Rows.Add(objAssignConcessionList.BranchId, objAssignConcessionList.Cid, objAssignConcessionList.StudentId, objAssignConcessionList.IsActive);
                    }
                    objSpParameters.Add("@BranchId", DbType.Int32, objAssignConcessionBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CurrentClassId", DbType.Int32, objAssignConcessionBO.CurrentClassId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, objAssignConcessionBO.SectionId, ParameterDirection.Input);
                    // On save the concession is carried per row in the table parameter, so the
                    // scalar @Cid is sent as null.
                    objSpParameters.Add("@Cid", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.AddSQL("@AssignConcessionDetails", SqlDbType.Structured, dtInputDetails, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objAssignConcessionBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Only the first returned table is read, and it is read the same way for "get" and
                // "save".
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetAssignConcession", ds, Tablenames, objSpParameters);
                List<AssignConcessionList> lstAssignConcession = new List<AssignConcessionList>();
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The integer columns go through Convert.ToInt32, which throws on a DBNull
                        // value. A null id therefore fails the whole call into the catch. Text
                        // columns go through Convert.ToString, so nulls there become empty
                        // strings.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            lstAssignConcession.Add(new AssignConcessionList
                            {
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                Cid = Convert.ToInt32(row["Cid"]),
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MotherName = Convert.ToString(row["MotherName"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                Caid = Convert.ToInt32(row["Caid"])
                            });
                        }
                    }
                    // The mapped rows are wrapped in a single AssignConcessionBO. responseObject
                    // therefore holds one element even when the table has many rows or none.
                    List<AssignConcessionBO> assignConcessionBOs = new List<AssignConcessionBO>();
                    assignConcessionBOs.Add(new AssignConcessionBO { assignConcessionList = lstAssignConcession });
                    objResponseAssignConcessionBO.responseCode = Rcode;
                    // RecordCount is the row count of the first table. For example, 12 mapped
                    // students give RecordCount 12 and one wrapper object.
                    objResponseAssignConcessionBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseAssignConcessionBO.responseObject = assignConcessionBOs;
                    objResponseAssignConcessionBO.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing setting, a bad Action or an unconvertible
                // column, reaches this catch. The caller gets responseCode "0" and the exception
                // text.
                objResponseAssignConcessionBO.responseCode = "0";
                objResponseAssignConcessionBO.RecordCount = 0;
                objResponseAssignConcessionBO.responseMessage = ex.Message;
            }
            return objResponseAssignConcessionBO;
        }

        /// <summary>
        /// Reads a concession report filtered by school, branch, class, section and concession. It
        /// maps rows into the same list type as above, with the extra class, section and concession
        /// name columns, and takes no Action.
        /// </summary>
        public ResponseAssignConcessionBO GetAssignConcessionReport(AssignConcessionBO objAssignConcessionBO)
        {
            ResponseAssignConcessionBO objResponseAssignConcessionBO = new ResponseAssignConcessionBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable hshParms = new Hashtable();

                CommandExecutor cmdExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] Tablenames = { "AssignConcession" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@SchoolId", DbType.Int32, objAssignConcessionBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objAssignConcessionBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@CurrentClassId", DbType.Int32, objAssignConcessionBO.CurrentClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objAssignConcessionBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@Cid", DbType.Int32, objAssignConcessionBO.Cid, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The procedure name is spelled "GetAsignConcessionReport" and must match the
                // database object exactly.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetAsignConcessionReport", ds, Tablenames, objSpParameters);
                List<AssignConcessionList> objAssignConcessionList = new List<AssignConcessionList>();
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The same null rules apply as in AddUpdateGetAssignConcession: DBNull
                            // in BranchId, Cid, StudentId or Caid throws, while DBNull in the text
                            // columns becomes an empty string.
                            objAssignConcessionList.Add(new AssignConcessionList
                            {
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                Cid = Convert.ToInt32(row["Cid"]),
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MotherName = Convert.ToString(row["MotherName"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                Caid = Convert.ToInt32(row["Caid"]),
                                ConcessionName = Convert.ToString(row["ConcessionName"])
                            });
                        }
                    }
                    List<AssignConcessionBO> assignConcessionBOs = new List<AssignConcessionBO>();
                    assignConcessionBOs.Add(new AssignConcessionBO { assignConcessionList = objAssignConcessionList });
                    objResponseAssignConcessionBO.responseCode = Rcode;
                    objResponseAssignConcessionBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseAssignConcessionBO.responseObject = assignConcessionBOs;
                    objResponseAssignConcessionBO.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                objResponseAssignConcessionBO.responseCode = "0";
                objResponseAssignConcessionBO.RecordCount = 0;
                objResponseAssignConcessionBO.responseMessage = ex.Message;
            }
            return objResponseAssignConcessionBO;
        }

        /// <summary>
        /// Month-filtered concession report that does not map rows into typed objects. It returns
        /// the first result table as JSON text inside dtasstring, so callers must parse that string
        /// themselves.
        /// </summary>
        public ResponseAssignConcessionBO GetFeeConcessionReport2(AssignConcessionBO objAssignConcessionBO)
        {
            ResponseAssignConcessionBO objResponseAssignConcessionBO = new ResponseAssignConcessionBO();
            try
            {
                string jsondata = string.Empty;
                DataSet ds = new DataSet();
                Hashtable hshParms = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] Tablenames = { "AssignConcession" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@SchoolId", DbType.Int32, objAssignConcessionBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objAssignConcessionBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@CurrentClassId", DbType.Int32, objAssignConcessionBO.CurrentClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objAssignConcessionBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@Cid", DbType.Int32, objAssignConcessionBO.Cid, ParameterDirection.Input);
                objSpParameters.Add("@Month", DbType.Int32, objAssignConcessionBO.Month, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetFeeConcessionReport", ds, Tablenames, objSpParameters);
                objAssignConcessionList = new List<AssignConcessionList>();
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // JsonConvert serializes the DataTable as an array of row objects
                            // keyed by column name. With no rows, jsondata stays an empty string.
                            jsondata = JsonConvert.SerializeObject(ds.Tables[0]);

                        }
                    }
                    List<AssignConcessionBO> assignConcessionBOs = new List<AssignConcessionBO>();
                    // dtasstring is the only member set on the wrapper. assignConcessionList stays
                    // at its default for this report.
                    assignConcessionBOs.Add(new AssignConcessionBO { dtasstring = jsondata });
                    objResponseAssignConcessionBO.responseCode = Rcode;
                    objResponseAssignConcessionBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseAssignConcessionBO.responseObject = assignConcessionBOs;
                    objResponseAssignConcessionBO.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                objResponseAssignConcessionBO.responseCode = "0";
                objResponseAssignConcessionBO.RecordCount = 0;
                objResponseAssignConcessionBO.responseMessage = ex.Message;
            }
            return objResponseAssignConcessionBO;
        }
    }
}
