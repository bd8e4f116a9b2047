/*
 * Fetches career vacancy applications joined with candidate details through one stored procedure.
 * The procedure is filtered by round selection, candidate, vacancy and branch. The request's four
 * ids go in as Int32 inputs, and the procedure's @Rcode and @Rmessage come back as outputs. Each
 * row of the first result table becomes a CareerVacancyBO whose fields are all strings. Errors are
 * caught and reported as code "0" with the exception message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System.Net.Http;
using System.Net.Http.Headers;

namespace BusinessLayer.VALRIVEX.API
{
    public class CareerVacancy
    {
        static CareerVacancy objectCareerVacancy;
        /// <summary>
        /// Lazy singleton without locking.
        /// </summary>
        public static CareerVacancy _getInstance
        {
            get
            {
                if (objectCareerVacancy == null)
                {
                    objectCareerVacancy = new CareerVacancy();
                }
                return objectCareerVacancy;
            }
        }
        /// <summary>
        /// Not filled by the method, which builds and returns its own local list of the same name.
        /// </summary>
        public List<CareerVacancyBO> objCareerVacancyBOList { get; set; }

        /// <summary>
        /// The same CareerVacancyBO type serves as the filter on the way in and as each result row
        /// on the way out; the response holds the rows in responseObject and their count in
        /// RecordCount.
        /// </summary>
        public ResponseCareerVacancyBO GetCareer_Vacancy_AppliedwithCandidate(CareerVacancyBO objCareerVacancyBO)
        {
            ResponseCareerVacancyBO objResponseCareerVacancyBO = new ResponseCareerVacancyBO();
            try
            {
                Hashtable Obj_Hashtable = new Hashtable();
                // Needs HttpContext.Current, since the connection string is read from the
                // application's "Setting" Hashtable.
                CommandExecutor CE = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();

                String[] tblname = new String[1];
                tblname[0] = "Table1";
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@SelectedForNextRound", DbType.Int32, objCareerVacancyBO.SelectedForNextRound, ParameterDirection.Input);
                // Candidate_Reg_ID, Vacancy_ID and BranchID are string properties, as the row
                // mapping below assigns strings to them, so they must hold numeric text to suit
                // these Int32 parameters.
                objSpParameters.Add("@Candidate_Reg_ID", DbType.Int32, objCareerVacancyBO.Candidate_Reg_ID, ParameterDirection.Input);
                objSpParameters.Add("@Vacancy_ID", DbType.Int32, objCareerVacancyBO.Vacancy_ID, ParameterDirection.Input);               
                objSpParameters.Add("@BranchID", DbType.Int32, objCareerVacancyBO.BranchID, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                CE.ExecuteDataSet(CommandType.StoredProcedure, "GetCareer_Vacancy_AppliedwithCandidate", objDS, tblname, objSpParameters);


                string RCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string RMsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                objResponseCareerVacancyBO.responseMessage = RMsg;
                objResponseCareerVacancyBO.responseCode = RCode;

                List<CareerVacancyBO> objCareerVacancyBOList = new List<CareerVacancyBO>();
                if (objDS != null)
                {
                    // Expects at least one result table; with none, reading Tables[0] throws and
                    // the catch block produces the error response.
                    if (objDS.Tables[0].Rows.Count > 0)
                    {
                        // Every value, ids included, is copied through Convert.ToString, so a
                        // DBNull column becomes an empty string rather than null.
                        foreach (DataRow dr in objDS.Tables[0].Rows)
                        {
                            objCareerVacancyBOList.Add(new CareerVacancyBO
                            {
                                Vacancy_Applied_ID = Convert.ToString(dr["Vacancy_Applied_ID"]),
                                BranchID = Convert.ToString(dr["BranchID"]),
                                Vacancy_ID = Convert.ToString(dr["Vacancy_ID"]),
                                BranchPreference1 = Convert.ToString(dr["BranchPreference1"]),
                                BranchPreference2 = Convert.ToString(dr["BranchPreference2"]),
                                BranchPreference3 = Convert.ToString(dr["BranchPreference3"]),
                                BranchPreference4 = Convert.ToString(dr["BranchPreference4"]),
                                BranchPreference5 = Convert.ToString(dr["BranchPreference5"]),
                                Status = Convert.ToString(dr["Status"]),
                                Candidate_Reg_ID = Convert.ToString(dr["Candidate_Reg_ID"]),
                                Name = Convert.ToString(dr["Name"]),
                                MobileNo = Convert.ToString(dr["MobileNo"]),
                                GenderName = Convert.ToString(dr["GenderName"]),
                                VacancyTitle = Convert.ToString(dr["VacancyTitle"]),
                                VacancyDes = Convert.ToString(dr["VacancyDes"]),
                                Post = Convert.ToString(dr["Post"]),
                                Subject = Convert.ToString(dr["Subject"]),
                                LastDate = Convert.ToString(dr["LastDate"])

                            });
                        }

                    }
                    else
                    {
                        objResponseCareerVacancyBO.responseCode = "0";
                        objResponseCareerVacancyBO.responseMessage = "Record not exist in database";
                        objResponseCareerVacancyBO.RecordCount = 0;
                        objResponseCareerVacancyBO.responseObject = null;
                    }




                }
                // On success the caller receives the procedure's code and message, the row count
                // of the first table, and the list, which is empty rather than null when there
                // were no rows.
                objResponseCareerVacancyBO.responseMessage = RMsg;
                objResponseCareerVacancyBO.responseCode = RCode;
                objResponseCareerVacancyBO.RecordCount = objDS.Tables[0].Rows.Count;
                objResponseCareerVacancyBO.responseObject = objCareerVacancyBOList;
              
             
            }
            catch (Exception Ex)
            {
                StackTrace st = new StackTrace();
                // On an exception only the code and message are set; RecordCount and
                // responseObject keep whatever the try block had assigned before the failure, or
                // their defaults.
                objResponseCareerVacancyBO.responseCode = "0";
                objResponseCareerVacancyBO.responseMessage = Ex.Message;
            }
            return objResponseCareerVacancyBO;
        }

      

      
    }
}
