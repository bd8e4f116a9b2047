/*
 * Reads and maintains admit-card exam entries for a branch through two stored procedures.
 * GetAdmitCardExamMaster passes an Action and BranchId to dbo.AdmitCardExamMasterNew and maps the
 * returned rows. SaveUpdateAdmitCardExamMaster builds exam parameters according to the Action
 * (save, update or delete), calls dbo.SaveUpdateAdmitCardExamMaster and maps its returned rows the
 * same way. Both store the freshly built result list in the public objAdmitCardExamMaster property
 * of the shared instance before filling it. An empty result is reported as code "0" with a fixed
 * message in place of the procedure's own code and message, and any exception yields code "0" with
 * the exception text.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Obtained through _getInstance, so every caller shares one object and its
    /// objAdmitCardExamMaster property.
    /// </summary>
    public class AdmitCardExamMaster
    {
        static AdmitCardExamMaster admitCardExamMaster;
        /// <summary>
        /// Creates the instance on first read and hands back the same one afterwards.
        /// </summary>
        public static AdmitCardExamMaster _getInstance
        {
            get
            {
                if (admitCardExamMaster == null)
                {
                    admitCardExamMaster = new AdmitCardExamMaster();
                }
                return admitCardExamMaster;
            }

        }

        /// <summary>
        /// Set by both methods to the list they are about to fill, so after a call it holds that
        /// call's rows until a later call from any caller replaces it.
        /// </summary>
        public List<BO.AdmitCardExamMaster> objAdmitCardExamMaster { get; set; }
        /// <summary>
        /// Returns a single AdmitCardExamMasterBO carrying the request's BranchId and the mapped
        /// exam rows when the first result table has any rows.
        /// </summary>
        public ResponseAdmitCardExamMasterBO GetAdmitCardExamMaster(AdmitCardExamMasterBO objAdmitCardExamMasterBO)
        {
            ResponseAdmitCardExamMasterBO responseret = new ResponseAdmitCardExamMasterBO();
            try
            {
                DataSet dataSet = new DataSet();
                DataTable dt = new DataTable();
                Hashtable parameter = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                CommandExecutor objCmdExecutor = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tableNames = { "BranchMaster" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                // Action is forwarded unchanged; what each value selects is decided by the
                // procedure.
                spParams.Add("@Action", DbType.String, objAdmitCardExamMasterBO.Action, ParameterDirection.Input);
                spParams.Add("@BranchId", DbType.Int32, objAdmitCardExamMasterBO.BranchId, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.AdmitCardExamMasterNew", ds, tableNames, spParams);

                var responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                List<BO.AdmitCardExamMaster> objAdmitCardExamMaster = new List<BO.AdmitCardExamMaster>();
                // The property receives the list reference before the loop, so it ends up holding
                // the same filled list the response carries.
                this.objAdmitCardExamMaster = objAdmitCardExamMaster;
                if (ds != null)
                {
                    // Only this branch copies the procedure's code and message; with zero rows
                    // they are dropped in favour of the fixed message below.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // ExamId and BranchId go through Convert.ToInt32, so a DBNull in
                            // either throws and the catch turns it into code "0"; DBNull in a text
                            // column becomes an empty string.
                            objAdmitCardExamMaster.Add(new BO.AdmitCardExamMaster
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamTime = Convert.ToString(dr["ExamTime"]),
                                ExaminationCenter = Convert.ToString(dr["ExaminationCenter"]),
                            });
                        }
                        List<AdmitCardExamMasterBO> resObj = new List<AdmitCardExamMasterBO>();
                        resObj.Add(new AdmitCardExamMasterBO
                        {
                            BranchId = objAdmitCardExamMasterBO.BranchId,
                            admitCardExamMaster = objAdmitCardExamMaster
                        });
                        responseret.responseCode = responseCode;
                        responseret.responseMessage = responseMessage;
                        responseret.RecordCount = ds.Tables[0].Rows.Count;
                        responseret.responseObject = resObj;
                    }
                    else
                    {
                        // responseObject is not assigned here, so an empty result reaches the
                        // caller without a list.
                        responseret.responseMessage = "Record not exist in database";
                        responseret.RecordCount = 0;
                        responseret.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace str = new StackTrace();
                responseret.responseCode = "0";
                responseret.responseMessage = ex.Message;
            }
            return responseret;
        }

        /// <summary>
        /// Makes one procedure call per request: for save or update each item in
        /// admitCardExamMaster contributes ExamId, ExamName, ExamTime and ExaminationCenter
        /// parameters, and for delete only ExamId carries a value. A null Action or a null item
        /// list throws inside the try and comes back as code "0" with the exception message.
        /// </summary>
        public ResponseAdmitCardExamMasterBO SaveUpdateAdmitCardExamMaster(AdmitCardExamMasterBO objAdmitCardExamMasterBO)
        {
            ResponseAdmitCardExamMasterBO responseret = new ResponseAdmitCardExamMasterBO();
            try
            {
                DataSet dataSet = new DataSet();
                Hashtable parameter = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                CommandExecutor objCmdExecutor = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Exam Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                spParams.Add("@Action", DbType.String, objAdmitCardExamMasterBO.Action, ParameterDirection.Input);
                spParams.Add("@BranchId", DbType.Int32, objAdmitCardExamMasterBO.BranchId, ParameterDirection.Input);
                // Matching goes through ToLower, so "Save", "SAVE" and "save" all take this
                // branch; any Action other than these and delete adds no exam parameters, and the
                // procedure runs with only Action, BranchId and the outputs.
                if (objAdmitCardExamMasterBO.Action.ToLower() == "save" || objAdmitCardExamMasterBO.Action.ToLower() == "update")
                {
                    foreach (BO.AdmitCardExamMaster objadmitCardExamMaster in objAdmitCardExamMasterBO.admitCardExamMaster)
                    {
                        // Save sends DBNull for ExamId, so no id is passed in; update sends the
                        // item's ExamId, e.g. 12, to identify the row.
                        if (objAdmitCardExamMasterBO.Action.ToLower() == "update")
                            spParams.Add("@ExamId", DbType.Int32, objadmitCardExamMaster.ExamId, ParameterDirection.Input);
                        else
                            spParams.Add("@ExamId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        spParams.Add("@ExamName", DbType.String, objadmitCardExamMaster.ExamName, ParameterDirection.Input);
                        spParams.Add("@ExamTime", DbType.String, objadmitCardExamMaster.ExamTime, ParameterDirection.Input);
                        spParams.Add("@ExaminationCenter", DbType.String, objadmitCardExamMaster.ExaminationCenter, ParameterDirection.Input);
                    }

                }
                else if (objAdmitCardExamMasterBO.Action.ToLower() == "delete")
                {
                    // Delete identifies the exam by ExamId alone; the three text parameters are
                    // still declared, each as DBNull.
                    foreach (BO.AdmitCardExamMaster objadmitCardExamMaster in objAdmitCardExamMasterBO.admitCardExamMaster)
                    {
                        spParams.Add("@ExamId", DbType.Int32, objadmitCardExamMaster.ExamId, ParameterDirection.Input);
                        spParams.Add("@ExamName", DbType.String, DBNull.Value, ParameterDirection.Input);
                        spParams.Add("@ExamTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                        spParams.Add("@ExaminationCenter", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                }
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.SaveUpdateAdmitCardExamMaster", ds, tableNames, spParams);

                var responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                List<BO.AdmitCardExamMaster> objAdmitCardExamMaster = new List<BO.AdmitCardExamMaster>();
                this.objAdmitCardExamMaster = objAdmitCardExamMaster;
                if (ds != null)
                {
                    // The response rows come from whatever the procedure returns after the change;
                    // if it returns none, the call is reported as code "0" with "Record not exist
                    // in database" whatever the procedure's own code was.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objAdmitCardExamMaster.Add(new BO.AdmitCardExamMaster
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamTime = Convert.ToString(dr["ExamTime"]),
                                ExaminationCenter = Convert.ToString(dr["ExaminationCenter"])
                            });
                        }
                        List<AdmitCardExamMasterBO> resObj = new List<AdmitCardExamMasterBO>();
                        resObj.Add(new AdmitCardExamMasterBO
                        {
                            BranchId = objAdmitCardExamMasterBO.BranchId,
                            admitCardExamMaster = objAdmitCardExamMaster

                        });
                        responseret.responseCode = responseCode;
                        responseret.responseMessage = responseMessage;
                        responseret.RecordCount = ds.Tables[0].Rows.Count;
                        responseret.responseObject = resObj;
                    }
                    else
                    {
                        responseret.responseMessage = "Record not exist in database";
                        responseret.RecordCount = 0;
                        responseret.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace str = new StackTrace();
                responseret.responseCode = "0";
                responseret.responseMessage = ex.Message;
            }
            return responseret;
        }
    }
}
