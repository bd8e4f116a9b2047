/*
 * Maintains two lookup tables, purposes and appointment-with entries, each through its own stored
 * procedure. Both methods read the connection string from the application "Setting" hashtable and
 * choose their inputs from the lowercased Action ("new", "update", "deactive" or "get"). Each then
 * runs its procedure, reads the @Rcode and @Rmessage outputs and maps the first result table into
 * a list. On success that list becomes the only element of a business-object list inside the
 * response, so callers unwrap one level to reach the rows. Callers share one instance from
 * _getInstance, and failures come back as code "0" with the exception message and a null
 * responseObject.
 */
using BusinessLayer.GATEPASS.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Web;

namespace BusinessLayer.GATEPASS.API
{
    public class Purpose
    {
        /// <summary>
        /// Stored instance returned by _getInstance; null before the first read.
        /// </summary>
        static Purpose purpose;
        /// <summary>
        /// Lazily creates one shared instance without locking, so two first requests at once can
        /// each build one; per-call results are kept in locals, so concurrent callers do not
        /// share them.
        /// </summary>
        public static Purpose _getInstance
        {
            get
            {
                if (purpose == null)
                {
                    purpose = new Purpose();
                }
                return purpose;
            }
        }
        /// <summary>
        /// Not filled by the methods below, which build their lists locally per call; read results
        /// only through the returned response.
        /// </summary>
        private List<PurposeList> objPurposeList { get; set; }
        /// <summary>
        /// As with objPurposeList, the appointment-with method builds its own local list of the
        /// same name rather than using this one.
        /// </summary>
        private List<AppointmentWithList> objAppointmentWithList { get; set; }
        public ResponsePurpose AddUpdatePurposeMaster(PurposeBO objPurpose)
        {
            // Stays null until the try builds a response; both return paths assign it first, so
            // the method does not return null.
            ResponsePurpose responsePurpose = null;
            try
            {

                // Needs HttpContext.Current with a Setting hashtable that holds ConnectionString;
                // otherwise the lookup throws into the catch.
                CommandExecutor objCE = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] xmlName = { "PurposeList" };

                SpParameters objSqlParams = new SpParameters(RdbmsType.SqlServer);
                objSqlParams.Add("@Action", DbType.String, objPurpose.Action, ParameterDirection.Input);
                // A null Action throws here and is returned through the catch as code "0".
                if (objPurpose.Action.ToLower() == "new")
                {
                    // PurposeId is null for a new row; the id is sent only for update and
                    // deactive.
                    objSqlParams.Add("@PurposeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@Purpose", DbType.String, objPurpose.Purpose, ParameterDirection.Input);
                    objSqlParams.Add("@BranchId", DbType.Int32, objPurpose.BranchId, ParameterDirection.Input);
                    objSqlParams.Add("@CreatedBy", DbType.Int32, objPurpose.CreatedBy, ParameterDirection.Input);
                    objSqlParams.Add("@PurposeType", DbType.String, objPurpose.PurposeType, ParameterDirection.Input);
                }
                else if (objPurpose.Action.ToLower() == "update")
                {
                    objSqlParams.Add("@PurposeId", DbType.Int32, objPurpose.PurposeId, ParameterDirection.Input);
                    objSqlParams.Add("@Purpose", DbType.String, objPurpose.Purpose, ParameterDirection.Input);
                    objSqlParams.Add("@BranchId", DbType.Int32, objPurpose.BranchId, ParameterDirection.Input);
                    objSqlParams.Add("@CreatedBy", DbType.Int32, objPurpose.CreatedBy, ParameterDirection.Input);
                    objSqlParams.Add("@PurposeType", DbType.String, objPurpose.PurposeType, ParameterDirection.Input);
                }
                else if (objPurpose.Action.ToLower() == "deactive")
                {
                    objSqlParams.Add("@PurposeId", DbType.Int32, objPurpose.PurposeId, ParameterDirection.Input);
                    objSqlParams.Add("@Purpose", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@BranchId", DbType.Int32, objPurpose.BranchId, ParameterDirection.Input);
                    objSqlParams.Add("@CreatedBy", DbType.Int32, objPurpose.CreatedBy, ParameterDirection.Input);
                    objSqlParams.Add("@PurposeType", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objPurpose.Action.ToLower() == "get")
                {
                    objSqlParams.Add("@PurposeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@Purpose", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@BranchId", DbType.Int32, objPurpose.BranchId, ParameterDirection.Input);
                    objSqlParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@PurposeType", DbType.String, objPurpose.PurposeType, ParameterDirection.Input);
                }
                // The outputs are added after the branch, so they are present in every case,
                // including an unmatched action.
                objSqlParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSqlParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCE.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.AddUpdatePurposeMaster", objDS, xmlName, objSqlParams);
                string resCode = Convert.ToString(objSqlParams.GetOutputParamValue("@Rcode"));
                string resMessage = Convert.ToString(objSqlParams.GetOutputParamValue("@Rmessage"));
                // The local list hides the private property of the same name, so each call keeps
                // its own rows even on the shared instance.
                List<PurposeList> objPurposeList = new List<PurposeList>();
                // Tables[0] throws if the DataSet holds no table, which ends in the catch.
                if (objDS != null && objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in objDS.Tables[0].Rows)
                    {
                        // A DBNull PurposeId or BranchId makes Convert.ToInt32 throw and discards
                        // the whole result; DBNull in the text columns becomes an empty string.
                        objPurposeList.Add(new PurposeList
                        {
                            PurposeId = Convert.ToInt32(dr["PurposeId"]),
                            Purpose = Convert.ToString(dr["Purpose"]),
                            BranchId = Convert.ToInt32(dr["BranchId"]),
                            PurposeType = Convert.ToString(dr["PurposeType"])
                        });
                    }
                }

                // Rows sit one level down, in a single PurposeBO's PurposeList. Example: two rows
                // give a one-element responseObject whose PurposeList has two items, with
                // RecordCount 2. Zero rows still give one element, with an empty list and
                // RecordCount 0.
                List<PurposeBO> objListCat = new List<PurposeBO>();
                objListCat.Add(new PurposeBO() { PurposeList = objPurposeList });
                responsePurpose = new ResponsePurpose();
                responsePurpose.responseCode = resCode;
                responsePurpose.responseMessage = resMessage;
                responsePurpose.responseObject = objListCat;
                // Read from the same table again, so it matches the number of items in
                // PurposeList.
                responsePurpose.RecordCount = objDS.Tables[0].Rows.Count;
            }
            catch (Exception ex)
            {

                // Unlike the success path, responseObject is null and RecordCount is not set here.
                responsePurpose = new ResponsePurpose();
                responsePurpose.responseCode = "0";
                responsePurpose.responseMessage = ex.Message;
                responsePurpose.responseObject = null;
                return responsePurpose;
            }
            return responsePurpose;
        }

        public ResponseAppointmentWith AddUpdateAppointmentWithTable(AppointmentWithBO ObjAppointmentWith)
        {
            // Assigned on both return paths before it is returned.
            ResponseAppointmentWith responseAppointmentWith = null;
            try
            {

                CommandExecutor objCE = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] xmlName = { "PurposeList" };

                SpParameters objSqlParams = new SpParameters(RdbmsType.SqlServer);
                objSqlParams.Add("@Action", DbType.String, ObjAppointmentWith.Action, ParameterDirection.Input);
                // The comparison is on the lowercased Action; a null Action throws here and ends
                // in the catch.
                if (ObjAppointmentWith.Action.ToLower() == "new")
                {
                    objSqlParams.Add("@AppointmentwithId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@Appointmentwith", DbType.String, ObjAppointmentWith.AppointmentWith, ParameterDirection.Input);
                    objSqlParams.Add("@BranchId", DbType.Int32, ObjAppointmentWith.BranchId, ParameterDirection.Input);
                    objSqlParams.Add("@CreatedBy", DbType.Int32, ObjAppointmentWith.CreatedBy, ParameterDirection.Input);
                }
                else if (ObjAppointmentWith.Action.ToLower() == "update")
                {
                    objSqlParams.Add("@AppointmentwithId", DbType.Int32, ObjAppointmentWith.AppointmentWithId, ParameterDirection.Input);
                    objSqlParams.Add("@Appointmentwith", DbType.String, ObjAppointmentWith.AppointmentWith, ParameterDirection.Input);
                    objSqlParams.Add("@BranchId", DbType.Int32, ObjAppointmentWith.BranchId, ParameterDirection.Input);
                    objSqlParams.Add("@CreatedBy", DbType.Int32, ObjAppointmentWith.CreatedBy, ParameterDirection.Input);
                }
                else if (ObjAppointmentWith.Action.ToLower() == "deactive")
                {
                    objSqlParams.Add("@AppointmentwithId", DbType.Int32, ObjAppointmentWith.AppointmentWithId, ParameterDirection.Input);
                    objSqlParams.Add("@Appointmentwith", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@BranchId", DbType.Int32, ObjAppointmentWith.BranchId, ParameterDirection.Input);
                    objSqlParams.Add("@CreatedBy", DbType.Int32, ObjAppointmentWith.CreatedBy, ParameterDirection.Input);
                }
                else if (ObjAppointmentWith.Action.ToLower() == "get")
                {
                    objSqlParams.Add("@AppointmentwithId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@Appointmentwith", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@BranchId", DbType.Int32, ObjAppointmentWith.BranchId, ParameterDirection.Input);
                    objSqlParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // Added after every branch, so both outputs are present whatever the action.
                objSqlParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSqlParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCE.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.AddUpdateAppointmentWithTable", objDS, xmlName, objSqlParams);
                string resCode = Convert.ToString(objSqlParams.GetOutputParamValue("@Rcode"));
                string resMessage = Convert.ToString(objSqlParams.GetOutputParamValue("@Rmessage"));
                // Local list, separate from the private property of the same name, so concurrent
                // calls do not share rows.
                List<AppointmentWithList> objAppointmentWithList = new List<AppointmentWithList>();
                // A DataSet without tables throws on Tables[0], which the catch reports.
                if (objDS != null && objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in objDS.Tables[0].Rows)
                    {
                        // The id is read from a column named Id and the name from Appointmentwith;
                        // a DBNull in Id or BranchId makes Convert.ToInt32 throw, and the whole
                        // call returns code "0".
                        objAppointmentWithList.Add(new AppointmentWithList
                        {
                            AppointmentWithId = Convert.ToInt32(dr["Id"]),
                            AppointmentWith = Convert.ToString(dr["Appointmentwith"]),
                            BranchId = Convert.ToInt32(dr["BranchId"]),
                        });
                    }
                }

                // Rows sit inside a single AppointmentWithBO. Example: four rows give a
                // one-element responseObject whose AppointmentWithList has four items, with
                // RecordCount 4. Zero rows still give one element with an empty list.
                List<AppointmentWithBO> objListCat = new List<AppointmentWithBO>();
                objListCat.Add(new AppointmentWithBO() { AppointmentWithList = objAppointmentWithList });
                responseAppointmentWith = new ResponseAppointmentWith();
                responseAppointmentWith.responseCode = resCode;
                responseAppointmentWith.responseMessage = resMessage;
                responseAppointmentWith.responseObject = objListCat;
                responseAppointmentWith.RecordCount = objDS.Tables[0].Rows.Count;
            }
            catch (Exception ex)
            {

                // Failure response: code "0", the exception text, a null responseObject, and no
                // RecordCount set.
                responseAppointmentWith = new ResponseAppointmentWith();
                responseAppointmentWith.responseCode = "0";
                responseAppointmentWith.responseMessage = ex.Message;
                responseAppointmentWith.responseObject = null;
                return responseAppointmentWith;
            }
            return responseAppointmentWith;
        }
    }
}
