/*
 * Saves a batch of wish members in one stored-procedure call. Each entry of the request's
 * WishesMemberList becomes a row of an in-memory table, and that table is sent as a single
 * table-valued parameter along with the branch, school, group and category ids. The class is
 * reached through a lazily created shared instance, and the method keeps no state on it between
 * calls. After execution the procedure's @Rcode and @Rmessage outputs are read and returned as
 * strings. No rows are read back, so responseObject stays null.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class AddUpdateGetWishesMemberMulti
    {
        private static AddUpdateGetWishesMemberMulti wishesMembersMulti;

        /// <summary>
        /// Creates the instance on first access and hands the same object to every later caller.
        /// </summary>
        public static AddUpdateGetWishesMemberMulti _getInstance
        {
            get
            {
                if (wishesMembersMulti == null)
                {
                    wishesMembersMulti = new AddUpdateGetWishesMemberMulti();
                }
                return wishesMembersMulti;
            }
        }
        public List<WishesMembersBO> objMemberImageList { get; set; }
        public List<WishesMembersBO> objAssignWishesMembersBOList { get; set; }
        public List<WishesMemberList> objWishesMemberList { get; set; }
        public ResponseWishesMembersBO AddUpdateGetWishesMembersMultiple(WishesMembersBO objWishesMembersMultiBO)
        {
            ResponseWishesMembersBO objResponse = null;
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor((string)ht["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Columns are added without a type, so each holds strings. Their order is what the
                // procedure's table type receives, since table-valued parameters map columns by
                // position.
                DataTable dt = new DataTable();
                dt.Columns.Add("SrNo");
                dt.Columns.Add("MemberName");
                dt.Columns.Add("MemberDate");
                dt.Columns.Add("MemberImage");
                dt.Columns.Add("FramedImage");
                // SrNo numbers rows from 1 in list order, so three members give SrNo 1, 2 and 3.
                // An empty list sends an empty table, and a null list throws inside the loop and
                // ends in the catch block.
                var num = 1;
                foreach (var item in objWishesMembersMultiBO.WishesMemberList)
                {
                    dt.Rows.Add(num, item.MemberName, item.MemberDate, item.MemberImage, item.FramedImage);
                    num++;
                }
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objWishesMembersMultiBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objWishesMembersMultiBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objWishesMembersMultiBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@GroupId", DbType.Int32, objWishesMembersMultiBO.GroupId, ParameterDirection.Input);
                objSpParameters.Add("@CategoryId", DbType.Int32, objWishesMembersMultiBO.CategoryId, ParameterDirection.Input);
                objSpParameters.AddSQL("@MemberList", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSpParameters.Add("@IsActive", DbType.Int32, objWishesMembersMultiBO.IsActive, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersMultiBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure without reading a result set, so only the output parameters
                // carry information back.
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "examptc.AddUpdateGetWishesMembersMulti", objSpParameters);
                // Convert.ToString turns a null or DBNull output into an empty string rather than
                // null.
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objResponse = new ResponseWishesMembersBO();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmsg;
                objResponse.responseObject = null;
            }
            catch (Exception ex)
            {
                // Any failure, from a missing Setting entry to a database error, is reported as
                // code "0" with the exception message instead of being thrown to the caller.
                objResponse = new ResponseWishesMembersBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }
    }
}
