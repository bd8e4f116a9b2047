/*
 * Runs the award-list stored procedure for one branch, class and section and turns its result sets
 * into a response object. Rows from the first result set become student entries and rows from the
 * second become branch entries, and both lists go into a single wrapper item of the response. A
 * non-empty student set gives response code "1", an empty one gives code "0" with no payload, and
 * any exception gives code "0" carrying the exception message. The connection string is read from
 * the application-wide "Setting" table, so a live HTTP context is required.
 */
using BusinessLayer.Reportcard.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.Reportcard.API
{
    public class AwardListZAD
    {
        /// <summary>
        /// Single shared instance, created lazily by the property below.
        /// </summary>
        private static AwardListZAD awardlistZAD;

        /// <summary>
        /// Creates the instance on first access and returns that same object on every later access.
        /// </summary>
        public static AwardListZAD _getInstance
        {
            get
            {
                if (awardlistZAD == null)
                {

                    awardlistZAD = new AwardListZAD();


                }
                return awardlistZAD;
            }
        }

        public List<StudentList> objStudentList { get; set; }
        public List<BranchList> objBranchList { get; set; }
        /// <summary>
        /// Never throws to the caller; every outcome, including database or conversion failures, is
        /// reported through responseCode and responseMessage.
        /// </summary>
        public ResponseAwardListBO GetAwardListZAD(AwardListZadBO objAwardListZadBO)
        {
            ResponseAwardListBO objResponseAwardListBO = null;
            try
            {
                var Con = new Hashtable();
                // Needs HttpContext.Current and an application entry "Setting" that holds a
                // Hashtable with a "ConnectionString" key; otherwise the cast or lookup throws and
                // the catch block reports it.
                var dbConnectionStrings = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor dbCmdExecutor = new CommandExecutor(dbConnectionStrings, true);
                DataSet ds = new DataSet();
                // Three names are supplied for the dataset's tables, but only tables 0 and 1 are
                // read below.
                string[] TableName = new string[3];
                TableName[0] = "StudentMaster";
                TableName[1] = "BranchMaster";
                TableName[2] = "CompilesubjectToolcount";
                SpParameters oParam = new SpParameters(RdbmsType.SqlServer);
                oParam.Add("@BranchId", DbType.Int32, objAwardListZadBO.BranchId, ParameterDirection.Input);
                oParam.Add("@ClassId", DbType.Int32, objAwardListZadBO.ClassId, ParameterDirection.Input);
                oParam.Add("@SectionId", DbType.Int32, objAwardListZadBO.SectionId, ParameterDirection.Input);
                // Output parameters for the procedure's status code and message.
                oParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                dbCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "examptc.AwardlistZAD", ds, TableName, oParam);
                string strResponseCode = Convert.ToString(oParam.GetOutputParamValue("@Rcode"));
                string strResponseMessage = Convert.ToString(oParam.GetOutputParamValue("@Rmessage"));
                List<StudentList> objStudentList = new List<StudentList>();
                List<BranchList> objBranchList = new List<BranchList>();
                // Table 0 must exist; if the procedure returns no result set, indexing throws and
                // the catch block returns the exception message instead.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {

                        // Convert.ToString turns a DBNull column into an empty string, but
                        // Convert.ToInt32 throws on a null RollNo, which sends the whole call to
                        // the catch block.
                        objStudentList.Add(new StudentList()
                        {

                            StudentName = Convert.ToString(dr["StudentName"]),
                            SectionName = Convert.ToString(dr["SectionName"]),
                            ClassMasterName = Convert.ToString(dr["ClassMasterName"]),
                            RollNo = Convert.ToInt32(dr["RollNo"]),
                        });
                    }
                    // Branch rows are optional; with an empty table 1 the response still carries
                    // students and an empty branch list.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {

                            objBranchList.Add(new BranchList()
                            {

                                BranchName = Convert.ToString(dr["BranchName"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                            });
                        }
                    }
                    // Students and branches travel together as one AwardListZadBO inside a
                    // one-item list.
                    List<AwardListZadBO> objAwardList = new List<AwardListZadBO>();
                    objAwardList.Add(new AwardListZadBO()
                    {
                        AllStudentList = objStudentList,
                        BranchDetails = objBranchList
                    });

                    objResponseAwardListBO = new ResponseAwardListBO();
                    objResponseAwardListBO.responseObject = objAwardList;
                    if (ds.Tables.Count > 0)
                    {
                        objResponseAwardListBO.responseCode = "1";
                        objResponseAwardListBO.responseMessage = "Show Record";
                        // Counts rows from both tables, e.g. 30 students and 1 branch row give
                        // RecordCount 31.
                        objResponseAwardListBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;

                    }
                    else
                    {
                        objResponseAwardListBO.responseCode = "0";
                        objResponseAwardListBO.responseMessage = "Record not found";
                        objResponseAwardListBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseAwardListBO = new ResponseAwardListBO();
                    objResponseAwardListBO.responseCode = "0";
                    objResponseAwardListBO.responseMessage = "Returning value is null";
                    objResponseAwardListBO.responseObject = null;
                    return objResponseAwardListBO;
                }
            }
            catch (Exception ex)
            {
                objResponseAwardListBO = new ResponseAwardListBO();
                objResponseAwardListBO.responseCode = "0";
                objResponseAwardListBO.responseMessage = ex.Message;
                objResponseAwardListBO.responseObject = null;
                return objResponseAwardListBO;
            }
            return objResponseAwardListBO;
        }


    }
}
