/*
 * Saves, updates or reads class-teacher assignments by passing the first entry of an
 * AssignClassTeacherTwoBO's ObjectAssignClassTwoList to the SaveUpdateGetAssignClassTeacher stored
 * procedure. The connection string comes from the "Setting" Hashtable in web application state,
 * and parameters are chosen by the lower-cased Action. The single table the procedure returns is
 * mapped into AssignClassTwo rows. Those rows are wrapped in one AssignClassTeacherTwoBO inside a
 * ResponseAssignClassTeacherTwoBO, together with the procedure's @Rcode and @Rmessage. The
 * instance is a lazily created shared object from _getInstance, and exceptions become a response
 * with code "0" and the exception message.
 */
using System;
using System.Data;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System.Collections;
using System.Collections.Generic;
using BusinessLayer.CommonClass;

namespace BusinessLayer.VALRIVEX.API
{
    public class AssignClassTeacherTwo
    {
        /// <summary>
        /// Shared instance, created on the first read of _getInstance and reused afterwards.
        /// </summary>
        private static AssignClassTeacherTwo objectAssignClassTeacherTwo;

        public static AssignClassTeacherTwo _getInstance
        {
            get
            {
                if (objectAssignClassTeacherTwo == null)
                {
                    objectAssignClassTeacherTwo = new AssignClassTeacherTwo();
                }

                return objectAssignClassTeacherTwo;
            }
        }


        public List<AssignClassTwo> objAssignClassTwoList = new List<AssignClassTwo>();

        /// <summary>
        /// Every action reads ObjectAssignClassTwoList[0], so the list must hold at least one
        /// entry; an empty or null list throws and the caller gets the catch response. Entries
        /// after the first are never sent.
        /// </summary>
        public ResponseAssignClassTeacherTwoBO SaveUpdateGetAssignClassTeacherTwo(AssignClassTeacherTwoBO objAssignClassTeacherTwoBO)
        {
            ResponseAssignClassTeacherTwoBO objResponseGetAssignClassTeacher = null;
            try
            {

                // Without a current HTTP request or a "ConnectionString" entry in the settings
                // Hashtable, this lookup throws and the catch builds the reply.
                Hashtable htConfig = (Hashtable) System.Web.HttpContext.Current.Application["Setting"];

                string connnectionString = htConfig["ConnectionString"].ToString();
                CommandExecutor objcoex = new CommandExecutor(connnectionString, true);
                DataSet ds = new DataSet();
                string[] tableName = { "ClassTeacherAssign" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                // @Action is sent unchanged, so the procedure sees the caller's original letter
                // case even though the branches below compare a lower-cased copy.
                spParam.Add("@Action", DbType.String, objAssignClassTeacherTwoBO.Action, ParameterDirection.Input);

                if (objAssignClassTeacherTwoBO.Action.ToLower() == "save")
                {
                    // A new assignment has no id yet, so @ClassTeacherAssignId is sent as a
                    // database null.
                    spParam.Add("@ClassTeacherAssignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objAssignClassTeacherTwoBO.ObjectAssignClassTwoList[0].BranchId, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, objAssignClassTeacherTwoBO.ObjectAssignClassTwoList[0].ClassId, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, objAssignClassTeacherTwoBO.ObjectAssignClassTwoList[0].SectionId, ParameterDirection.Input);
                    spParam.Add("@StaffId", DbType.Int32, objAssignClassTeacherTwoBO.ObjectAssignClassTwoList[0].StaffId, ParameterDirection.Input);
                    spParam.Add("@ClassSubjectAssignmentId", DbType.Int32, objAssignClassTeacherTwoBO.ObjectAssignClassTwoList[0].ClassSubjectAssignmentId, ParameterDirection.Input);
                    spParam.Add("@StaffType", DbType.String, objAssignClassTeacherTwoBO.ObjectAssignClassTwoList[0].StaffType, ParameterDirection.Input);

                }
                else if (objAssignClassTeacherTwoBO.Action.ToLower() == "update")
                {
                    // Update sends the existing ClassTeacherAssignId plus the same six fields that
                    // save sends.
                    spParam.Add("@ClassTeacherAssignId", DbType.Int32, objAssignClassTeacherTwoBO.ObjectAssignClassTwoList[0].ClassTeacherAssignId, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objAssignClassTeacherTwoBO.ObjectAssignClassTwoList[0].BranchId, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, objAssignClassTeacherTwoBO.ObjectAssignClassTwoList[0].ClassId, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, objAssignClassTeacherTwoBO.ObjectAssignClassTwoList[0].SectionId, ParameterDirection.Input);
                    spParam.Add("@StaffId", DbType.Int32, objAssignClassTeacherTwoBO.ObjectAssignClassTwoList[0].StaffId, ParameterDirection.Input);
                    spParam.Add("@ClassSubjectAssignmentId", DbType.Int32, objAssignClassTeacherTwoBO.ObjectAssignClassTwoList[0].ClassSubjectAssignmentId, ParameterDirection.Input);
                    spParam.Add("@StaffType", DbType.String, objAssignClassTeacherTwoBO.ObjectAssignClassTwoList[0].StaffType, ParameterDirection.Input);
                    
                }
                else
                {
                    // Any other action sends only BranchId, with the id and the remaining fields
                    // as nulls. The first list entry must still exist to supply BranchId.
                    spParam.Add("@ClassTeacherAssignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objAssignClassTeacherTwoBO.ObjectAssignClassTwoList[0].BranchId, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@ClassSubjectAssignmentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@StaffType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    
                }
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objcoex.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGetAssignClassTeacher", ds, tableName, spParam);
                // @Rcode is an Int16 converted to text, so 1 comes back as "1".
                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                List<AssignClassTwo> objAssignClassTwoList = new List<AssignClassTwo>();
                if (ds != null)
                {
                    // Exactly one table is required. With zero tables, or with two or more, the
                    // else branch returns the procedure's code and message, RecordCount 0 and a
                    // null responseObject, even if rows were returned.
                    if (ds.Tables.Count == 1)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Every listed column must be present and the Int32 columns non-null;
                            // a DBNull there makes Convert.ToInt32 throw, and the catch replaces
                            // the whole result.
                            objAssignClassTwoList.Add(new AssignClassTwo()
                            {
                                ClassTeacherAssignId = Convert.ToInt32(dr["ClassTeacherAssignId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                ClassSubjectAssignmentId = Convert.ToInt32(dr["ClassSubjectAssignmentId"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                StaffType = Convert.ToString(dr["StaffType"])

                            });
                        }
                        objResponseGetAssignClassTeacher = new ResponseAssignClassTeacherTwoBO();
                        List<AssignClassTeacherTwoBO> lstAssignClassTeacherTwoBO = new List<AssignClassTeacherTwoBO>();
                        // The mapped rows are wrapped in a one-element list of
                        // AssignClassTeacherTwoBO, so callers find the rows at
                        // responseObject[0].ObjectAssignClassTwoList. RecordCount is the table's
                        // row count, so 3 rows gives 3.
                        lstAssignClassTeacherTwoBO.Add(new AssignClassTeacherTwoBO()
                       {
                            ObjectAssignClassTwoList = objAssignClassTwoList
                        });
                        objResponseGetAssignClassTeacher.responseCode = responseCode;
                        objResponseGetAssignClassTeacher.responseMessage = responseMessage;
                        objResponseGetAssignClassTeacher.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseGetAssignClassTeacher.responseObject = lstAssignClassTeacherTwoBO;
                    }
                    else
                    {
                        objResponseGetAssignClassTeacher = new ResponseAssignClassTeacherTwoBO();
                        objResponseGetAssignClassTeacher.responseCode = responseCode; 
                        objResponseGetAssignClassTeacher.responseMessage = responseMessage;
                        objResponseGetAssignClassTeacher.RecordCount = 0;
                        objResponseGetAssignClassTeacher.responseObject = null;
                    }
                }
                return objResponseGetAssignClassTeacher;
            }
            catch (Exception ex)
            {
                // Failures report code "0" and the exception message with a null responseObject;
                // RecordCount is left unset here.
                objResponseGetAssignClassTeacher = new ResponseAssignClassTeacherTwoBO();
                objResponseGetAssignClassTeacher.responseCode = "0";
                objResponseGetAssignClassTeacher.responseMessage = ex.Message;
                objResponseGetAssignClassTeacher.responseObject = null;
                return objResponseGetAssignClassTeacher;

            }

        }
    }
}
