/*
 * Sends a batch of applied-vacancy IDs, together with an action string, to a SQL Server stored
 * procedure as one table-valued parameter, and returns only the procedure's output code and
 * message. Exceptions are caught and reported as code "0" with their message.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Data;
using dal;
using BusinessLayer.GALMEVIO.BO;
    
namespace BusinessLayer.GALMEVIO.API
{
    public class Career
    {
        #region Singleton pattern
        private static Career career;
        /// <summary>
        /// Created on first access and shared afterwards; the method keeps no state on the
        /// instance.
        /// </summary>
        public static Career _getInstance
        {
            get
            {
                if (career == null)
                {
                    career = new Career();
                }
                return career;
            }
        }
        #endregion Singleton pattern
        public ResponseCareerBO SaveCandidateforNextRound(CareerBO objCareer)
        {
            ResponseCareerBO objResponseSaveCareer = new ResponseCareerBO();
            #region TryCatch

            try
            {
                DataTable CareerNextRoundTable = new DataTable();
                // A column added without a type is a string column, so each ID is stored as text.
                // It is the only column, and SQL Server matches table-valued parameter columns by
                // position.
                CareerNextRoundTable.Columns.Add("Vacancy_Applied_ID");

                // A null CareerNextRoundList throws here into the catch; an empty one sends an
                // empty table.
                foreach (var item in objCareer.CareerNextRoundList)
                {
                    CareerNextRoundTable.Rows.Add(item.Vacancy_Applied_ID);

                }

                Hashtable htParameter = new Hashtable();
                string connectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor cls = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tableNames = { "tb_Career_Vacancy_Applied" };
                SpParameters sqpara = new SpParameters(RdbmsType.SqlServer);
                sqpara.Add("@Action", DbType.String, objCareer.Action, ParameterDirection.Input);
                // Structured marks this DataTable as a table-valued parameter, so the procedure
                // receives all rows in one call and not one call per ID.
                sqpara.AddSQL("@tpSaveCandidateforNextRound", SqlDbType.Structured, CareerNextRoundTable, ParameterDirection.Input);
                sqpara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqpara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cls.ExecuteDataSet(CommandType.StoredProcedure, "SP_AddCandidateforNextRound", ds, tableNames, sqpara);
                string code = Convert.ToString(sqpara.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sqpara.GetOutputParamValue("@Rmessage"));
                objResponseSaveCareer.responseCode = code;
                objResponseSaveCareer.responseMessage = message;
            }
            catch (Exception ie)
            {
                StackTrace st = new StackTrace();
                objResponseSaveCareer.responseCode = "0";
                objResponseSaveCareer.responseMessage = ie.Message;
            }
            #endregion TryCatch
            return objResponseSaveCareer;
        }
    }
}
