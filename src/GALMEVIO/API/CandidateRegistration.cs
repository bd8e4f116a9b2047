/*
 * Runs one stored procedure, Fee.GetCandidateRegistration, for three actions on candidate
 * registrations: listing them for a branch and status ("get"), and switching one registration on
 * or off ("activated", "deactivated"). The action decides which of @Candidate_Reg_ID, @BranchId
 * and @Status carry values, and the rest are sent as DBNull. For every action the first result
 * table is mapped column by column into CandidateRegistrationList items and returned wrapped in a
 * single CandidateRegistrationBO. When no rows come back the response is a fixed "Record not exist
 * in database" message with code "0", so an activate or deactivate call that returns no rows is
 * reported the same way as an empty list. Exceptions are reported as code "0" with their message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections;
using System.Data;
using dal;
using BusinessLayer.GALMEVIO.BO;

namespace BusinessLayer.GALMEVIO.API
{
    public class CandidateRegistration
    {
        #region Singleton pattern
        private static CandidateRegistration candidateRegistration;
        /// <summary>
        /// The first access creates the instance and later accesses return it; the method below
        /// keeps all its working data in locals, so calls on the shared instance do not see each
        /// other's results.
        /// </summary>
        public static CandidateRegistration _getInstance
        {
            get
            {
                if (candidateRegistration == null)
                {
                    candidateRegistration = new CandidateRegistration();
                }
                return candidateRegistration;
            }
        }
        #endregion

        #region Get Method

        /// <summary>
        /// Held on the shared instance; SaveUpdateGetCandidateRegistration builds its own list per
        /// call and does not write it.
        /// </summary>
        public List<CandidateRegistrationList> objCandidateRegistrationList{get;set; }

        /// <summary>
        /// Takes the action from the request, builds the parameter set for it, runs the procedure
        /// and returns a response; exceptions are caught inside and never reach the caller.
        /// </summary>
        public ResponseCandidateRegistrationBO SaveUpdateGetCandidateRegistration(CandidateRegistrationBO objCandidateRegistrationBO)
        {
            // The response starts empty and is filled on exactly one of three paths: rows found,
            // no rows, or an exception.
            ResponseCandidateRegistrationBO objResponseCandidateRegistration = new ResponseCandidateRegistrationBO();
            #region TryCatch

            try
            {
                DataSet ds = new DataSet();
                DataTable distinctBranch = new DataTable();
                Hashtable htParameter = new Hashtable();
                // Requires HttpContext.Current inside an ASP.NET request; a missing context or
                // "Setting" entry throws into the catch below.
                string connectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor cls = new CommandExecutor(connectionString, true);
                DataSet dsgroup = new DataSet();
                // The result table is named "Fee Group" but is read below by index 0, so the name
                // does not affect the mapping.
                string[] tableNames ={"Fee Group"};
                SpParameters sqpara = new SpParameters(RdbmsType.SqlServer);
                sqpara.Add("@Action", DbType.String, objCandidateRegistrationBO.Action, ParameterDirection.Input);              
               
                int branchId = 0;
                // Action is lowered before each comparison, so "Get" and "GET" both match, and a
                // null Action throws here so the catch returns code "0". The three checks are
                // separate ifs, but their values differ, so at most one of them adds parameters.
                if (objCandidateRegistrationBO.Action.ToLower() == "get")
                {
                    // Only the last item's BranchId survives the loop: a list with BranchIds 3
                    // then 7 sends 7, an empty list sends 0, and a null list throws into the
                    // catch.
                    foreach (var item in objCandidateRegistrationBO.candidateRegistrationList)
                    {
                        branchId = item.BranchId;
                    }                 
                  
                    sqpara.Add("@Candidate_Reg_ID", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sqpara.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    // Status goes to the procedure unchanged, together with the branch taken from
                    // the list.
                    sqpara.Add("@Status", DbType.String, objCandidateRegistrationBO.Status, ParameterDirection.Input);
                }
                if (objCandidateRegistrationBO.Action.ToLower() == "activated")
                {
                    // Activation needs only the registration ID, so branch and status go as
                    // DBNull; the deactivated branch below sends exactly the same parameters and
                    // differs only in @Action.
                    sqpara.Add("@Candidate_Reg_ID", DbType.Int32, objCandidateRegistrationBO.Candidate_Reg_ID, ParameterDirection.Input);
                    sqpara.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sqpara.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (objCandidateRegistrationBO.Action.ToLower() == "deactivated")
                {
                    sqpara.Add("@Candidate_Reg_ID", DbType.Int32, objCandidateRegistrationBO.Candidate_Reg_ID, ParameterDirection.Input);
                    sqpara.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sqpara.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // For an action other than the three above, only @Action and these outputs are
                // added, so no @Candidate_Reg_ID, @BranchId or @Status parameter is sent.
                sqpara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqpara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The output code and message are read only after this call, and the rows are read
                // from the first table of ds.
                cls.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetCandidateRegistration", ds, tableNames, sqpara);
                string code = Convert.ToString(sqpara.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sqpara.GetOutputParamValue("@Rmessage"));
                List<CandidateRegistrationList> objCandidateRegistrationList = new List<CandidateRegistrationList>();
               
                if (ds != null)
                {
                    // Zero rows takes the else branch, which discards the procedure's @Rcode and
                    // @Rmessage and uses a fixed message instead.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Candidate_Reg_ID, BranchId and GenderID go through Convert.ToInt32,
                            // which throws on DBNull and sends the whole call to the catch. Every
                            // other column uses Convert.ToString, which turns DBNull into an empty
                            // string. A column missing from the result table throws as well, so
                            // the procedure's result must keep all these column names.
                            objCandidateRegistrationList.Add(new CandidateRegistrationList
                            {
                                Candidate_Reg_ID = Convert.ToInt32(dr["Candidate_Reg_ID"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                Name = Convert.ToString(dr["Name"]),
                                FName = Convert.ToString(dr["FName"]),
                                MName = Convert.ToString(dr["MName"]),
                                GenderID = Convert.ToInt32(dr["GenderID"]),
                                GenderName = Convert.ToString(dr["GenderName"]),
                                DOB = Convert.ToString(dr["DOB"]),
                                Nationality = Convert.ToString(dr["Nationality"]),                                
                                MaritalStatus = Convert.ToString(dr["MaritalStatus"]),
                                MobileNo = Convert.ToString(dr["MobileNo"]),
                                Email = Convert.ToString(dr["Email"]),
                                SpouseName = Convert.ToString(dr["SpouseName"]),
                                CorrespondenceAddress = Convert.ToString(dr["CorrespondenceAddress"]),
                                PermanentAddress = Convert.ToString(dr["PermanentAddress"]),
                                SpouseAcademicQual = Convert.ToString(dr["SpouseAcademicQual"]),
                                SpouseProfessionalQul = Convert.ToString(dr["SpouseProfessionalQul"]),
                                SpousePresentlyEmployed = Convert.ToString(dr["SpousePresentlyEmployed"]),
                                CandidateSignature = Convert.ToString(dr["CandidateSignature"]),
                                CandidatePhoto = Convert.ToString(dr["CandidatePhoto"]),
                                ChildOneName = Convert.ToString(dr["ChildOneName"]),
                                ChildOneGender = Convert.ToString(dr["ChildOneGender"]),
                                ChildOneAge = Convert.ToString(dr["ChildOneAge"]),
                                ChildOneClass = Convert.ToString(dr["ChildOneClass"]),
                                ChildOneSchoolName = Convert.ToString(dr["ChildOneSchoolName"]),
                                ChildTwoName = Convert.ToString(dr["ChildTwoName"]),
                                ChildTwoGender = Convert.ToString(dr["ChildTwoGender"]),
                                ChildTwoAge = Convert.ToString(dr["ChildTwoAge"]),
                                ChildTwoClass = Convert.ToString(dr["ChildTwoClass"]),
                                ChildTwoSchoolName = Convert.ToString(dr["ChildTwoSchoolName"]),
                                ChildThreeName = Convert.ToString(dr["ChildThreeName"]),
                                ChildThreeGender = Convert.ToString(dr["ChildThreeGender"]),
                                ChildThreeAge = Convert.ToString(dr["ChildThreeAge"]),
                                ChildThreeClass = Convert.ToString(dr["ChildThreeClass"]),
                                ChildThreeSchoolName = Convert.ToString(dr["ChildThreeSchoolName"]),
                                MatricYear = Convert.ToString(dr["MatricYear"]),
                                MatricBoard = Convert.ToString(dr["MatricBoard"]),
                                MatricSubject = Convert.ToString(dr["MatricSubject"]),
                                MatricPercentMarks = Convert.ToString(dr["MatricPercentMarks"]),
                                AISSCTwelvethYear = Convert.ToString(dr["AISSCTwelvethYear"]),
                                AISSCTwelvethBoard = Convert.ToString(dr["AISSCTwelvethBoard"]),
                                AISSCTwelvethSubject = Convert.ToString(dr["AISSCTwelvethSubject"]),
                                AISSCTwelvethPercentMarks = Convert.ToString(dr["AISSCTwelvethPercentMarks"]),
                                GraduateYear = Convert.ToString(dr["GraduateYear"]),
                                GraduateBoard = Convert.ToString(dr["GraduateBoard"]),
                                GraduateSubject = Convert.ToString(dr["GraduateSubject"]),
                                GraduatePercentMarks = Convert.ToString(dr["GraduatePercentMarks"]),
                                PGYear = Convert.ToString(dr["PGYear"]),
                                PGBoard = Convert.ToString(dr["PGBoard"]),
                                PGSubject = Convert.ToString(dr["PGSubject"]),
                                PGPercentMarks = Convert.ToString(dr["PGPercentMarks"]),
                                BEDYear = Convert.ToString(dr["BEDYear"]),
                                BEDBoard= Convert.ToString(dr["BEDBoard"]),
                                BEDSubject = Convert.ToString(dr["BEDSubject"]),
                                BEDPercentMarks = Convert.ToString(dr["BEDPercentMarks"]),
                                MEDYear = Convert.ToString(dr["MEDYear"]),
                                MEDBoard = Convert.ToString(dr["MEDBoard"]),
                                MEDSubject = Convert.ToString(dr["MEDSubject"]),
                                MEDPercentMarks = Convert.ToString(dr["MEDPercentMarks"]),
                                PHDYear = Convert.ToString(dr["PHDYear"]),
                                PHDBoard = Convert.ToString(dr["PHDBoard"]),
                                PHDSubject = Convert.ToString(dr["PHDSubject"]),
                                PHDPercentMarks = Convert.ToString(dr["PHDPercentMarks"]),
                                OtherQualYear = Convert.ToString(dr["OtherQualYear"]),
                                OtherQualBoard = Convert.ToString(dr["OtherQualBoard"]),
                                OtherQualSubject = Convert.ToString(dr["OtherQualSubject"]),
                                OtherQualPercentMarks = Convert.ToString(dr["OtherQualPercentMarks"]),
                                SchoolCollegeAttended = Convert.ToString(dr["SchoolCollegeAttended"]),
                                SchoolCollegeDuration = Convert.ToString(dr["SchoolCollegeDuration"]),
                                AchievementsSports = Convert.ToString(dr["AchievementsSports"]),
                                AchievementsCoCurricular = Convert.ToString(dr["AchievementsCoCurricular"]),
                                AchievementsOther = Convert.ToString(dr["AchievementsOther"]),
                                NCCNSS = Convert.ToString(dr["NCCNSS"]),
                                JobFirstPost = Convert.ToString(dr["JobFirstPost"]),
                                JobFirstAddress = Convert.ToString(dr["JobFirstAddress"]),
                                JobFirstDuration = Convert.ToString(dr["JobFirstDuration"]),
                                JobFirstChangeReason = Convert.ToString(dr["JobFirstChangeReason"]),
                                JobSecondPost = Convert.ToString(dr["JobSecondPost"]),
                                JobSecondAddress = Convert.ToString(dr["JobSecondAddress"]),
                                JobSecondDuration = Convert.ToString(dr["JobSecondDuration"]),
                                JobSecondChangeReason = Convert.ToString(dr["JobSecondChangeReason"]),
                                JobThirdPost = Convert.ToString(dr["JobThirdPost"]),
                                JobThirdAddress = Convert.ToString(dr["JobThirdAddress"]),
                                JobThirdDuration = Convert.ToString(dr["JobThirdDuration"]),
                                JobThirdChangeReason = Convert.ToString(dr["JobThirdChangeReason"]),
                                JobFourthPost = Convert.ToString(dr["JobFourthPost"]),
                                JobFourthAddress = Convert.ToString(dr["JobFourthAddress"]),
                                JobFourthDuration = Convert.ToString(dr["JobFourthDuration"]),
                                JobFourthChangeReason = Convert.ToString(dr["JobFourthChangeReason"]),
                                Username = Convert.ToString(dr["Username"]),
                                Status = Convert.ToString(dr["Status"])
                            });
                        }
                        // All rows go into one CandidateRegistrationBO, so on this path
                        // responseObject has one element and callers read the candidates from its
                        // candidateRegistrationList.
                        List<CandidateRegistrationBO> lstCandidateRegistration = new List<CandidateRegistrationBO>();

                        lstCandidateRegistration.Add(new CandidateRegistrationBO
                        {
                            candidateRegistrationList = objCandidateRegistrationList,
                        });

                        // Here the procedure's own code and message are passed on, unlike on the
                        // zero-row path.
                        objResponseCandidateRegistration.responseCode = code;
                        objResponseCandidateRegistration.responseMessage = message;
                        // RecordCount equals the number of rows mapped; for example, three rows
                        // give 3 and a three-item list.
                        objResponseCandidateRegistration.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseCandidateRegistration.responseObject = lstCandidateRegistration;
                    }
                    else
                    {
                        // This fixed text replaces whatever message the procedure returned, and
                        // responseObject stays unset.
                        objResponseCandidateRegistration.responseMessage = "Record not exist in database";
                        objResponseCandidateRegistration.RecordCount = 0;
                        objResponseCandidateRegistration.responseCode = "0";
                    }
                }
            }
            catch (Exception ie)
            {
                StackTrace st = new StackTrace();
                // RecordCount is not set in the catch and keeps the response type's default;
                // responseObject stays unset too.
                objResponseCandidateRegistration.responseCode = "0";
                objResponseCandidateRegistration.responseMessage = ie.Message;
            }
            #endregion TryCatch
            return objResponseCandidateRegistration;
        }
        #endregion Get Method
    }
}
