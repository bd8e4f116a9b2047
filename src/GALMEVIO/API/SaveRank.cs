/*
 * Runs SQL Server stored procedures that store student ranks and subject totals and that read back
 * rank lists and per-subject summaries. Each result is wrapped in a ResponseSaveRankBO. The write
 * methods copy the request's list into a DataTable, send it as a Structured (table-valued)
 * parameter, and return the procedure's @Rcode and @Rmessage outputs as they are. The read methods
 * fill a DataSet, turn every column into a string on list objects, and also store those lists on
 * properties of the one shared instance. Each data method catches any exception and returns
 * responseCode "0" with the exception message instead of throwing.
 */
using System;
using System.Collections.Generic;
using BusinessLayer.GALMEVIO.BO;
using System.Data;
using System.Collections;
using dal;
using System.Web;
using System.Net.Mail;
using System.Net.Http;
using Razorpay;
using System.Security.Cryptography;
using Newtonsoft.Json;
namespace BusinessLayer.GALMEVIO.API
{
    public class SaveRank
    {
        /// <summary>
        /// The single instance handed out by _getInstance; it stays null until the first access.
        /// </summary>
        private static SaveRank objectSaveRank = null;
        public static SaveRank _getInstance
        {
            get
            {
                // The first read creates the instance and every later read returns the same
                // object, so list properties set by Getrank or GetStudentSubjectTotal are seen by
                // every caller that shares it.
                if (objectSaveRank == null)
                {
                    objectSaveRank = new SaveRank();
                }
                return objectSaveRank;

            }
        }

        /// <summary>
        /// Sends every entry of RankList to Fee.SaveRank in one call and returns only the
        /// procedure's code and message; responseObject stays null. A failure anywhere, including a
        /// missing context or a null list, ends in the catch with code "0".
        /// </summary>
        public ResponseSaveRankBO SaveRanks(SaveRankBO objSaveRankBO)
        {
            {
                ResponseSaveRankBO objResponseSaveRankBO = new ResponseSaveRankBO();

                try
                {
                    DataSet ds = new DataSet();
                    Hashtable ht = new Hashtable();

                    string conStr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                    DataTable dt;

                    // Application["Setting"] must hold a Hashtable with a "ConnectionString"
                    // entry. If the setting or HttpContext.Current is absent, the lookup throws
                    // inside the try and the method returns code "0".
                    CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                    DataTable dataTables= new DataTable();
                    // Columns added by name alone are string columns, so every value is sent as
                    // text. A DataTable sent as a table-valued parameter is matched to the SQL
                    // table type by position, so this column order has to follow the type's column
                    // order.
                    dataTables.Columns.Add("StudentId");
                    dataTables.Columns.Add("Percentage");
                    dataTables.Columns.Add("Marks");
                    // A null RankList throws here and is reported through the catch; an empty list
                    // sends an empty table and the procedure still runs.
                    foreach (RankList f in objSaveRankBO.RankList)
                    {
                        dataTables.Rows.Add(f.StudentId, f.Percentage,f.Marks);
                    }
                    SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                    // SqlDbType.Structured is what makes the DataTable travel as a table-valued
                    // parameter rather than a scalar.
                    sp.AddSQL("@RankList", SqlDbType.Structured, dataTables, ParameterDirection.Input);
                    sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    // Both output parameters only hold the procedure's values after ExecuteDBQuery
                    // returns, so they are read afterwards.
                    sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    ce.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.SaveRank", sp);
                    // The Int16 output is turned into text, so a returned 1 reaches the caller as
                    // "1".
                    string retCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                    string retMsg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                    


                    objResponseSaveRankBO.responseCode = retCode;
                    objResponseSaveRankBO.responseMessage = retMsg;
                    objResponseSaveRankBO.responseObject = null;
                }
                catch (Exception ex)
                {
                    // RecordCount is set to 0 only on failure; the success path leaves it
                    // untouched.
                    objResponseSaveRankBO.responseCode = "0";
                    objResponseSaveRankBO.RecordCount = 0;
                    objResponseSaveRankBO.responseMessage = ex.Message;
                }
                
                return objResponseSaveRankBO;
            }
        }
        /// <summary>
        /// Replaced by each Getrank call with the list that call built, including an empty list
        /// when no rows come back.
        /// </summary>
        public List<StudentRankList> objStudentRankList { get; set; }
        public ResponseSaveRankBO Getrank(SaveRankBO objSaveRankBO)
        {
            ResponseSaveRankBO objResponseSaveRankBO = null;

            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // The first result table is named "CategoryList", but the rows are read by
                // position through Tables[0].
                string[] aryTableName = { "CategoryList" };

                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@ClassId", DbType.Int32, objSaveRankBO.ClassId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                ce.ExecuteDataSet(CommandType.StoredProcedure, "fee.Getrank", ds, aryTableName, sp);
                string retCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string retMsg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<StudentRankList> rankList = new List<StudentRankList>();
                // The property is given the list before it is filled, so after the call it refers
                // to the same list that the response carries.
                objStudentRankList = rankList;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Convert.ToString turns a DBNull column into an empty string, so null
                        // database values reach the caller as "" rather than null.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            rankList.Add(new StudentRankList()
                            {
                                StudentId = Convert.ToString(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ClassRank = Convert.ToString(dr["ClassRank"]),
                                Percentage= Convert.ToString(dr["Percentage"]),
                                Marks = Convert.ToString(dr["Marks"]),
                                SectionRank= Convert.ToString(dr["SectionRank"])
                            });
                        }
                    }
                    // The list is wrapped even when it is empty, so responseObject is never null
                    // on this path.
                    List<SaveRankBO> lstSaveRank = new List<SaveRankBO>();
                    lstSaveRank.Add(new SaveRankBO()
                    {
                        StudentRankList = rankList
                    });

                    objResponseSaveRankBO = new ResponseSaveRankBO();
                    objResponseSaveRankBO.responseObject = lstSaveRank;

                    // For example, 25 result rows give code "1", "Show Record" and RecordCount 25;
                    // zero rows give code "0" and "Record not found", with the empty list still
                    // attached.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        objResponseSaveRankBO.responseCode = "1";
                        objResponseSaveRankBO.responseMessage = "Show Record";
                        objResponseSaveRankBO.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseSaveRankBO.responseMessage = "Record not found";
                        objResponseSaveRankBO.RecordCount = 0;
                        objResponseSaveRankBO.responseCode = "0";
                    }
                }
                else
                {
                    objResponseSaveRankBO = new ResponseSaveRankBO();
                    objResponseSaveRankBO.responseCode = "0";
                    objResponseSaveRankBO.responseMessage = "Returning value is null";
                    objResponseSaveRankBO.responseObject = null;
                    return objResponseSaveRankBO;
                }
            }
            catch (Exception ex)
            {
                // On any exception a new response is built with code "0", the exception text and a
                // null responseObject.
                objResponseSaveRankBO = new ResponseSaveRankBO();
                objResponseSaveRankBO.responseCode = "0";
                objResponseSaveRankBO.responseMessage = ex.Message;
                objResponseSaveRankBO.responseObject = null;
                return objResponseSaveRankBO;
            }

            return objResponseSaveRankBO;
        }

        /// <summary>
        /// Works exactly like SaveRanks, with the same three-column table and the same response
        /// rules. The only difference is that it calls Fee.SaveRank2223.
        /// </summary>
        public ResponseSaveRankBO SaveRanks2223(SaveRankBO objSaveRankBO)
        {
            {
                ResponseSaveRankBO objResponseSaveRankBO = new ResponseSaveRankBO();

                try
                {
                    DataSet ds = new DataSet();
                    Hashtable ht = new Hashtable();

                    string conStr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                    DataTable dt;

                    CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                    DataTable dataTables = new DataTable();
                    dataTables.Columns.Add("StudentId");
                    dataTables.Columns.Add("Percentage");
                    dataTables.Columns.Add("Marks");
                    foreach (RankList f in objSaveRankBO.RankList)
                    {
                        dataTables.Rows.Add(f.StudentId, f.Percentage, f.Marks);
                    }
                    SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                    sp.AddSQL("@RankList", SqlDbType.Structured, dataTables, ParameterDirection.Input);
                    sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    // The procedure name is the only thing that sets this method apart from
                    // SaveRanks.
                    ce.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.SaveRank2223", sp);
                    string retCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                    string retMsg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));



                    objResponseSaveRankBO.responseCode = retCode;
                    objResponseSaveRankBO.responseMessage = retMsg;
                    objResponseSaveRankBO.responseObject = null;
                }
                catch (Exception ex)
                {
                    objResponseSaveRankBO.responseCode = "0";
                    objResponseSaveRankBO.RecordCount = 0;
                    objResponseSaveRankBO.responseMessage = ex.Message;
                }

                return objResponseSaveRankBO;
            }
        }

        /// <summary>
        /// Same steps and response rules as SaveRanks, but the rows go to Fee.SaveRank2324.
        /// </summary>
        public ResponseSaveRankBO SaveRanks2324(SaveRankBO objSaveRankBO)
        {
            {
                ResponseSaveRankBO objResponseSaveRankBO = new ResponseSaveRankBO();

                try
                {
                    DataSet ds = new DataSet();
                    Hashtable ht = new Hashtable();

                    string conStr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                    DataTable dt;

                    CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                    DataTable dataTables = new DataTable();
                    dataTables.Columns.Add("StudentId");
                    dataTables.Columns.Add("Percentage");
                    dataTables.Columns.Add("Marks");
                    foreach (RankList f in objSaveRankBO.RankList)
                    {
                        dataTables.Rows.Add(f.StudentId, f.Percentage, f.Marks);
                    }
                    SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                    sp.AddSQL("@RankList", SqlDbType.Structured, dataTables, ParameterDirection.Input);
                    sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    // The procedure name is the only thing that sets this method apart from
                    // SaveRanks.
                    ce.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.SaveRank2324", sp);
                    string retCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                    string retMsg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                    objResponseSaveRankBO.responseCode = retCode;
                    objResponseSaveRankBO.responseMessage = retMsg;
                    objResponseSaveRankBO.responseObject = null;
                }
                catch (Exception ex)
                {
                    objResponseSaveRankBO.responseCode = "0";
                    objResponseSaveRankBO.RecordCount = 0;
                    objResponseSaveRankBO.responseMessage = ex.Message;
                }

                return objResponseSaveRankBO;
            }
        }

        public List<StudentSubjectTotalList> objStudentSubjectTotalList { get; set; }
        /// <summary>
        /// Sends each StudentSubjectTotalList entry to [Fee].[SaveSubjectTotal] as one nine-column
        /// table and returns only the procedure's code and message. A null StudentSubjectTotalList
        /// throws and is reported with code "0".
        /// </summary>
        public ResponseSaveRankBO SubjectTotalList(SaveRankBO objSaveRankBO)
        {
            {
                ResponseSaveRankBO objResponseSaveRankBO = new ResponseSaveRankBO();

                try
                {
                    DataSet ds = new DataSet();
                    Hashtable ht = new Hashtable();

                    string conStr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                    DataTable dt;

                    CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                    DataTable dataTables = new DataTable();
                    // As with the rank tables, these string columns reach the SQL table type by
                    // position, so their order must stay aligned with that type and with the value
                    // order below.
                    dataTables.Columns.Add("StudentId");
                    dataTables.Columns.Add("Marks");
                    dataTables.Columns.Add("SubjectId");
                    dataTables.Columns.Add("BranchId");
                    dataTables.Columns.Add("Session");
                    dataTables.Columns.Add("SectionId");
                    dataTables.Columns.Add("ClassId");
                    dataTables.Columns.Add("Term");
                    dataTables.Columns.Add("classname");
                    foreach (StudentSubjectTotalList f in objSaveRankBO.StudentSubjectTotalList)
                    {
                        // The values are listed in the same order as the columns above, ending
                        // with the lowercase classname member.
                        dataTables.Rows.Add(f.StudentId, f.Marks, f.SubjectId, f.BranchId, f.Session, f.SectionId, f.ClassId, f.Term,f.classname);
                    }
                    SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                    sp.AddSQL("@SubjectTotal", SqlDbType.Structured, dataTables, ParameterDirection.Input);
                    sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    ce.ExecuteDBQuery(CommandType.StoredProcedure, "[Fee].[SaveSubjectTotal]", sp);
                    string retCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                    string retMsg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));



                    objResponseSaveRankBO.responseCode = retCode;
                    objResponseSaveRankBO.responseMessage = retMsg;
                    objResponseSaveRankBO.responseObject = null;
                }
                catch (Exception ex)
                {
                    objResponseSaveRankBO.responseCode = "0";
                    objResponseSaveRankBO.RecordCount = 0;
                    objResponseSaveRankBO.responseMessage = ex.Message;
                }

                return objResponseSaveRankBO;
            }
        }

        public List<SubjectTotalList> objSubjectTotalList { get; set; }
        public List<SchoolMasterList> objSchoolMasterList { get; set; }
        /// <summary>
        /// Reads school details and per-subject totals for one branch, class, section and term from
        /// [Fee].[getStudentSubjectTotal]. Both lists are returned inside one SaveRankBO and are
        /// also stored on the two list properties.
        /// </summary>
        public ResponseSaveRankBO GetStudentSubjectTotal(SaveRankBO objSaveRankBO)
        {
            ResponseSaveRankBO objResponseSaveRankBO = null;

            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // The procedure must return the school table first and the subject totals second,
                // because the code reads Tables[0] and Tables[1] by position.
                string[] aryTableName = { "SchoolMaster", "SubjectTotallist" };

                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // All four filters are sent as strings, ClassId included, unlike Getrank, which
                // sends ClassId as Int32.
                sp.Add("@ClassId", DbType.String, objSaveRankBO.ClassId, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.String, objSaveRankBO.BranchId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.String, objSaveRankBO.SectionId, ParameterDirection.Input);
                sp.Add("@Term", DbType.String, objSaveRankBO.Term, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                ce.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[getStudentSubjectTotal]", ds, aryTableName, sp);
                string retCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string retMsg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<SchoolMasterList> schoolMasterList = new List<SchoolMasterList>();
                List<SubjectTotalList> subjectTotalList = new List<SubjectTotalList>();
                objSchoolMasterList = schoolMasterList;
                objSubjectTotalList = subjectTotalList;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            schoolMasterList.Add(new SchoolMasterList()
                            {
                                BranchId = Convert.ToString(dr["BranchId"]),
                                DisplayBranchName = Convert.ToString(dr["DisplayBranchName"]),
                                BranchCode = Convert.ToString(dr["BranchCode"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                SocityName = Convert.ToString(dr["SocityName"]),
                                AffilatedBy = Convert.ToString(dr["AffilatedBy"]),
                                AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                SchoolCode = Convert.ToString(dr["SchoolCode"]),
                                EmailId = Convert.ToString(dr["EmailId"]),
                                WebsiteUrl = Convert.ToString(dr["WebsiteUrl"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                Palace = Convert.ToString(dr["Palace"]),
                                Releasingdate = Convert.ToString(dr["Releasingdate"]),
                                TeacherSignaturePath= Convert.ToString(dr["TeacherSignaturePath"])
                            });
                        }
                    }
                    // A second result table is required. The code indexes Tables[1] whenever the
                    // DataSet exists, and a missing table throws into the catch.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            subjectTotalList.Add(new SubjectTotalList()
                            {
                                Branchid = Convert.ToString(dr["Branchid"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                TotalStudent = Convert.ToString(dr["TotalStudent"]),
                                Above90 = Convert.ToString(dr["Above90"]),
                                Above80 = Convert.ToString(dr["Above80"]),
                                Above70 = Convert.ToString(dr["Above70"]),
                                Above60 = Convert.ToString(dr["Above60"]),
                                Above50 = Convert.ToString(dr["Above50"]),
                                Above40 = Convert.ToString(dr["Above40"]),
                                Above33 = Convert.ToString(dr["Above33"]),
                                below33 = Convert.ToString(dr["below33"]),
                                Class = Convert.ToString(dr["Class"]),
                                Term = Convert.ToString(dr["Term"]),
                                Session = Convert.ToString(dr["Session"]),
                                Section = Convert.ToString(dr["Section"])
                            });
                        }
                    }
                    List<SaveRankBO> lstSaveRank = new List<SaveRankBO>();
                    lstSaveRank.Add(new SaveRankBO()
                    {
                        SchoolMasterList = schoolMasterList,
                        SubjectTotalList = subjectTotalList
                    });

                    objResponseSaveRankBO = new ResponseSaveRankBO();
                    objResponseSaveRankBO.responseObject = lstSaveRank;

                    // Only the school table decides success. For example, 1 school row with 0
                    // subject rows gives code "1" and RecordCount 1. With 0 school rows the code
                    // is "0" and "Record not found", even if subject rows were read and attached.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        objResponseSaveRankBO.responseCode = "1";
                        objResponseSaveRankBO.responseMessage = "Show Record";
                        objResponseSaveRankBO.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseSaveRankBO.responseMessage = "Record not found";
                        objResponseSaveRankBO.RecordCount = 0;
                        objResponseSaveRankBO.responseCode = "0";
                    }
                }
                else
                {
                    objResponseSaveRankBO = new ResponseSaveRankBO();
                    objResponseSaveRankBO.responseCode = "0";
                    objResponseSaveRankBO.responseMessage = "Returning value is null";
                    objResponseSaveRankBO.responseObject = null;
                    return objResponseSaveRankBO;
                }
            }
            catch (Exception ex)
            {
                objResponseSaveRankBO = new ResponseSaveRankBO();
                objResponseSaveRankBO.responseCode = "0";
                objResponseSaveRankBO.responseMessage = ex.Message;
                objResponseSaveRankBO.responseObject = null;
                return objResponseSaveRankBO;
            }

            return objResponseSaveRankBO;
        }

        /// <summary>
        /// Same as SaveRanks with a fourth Attendance column in the table, sent to
        /// Fee.SaveRank2324att.
        /// </summary>
        public ResponseSaveRankBO SaveRanks2324Att(SaveRankBO objSaveRankBO)
        {
            {
                ResponseSaveRankBO objResponseSaveRankBO = new ResponseSaveRankBO();

                try
                {
                    DataSet ds = new DataSet();
                    Hashtable ht = new Hashtable();

                    string conStr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                    DataTable dt;

                    CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                    DataTable dataTables = new DataTable();
                    dataTables.Columns.Add("StudentId");
                    dataTables.Columns.Add("Percentage");
                    dataTables.Columns.Add("Marks");
                    // Attendance is added last, so it must be the fourth column of the procedure's
                    // table type.
                    dataTables.Columns.Add("Attendance");
                    foreach (RankList f in objSaveRankBO.RankList)
                    {
                        dataTables.Rows.Add(f.StudentId, f.Percentage, f.Marks,f.Attendance);
                    }
                    SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                    sp.AddSQL("@RankList", SqlDbType.Structured, dataTables, ParameterDirection.Input);
                    sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    ce.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.SaveRank2324att", sp);
                    string retCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                    string retMsg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));



                    objResponseSaveRankBO.responseCode = retCode;
                    objResponseSaveRankBO.responseMessage = retMsg;
                    objResponseSaveRankBO.responseObject = null;
                }
                catch (Exception ex)
                {
                    objResponseSaveRankBO.responseCode = "0";
                    objResponseSaveRankBO.RecordCount = 0;
                    objResponseSaveRankBO.responseMessage = ex.Message;
                }

                return objResponseSaveRankBO;
            }
        }
    }
}
