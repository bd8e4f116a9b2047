/*
 * Searches book records for students. A chosen column and match style are built into a
 * where-clause string, which is passed whole to sp_getBooksForStudent. Rows from the single
 * returned table become StudentBookRecord objects, with defaults for null columns. The procedure's
 * output code and message come back in a ResponseStudent. Callers get the shared instance from
 * _getInstance, which creates it on first use.
 */
namespace BusinessLayer.LMSAPP.API
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using BusinessLayer.LMSAPP.BO;
    using dal;
    using System.Web;
    using System.Data.SqlClient;
    using System.Data;
    using System.Security.Cryptography;

    public class StudentStore
    {
        static StudentStore studentstore;
        public static StudentStore _getInstance
        {
            get
            {
                if (studentstore == null)
                {
                    studentstore = new StudentStore();
                }
                return studentstore;
            }
        }
        List<StudentBookRecord> objStudentBookList { get; set; }

        public ResponseStudent GetStudentBooks(StudentBookRecord studentbook)
        {
            ResponseStudent resultMessage = new ResponseStudent();
            try
            {
                Hashtable tabledb = new Hashtable();
                tabledb = (Hashtable)HttpContext.Current.Application["Setting"];
                string tableConnection = (string)tabledb["ConnectionString"];
                CommandExecutor executer = new CommandExecutor(tableConnection, true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "AppAccess" };
                string whereCondition = "";
                // A zero or negative FilterIn is written back to the caller's object as 1, so an
                // unset value searches by title. The values are 1 title, 2 author, 3 subject name
                // and 4 class name; only these four add a column to the clause.
                studentbook.FilterIn = studentbook.FilterIn <= 0 ? 1 : studentbook.FilterIn;
                switch (studentbook.FilterIn)
                {
                    case 1:
                        whereCondition += "where bks.title ";
                        break;
                    case 2:
                        whereCondition += "where bks.author ";
                        break;
                    case 3:
                        whereCondition += "where sub.SubjectName ";
                        break;
                    case 4:
                        whereCondition += "where cls.ClassMasterName ";
                        break;
                }
                // FilterFor picks the comparison, and a zero or negative value is written back as
                // 1. The values are 1 exact match, 2 starts with, 3 ends with and 4 contains.
                studentbook.FilterFor = studentbook.FilterFor <= 0 ? 1 : studentbook.FilterFor;
                // Trims the text and doubles single quotes so an apostrophe stays inside the
                // literal; a null FilterText throws here and comes back as code "0". Example:
                // FilterIn 2, FilterFor 2 and text " It's " give "where bks.author  like
                // 'It''s%'".
                string filterText = studentbook.FilterText.Trim().Replace("'", "''");
                switch (studentbook.FilterFor)
                {
                    case 1:
                        whereCondition = whereCondition + " = '" + filterText + "'";
                        break;
                    case 2:
                        whereCondition = whereCondition + " like '" + filterText + "%'";
                        break;
                    case 3:
                        whereCondition = whereCondition + " like '%" + filterText + "'";
                        break;
                    case 4:
                        whereCondition = whereCondition + " like '%" + filterText + "%'";
                        break;
                }
                SpParameters prms = new SpParameters(RdbmsType.SqlServer);
                prms.Add("@whereCondition", DbType.String, whereCondition, ParameterDirection.Input);
                prms.Add("@rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                executer.ExecuteDataSet(CommandType.StoredProcedure, @"sp_getBooksForStudent", ds, tableNames, prms);

                string response = Convert.ToString(prms.GetOutputParamValue("@rcode"));
                string message = Convert.ToString(prms.GetOutputParamValue("@rmessage"));

                List<StudentBookRecord> objStudentBookList = new List<StudentBookRecord>();
                // Rows are read only when exactly one table comes back; otherwise the list stays
                // empty.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Null columns fall back to DateTime.MinValue, an empty string or 0
                        // instead of throwing. Title has no check, but Convert.ToString turns
                        // DBNull into an empty string. EstimationDate is empty when null, because
                        // DBNull's ToString is empty, and otherwise is formatted day-month-year
                        // with dashes.
                        objStudentBookList.Add(new StudentBookRecord
                        {
                            Title = Convert.ToString(dr["Title"]),
                            ActionDate = Convert.ToDateTime(dr["ActionDate"] != DBNull.Value ? dr["ActionDate"] : DateTime.MinValue),
                            ClassName = Convert.ToString(dr["ClassMasterName"] != DBNull.Value ? dr["ClassMasterName"] : ""),
                            SubjectName = Convert.ToString(dr["SubjectName"] != DBNull.Value ? dr["SubjectName"] : ""),
                            EstimationDate = dr["EstimationDate"].ToString() != "" ? Convert.ToDateTime(dr["EstimationDate"]).ToString("dd-MM-yyyy") : "",
                            RackNo = Convert.ToString(dr["rackNo"] != DBNull.Value ? dr["rackNo"] : ""),
                            RowNo = Convert.ToInt32(dr["RowNo"] != DBNull.Value ? dr["RowNo"] : 0),
                            Status = Convert.ToString(dr["Status"] != DBNull.Value ? dr["Status"] : ""),
                        });
                    }
                }
                return new ResponseStudent
                {
                    responseCode = response,
                    responseMessage = message,
                    studentBookRecords = objStudentBookList,
                };
            }
            catch (Exception ex)
            {
                // Any exception, including a missing "Setting" entry, returns code "0", the
                // exception message and a null record list.
                return new ResponseStudent
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    studentBookRecords = null
                };
            }
        }
    }
}
