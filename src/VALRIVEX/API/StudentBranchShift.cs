/*
 * Moves a student to another branch by running the ShiftStudentBranch stored procedure with the
 * target branch, class, section, route, fee group and remarks, then reports the procedure's output
 * code and message. No rows are read back; the outcome is only what @Rcode and @Rmessage carry.
 */
using BusinessLayer.VALRIVEX.BO;
using System;
using System.Collections;
using System.Data;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public class StudentBranchShift
    {

        private static StudentBranchShift objStudentBranchShift;
        /// <summary>
        /// Creates the shared instance on first access and returns the same object afterwards.
        /// </summary>
        public static StudentBranchShift _getInstance
        {
            get
            {
                if (objStudentBranchShift == null)
                {
                    objStudentBranchShift = new StudentBranchShift();
                }
                return objStudentBranchShift;
            }
        }

        public ResponseStudentBranchShiftBO ShiftStudentBranch(StudentBranchShiftBO objStudentBranchShiftBO)
        {
            // Created before the try so the success and failure paths fill and return the same
            // object.
            ResponseStudentBranchShiftBO objResponseStudentBranchShiftBO = new ResponseStudentBranchShiftBO();
            try
            {
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)settings["ConnectionString"], true);
                dal.SpParameters spParameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // All IDs go as Int32 and Remarks as a string; the names must match the
                // procedure's parameters.
                spParameters.Add("@ToBranchID", DbType.Int32, objStudentBranchShiftBO.ToBranchID, ParameterDirection.Input);
                spParameters.Add("@StudentID", DbType.Int32, objStudentBranchShiftBO.StudentID, ParameterDirection.Input);
                spParameters.Add("@ClassID", DbType.Int32, objStudentBranchShiftBO.ClassID, ParameterDirection.Input);
                spParameters.Add("@SectionID", DbType.Int32, objStudentBranchShiftBO.SectionID, ParameterDirection.Input);
                spParameters.Add("@RouteId", DbType.Int32, objStudentBranchShiftBO.RouteId, ParameterDirection.Input);
                spParameters.Add("@FeeGroup", DbType.Int32, objStudentBranchShiftBO.FeeGroup, ParameterDirection.Input);
                spParameters.Add("@Remarks", DbType.String, objStudentBranchShiftBO.Remarks, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure without reading a result set; the two output parameters are
                // read right after it returns.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "ShiftStudentBranch", spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                objResponseStudentBranchShiftBO.responseMessage = responseMessage;
                objResponseStudentBranchShiftBO.responseCode = responseCode;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                // Any exception, such as a missing HttpContext or settings entry, becomes code "0"
                // with the exception message.
                objResponseStudentBranchShiftBO.responseCode = "0";
                objResponseStudentBranchShiftBO.responseMessage = ex.Message;
            }
            return objResponseStudentBranchShiftBO;
        }

    }
}
